// Stand-in for the Unity asset types (Unity engine): TextAsset holds real file contents; textures, sprites, materials
// and shaders are inert placeholders that keep the values set on them.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }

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

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;

        public virtual int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        /// <summary>
        /// The format and mipChain arguments are ignored: pixels are kept as one plain Color array
        /// of width*height with no mip levels, where Unity allocates the texture in the given
        /// format, with mipmaps when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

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

        public void Apply() { }

        // no image decoding headless: the texture stays blank at its size
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; } = new Rect(0f, 0f, 2f, 2f);

        public Texture2D texture { get; internal set; } = new Texture2D(2, 2, TextureFormat.ARGB32, false);
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, even a name no shader has, unlike Unity, where
        /// Shader.Find returns null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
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
        }

        internal Material() { }

        internal override Object ShallowCopy() { return new Material(this); }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST_offset", Vector2.zero); }
            set { values["_MainTex_ST_offset"] = value; }
        }

        T Get<T>(string key, T fallback)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        // the placeholder material has the usual properties of a colour/texture shader
        public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || values.ContainsKey(name); }

        public Color GetColor(string name) { return Get(name, Color.white); }

        public void SetColor(string name, Color value) { values[name] = value; }

    }
}
