using System;
using System.Collections.Generic;
using System.IO;
using FairyGUI;
using UnityEngine;

namespace bundleload
{
    /// <summary>
    /// Loads "AB://dir/name" icons from the asset bundles unzipped from the resource download:
    /// dir.epicwar under DownloadMgr.UnzipDstPath() holds a texture per icon name. Bundles and
    /// icons are cached; icons no loader uses any more are dropped on scene changes, and the
    /// textures themselves go with their bundles in Clear.
    /// </summary>
    public class IconManager
    {
        private const string BUNDLE_EXTENSION = ".epicwar";

        private static IconManager _inst;
        private bool _inited;
        private string _rootPath;
        private readonly Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();
        private readonly Dictionary<string, NTexture> _icons = new Dictionary<string, NTexture>();

        public static IconManager inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new IconManager();
                }
                return _inst;
            }
        }

        public static bool Inited()
        {
            return _inst != null && _inst._inited;
        }

        /// <summary>
        /// Called when the city loads; resolves the folder the resource zip was unzipped to.
        /// </summary>
        public void DoInit()
        {
            _rootPath = DownloadMgr.Inst.UnzipDstPath();
            _inited = true;
        }

        /// <summary>
        /// Drops every icon and bundle (before a new login or a language change, whose resources
        /// may differ).
        /// </summary>
        public void Clear()
        {
            _icons.Clear();
            foreach (AssetBundle bundle in _bundles.Values)
            {
                bundle.Unload(true);
            }
            _bundles.Clear();
            _inited = false;
        }

        /// <summary>
        /// Reports the icon through onSuccess, or why it could not be had through onFail.
        /// </summary>
        public void LoadIcon(string path, string name, Action<NTexture> onSuccess, Action<string> onFail)
        {
            if (!_inited)
            {
                DoInit();
            }
            string key = path + "/" + name;
            NTexture texture;
            if (!_icons.TryGetValue(key, out texture))
            {
                AssetBundle bundle = _getBundle(path);
                if (bundle == null)
                {
                    onFail("no bundle " + path);
                    return;
                }
                Texture2D tex = bundle.LoadAsset<Texture2D>(name);
                if (tex == null)
                {
                    onFail("no icon " + key);
                    return;
                }
                texture = new NTexture(tex);
                _icons[key] = texture;
            }
            onSuccess(texture);
        }

        private AssetBundle _getBundle(string path)
        {
            AssetBundle bundle;
            if (!_bundles.TryGetValue(path, out bundle))
            {
                string file = _rootPath + path + BUNDLE_EXTENSION;
                bundle = File.Exists(file) ? AssetBundle.LoadFromFile(file) : null;
                if (bundle != null)
                {
                    _bundles[path] = bundle;
                }
            }
            return bundle;
        }

        /// <summary>
        /// Drops the icons whose loaders have all let go of them (reference count 0).
        /// </summary>
        public void _checkFreeIcons()
        {
            List<string> free = new List<string>();
            foreach (KeyValuePair<string, NTexture> pair in _icons)
            {
                if (pair.Value.refCount <= 0)
                {
                    free.Add(pair.Key);
                }
            }
            foreach (string key in free)
            {
                _icons.Remove(key);
            }
        }
    }
}
