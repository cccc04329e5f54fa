using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UI
{
    public class GameIconLoader: GLoader
    {
        /// <summary>
        /// Keyed by the Resources path plus the lowercased atlas name. Entries are never removed,
        /// so each atlas stays cached for the rest of the process.
        /// </summary>
        private static Dictionary<string, UnityEngine.Object[]> texturePackDict = new Dictionary<string, UnityEngine.Object[]>();

        /// <summary>
        /// Texture this loader built from an atlas sprite or a disk file; FreeExternal destroys its
        /// native texture.
        /// </summary>
        private NTexture ownTexture;
   

        public GameIconLoader()
        {
        }

       
        public override void Setup_BeforeAdd(ByteBuffer buffer, int beginPos)
        {
            base.Setup_BeforeAdd(buffer, beginPos);
            
            // Makes the loader display its error sign whenever a load fails.
            showErrorSign = true;
        }
        
        protected override void LoadExternal()
        {
            if (this.url.StartsWith("BatchIcons/", StringComparison.OrdinalIgnoreCase))
            {
                string[] v = url.Split('/');
                // For BatchIcons/Hero/Icons/h01, atlasName is Icons, spriteName is h01 and resPath
                // is BatchIcons/Hero, so the atlas is loaded from BatchIcons/Hero/icons.
                string atlasName = v[v.Length - 2];
                string spriteName = v[v.Length - 1];
                string resPath = string.Empty;
                for (int i = 0; i < v.Length - 2; i++)
                {
                    if (resPath.Equals(string.Empty))
                    {
                        resPath = v[i];
                    }
                    else
                    {
                        resPath = resPath + "/" + v[i];
                    }
                }
                string spriteAtlasPath = resPath + "/" + atlasName.ToLower();
                if (!texturePackDict.ContainsKey(spriteAtlasPath))
                {
                    // LoadAll returns every asset at the path, including the sprites of a sliced
                    // texture. The result is cached even when it is empty, so a missing atlas is
                    // not loaded again.
                    var objArry = Resources.LoadAll(spriteAtlasPath);
                    texturePackDict[spriteAtlasPath] = objArry;
                }
                Sprite sprite = FindSpriteFormBuffer(spriteAtlasPath, spriteName);
                if (sprite != null)
                {
                    // Copies the sprite's pixels into a new texture of its own so the NTexture
                    // shows only this sprite. GetPixels needs the atlas texture to be readable.
                    Texture2D oldUITexture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height, TextureFormat.ARGB32, false);
                    Color[] pix = sprite.texture.GetPixels(Mathf.CeilToInt(sprite.rect.x), Mathf.CeilToInt(sprite.rect.y), Mathf.CeilToInt(sprite.rect.width), Mathf.CeilToInt(sprite.rect.height));
                    oldUITexture.SetPixels(pix);
                    oldUITexture.Apply();
                    ownTexture = new NTexture(oldUITexture);
                    onExternalLoadSuccess(ownTexture);
                }
                else
                {
                    onExternalLoadFailed();
                }
                return;
            }   

            if (this.url.StartsWith("AB://", StringComparison.OrdinalIgnoreCase))
            {
                string url1 = url.Substring(5);
                string[] vals = url1.Split('/');
                string path = string.Empty;
                for (int i = 0; i < vals.Length - 1; i++)
                {
                    if (path.Equals(string.Empty))
                    {
                        path = vals[i];
                    }
                    else
                    {
                        path = path + "/" + vals[i];
                    }
                }
                string name = vals[vals.Length - 1];

                // The result comes back through OnLoadSuccess or OnLoadFail. ownTexture is not set
                // on this route, so FreeExternal only lowers the reference count of these
                // textures.
                bundleload.IconManager.inst.LoadIcon(path.ToLower(), name, OnLoadSuccess, OnLoadFail);
                return;
            }

            if (this.url.StartsWith("Editor://", StringComparison.OrdinalIgnoreCase))
            {
                string sp = this.url.Substring(9);
                string tmp = string.Empty;
                if(File.Exists(sp + ".png"))
                {
                 tmp = sp + ".png";
                }else if(File.Exists(sp + ".jpg"))
                {
                 tmp = sp + ".jpg";
                }
                // If neither file exists, tmp stays empty, File.Exists returns false and the load
                // fails.
                if (File.Exists(tmp) == false)
                {
                    OnLoadFail("file not exists:" + tmp);
                    return;
                }

                // The 1x1 size does not matter, because LoadImage resizes the texture to the
                // decoded image.
                Texture2D onlineTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                byte[] bytes = File.ReadAllBytes(tmp);
                onlineTexture.LoadImage(bytes);
                ownTexture = new NTexture(onlineTexture);
                onExternalLoadSuccess(ownTexture);
                return;
            }
            base.LoadExternal();
        }

        protected override void FreeExternal(NTexture texture)
        {
            // Lowers the reference count; textures made by this loader are also destroyed here.
            texture.refCount--;
            if (texture == ownTexture)
            {
                ownTexture = null;
                // ownTexture is cleared before this, so a second free of the same texture does not
                // destroy it again.
                UnityEngine.Object.Destroy(texture.nativeTexture);
            }
        }

        private void OnLoadSuccess(NTexture nTexture)
        {
            // If the url was cleared before this callback ran, the texture is not shown.
            if (string.IsNullOrEmpty(this.url))
            {
                return;
            }
            // A null texture neither succeeds nor fails the load.
            if (nTexture != null)
            {
                onExternalLoadSuccess(nTexture);
            }
        }

        private void OnLoadFail(string error)
        {
            // The error text is dropped; the base loader only learns that the load failed.
            onExternalLoadFailed();
        }

        private Sprite FindSpriteFormBuffer(string spriteAtlasPath,string spriteName)
        {
            if (texturePackDict.ContainsKey(spriteAtlasPath))
            {
                UnityEngine.Object[] gos = texturePackDict[spriteAtlasPath];
                for (int i = 0; i < gos.Length; i++)
                {
                    // Scans the cached assets and returns the first Sprite whose name matches
                    // exactly, with case counted.
                    if (gos[i] is Sprite && gos[i].name == spriteName)
                    {
                        return (Sprite)gos[i];
                    }
                }
                return null;

            }
            else
            {
                return null;
            }
           
        }
    }
}
