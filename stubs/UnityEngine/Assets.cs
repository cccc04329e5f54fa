// Stand-in for the Unity asset types (Unity engine): TextAsset holds real file contents; textures, sprites, materials,
// shaders, audio clips and fonts are inert placeholders that keep the values set on them.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] data) { this.data = data; }

        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;

        public virtual int height { get; set; } = 2;

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapMode { get; set; }

        public int anisoLevel { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (x + i < width && y + j < height && x + i >= 0 && y + j >= 0)
                        block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length == pixels.Length) pixels = (Color[])colors.Clone();
        }

        public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public void Apply() { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        // no image decoding headless: the texture stays blank at its size
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; } = new Rect(0f, 0f, 2f, 2f);

        public Texture2D texture { get; internal set; } = new Texture2D(2, 2);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            values = new Dictionary<string, object>(source.values);
            renderQueue = source.renderQueue;
        }

        internal Material() { }

        internal override Object ShallowCopy() { return new Material(this); }

        public Shader shader { get; set; }

        public int renderQueue { get; set; } = -1;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST_offset", Vector2.zero); }
            set { values["_MainTex_ST_offset"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return Get("_MainTex_ST_scale", Vector2.one); }
            set { values["_MainTex_ST_scale"] = value; }
        }

        T Get<T>(string key, T fallback)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        // the placeholder material has the usual properties of a colour/texture shader
        public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || values.ContainsKey(name); }

        public bool HasProperty(int nameID) { return true; }

        public Color GetColor(string name) { return Get(name, Color.white); }

        public void SetColor(string name, Color value) { values[name] = value; }

        public float GetFloat(string name) { return Get(name, 0f); }

        public void SetFloat(string name, float value) { values[name] = value; }

        public void SetFloat(int nameID, float value) { values["#" + nameID] = value; }

        public int GetInt(string name) { return Get(name, 0); }

        public void SetInt(string name, int value) { values[name] = value; }

        public Texture GetTexture(string name) { return Get<Texture>(name, null); }

        public void SetTexture(string name, Texture value) { values[name] = value; }

        public void SetTexture(int nameID, Texture value) { values["#" + nameID] = value; }

        public void EnableKeyword(string keyword) { values["kw:" + keyword] = true; }

        public void DisableKeyword(string keyword) { values.Remove("kw:" + keyword); }

        public bool IsKeywordEnabled(string keyword) { return values.ContainsKey("kw:" + keyword); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (var kv in mat.values) values[kv.Key] = kv.Value;
        }
    }

    public class Font : Object
    {
        public Font() { }

        public Font(string name) { this.name = name; }
    }

    public class Mesh : Object
    {
    }
}
