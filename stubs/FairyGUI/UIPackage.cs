// Stand-in for FairyGUI.UIPackage (FairyGUI UI library): a package is a JSON layout (Resources/UI/<name>.json,
// format in README.md) read through Resources.Load<TextAsset>; CreateObject builds a
// component from it through UIObjectFactory. Item URLs: "ui://<pkgId><itemId>" and "ui://<pkgName>/<itemName>".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> _byName = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, UIPackage> _byPath = new Dictionary<string, UIPackage>();
        static readonly List<UIPackage> _packages = new List<UIPackage>();
        static int _depth;

        internal string id;
        internal string name;
        readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        /// <summary>Loads "UI/&lt;name&gt;" from Resources; adding a package again returns the loaded one.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            UIPackage pkg;
            if (_byPath.TryGetValue(assetPath, out pkg)) return pkg;
            // assetPath itself is read as a JSON TextAsset here; FairyGUI loads the binary
            // description at assetPath plus "_fui".
            var asset = Resources.Load<TextAsset>(assetPath);
            if (asset == null)
            {
                Debug.LogError("FairyGUI: Cannot load ui package in '" + assetPath + "'");
                return null;
            }
            pkg = Parse(asset.text);
            UIPackage old;
            if (_byName.TryGetValue(pkg.name, out old)) pkg = old;
            else
            {
                _byName[pkg.name] = pkg;
                _packages.Add(pkg);
            }
            _byPath[assetPath] = pkg;
            return pkg;
        }

        /// <summary>Asset bundles are not read headless.</summary>
        public static UIPackage AddPackage(AssetBundle desc, AssetBundle res, string mainAssetName)
        {
            // FairyGUI reads the description from desc and the textures from res; here nothing is
            // loaded and null is returned.
            Debug.LogError("FairyGUI: packages from asset bundles are not supported");
            return null;
        }

        public static UIPackage GetByName(string name)
        {
            UIPackage pkg;
            return name != null && _byName.TryGetValue(name, out pkg) ? pkg : null;
        }

        public static void RemoveAllPackages()
        {
            // This only forgets the packages here; FairyGUI also unloads their assets.
            _byName.Clear();
            _byPath.Clear();
            _packages.Clear();
        }

        /// <summary>
        /// The source is ignored here, so no translated texts apply; FairyGUI replaces texts from
        /// it.
        /// </summary>
        public static void SetStringsSource(Utils.XML source) { }

        /// <summary>
        /// This is empty here; FairyGUI releases the package's textures and sounds.
        /// </summary>
        public void UnloadAssets() { }

        public static GObject CreateObject(string pkgName, string resName)
        {
            var pkg = GetByName(pkgName);
            PackageItem item;
            // An unknown resName gives null silently here; FairyGUI logs an error first.
            return pkg != null && pkg._itemsByName.TryGetValue(resName, out item) ? CreateObject(item) : null;
        }

        public static GObject CreateObjectFromURL(string url)
        {
            var item = GetItemByURL(url);
            return item != null ? CreateObject(item) : null;
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            var pkg = GetByName(pkgName);
            PackageItem item;
            return pkg != null && pkg._itemsByName.TryGetValue(resName, out item) ? item.url : null;
        }

        /// <summary>The id form of a URL given in either form; null if unknown.</summary>
        internal static string NormalizeURL(string url)
        {
            var item = GetItemByURL(url);
            // An unknown URL in id form gives null here, where FairyGUI returns it unchanged;
            // callers here fall back to the URL with ?? url.
            return item != null ? item.url : null;
        }

        internal static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://")) return null;
            string rest = url.Substring(5);
            PackageItem item;
            int slash = rest.IndexOf('/');
            if (slash >= 0)
            {
                var pkg = GetByName(rest.Substring(0, slash));
                return pkg != null && pkg._itemsByName.TryGetValue(rest.Substring(slash + 1), out item) ? item : null;
            }
            // The id form is split by trying each loaded package's id as a prefix, so a package id
            // that is a prefix of another can match first; FairyGUI cuts a fixed-length package
            // id.
            foreach (var pkg in _packages)
                if (rest.StartsWith(pkg.id) && pkg._itemsById.TryGetValue(rest.Substring(pkg.id.Length), out item))
                    return item;
            return null;
        }

        static GObject CreateObject(PackageItem item)
        {
            if (_depth > 64) throw new InvalidOperationException("FairyGUI: layout nests too deep at " + item.url);
            _depth++;
            try
            {
                var obj = UIObjectFactory.NewObject(item);
                obj.packageItem = item;
                obj.resourceURL = item.url;
                obj.name = item.name;
                var button = obj as GButton;
                if (button != null) button._mode = item.mode;
                var com = obj as GComponent;
                if (com != null) com.ConstructFromResource();
                return obj;
            }
            finally
            {
                _depth--;
            }
        }

        /// <summary>Creates a component's children, controllers and transitions from its item.</summary>
        internal static void BuildContent(GComponent com, PackageItem item)
        {
            foreach (var c in item.children)
            {
                GObject child = null;
                if (c.url != null)
                {
                    child = CreateObjectFromURL(c.url);
                    if (child == null) Debug.LogWarning("FairyGUI: unknown url " + c.url + " in " + item.url);
                }
                if (child == null) child = UIObjectFactory.NewObject(c.type);
                child.name = c.name;
                var list = child as GList;
                if (list != null) list.defaultItem = c.defaultItem;
                // items placed in the list in the editor
                for (int i = 0; list != null && i < c.items; i++)
                {
                    var placed = list.AddItemFromPool();
                    if (c.titles != null && placed != null) placed.text = c.titles[i];
                }
                if (c.title != null) child.text = c.title;
                var button = child as GButton;
                if (button != null && c.mode != null) button._mode = c.mode;
                var loader = child as GLoader;
                if (loader != null) loader.Setup_BeforeAdd(new Utils.ByteBuffer(), 0);
                com._children.Add(child);
                child.parent = com;
            }
            foreach (var c in item.controllers) com._controllers.Add(new Controller(c.Key, c.Value));
            for (int i = 0; i < item.children.Count; i++)
            {
                var button = com._children[i] as GButton;
                var c = item.children[i];
                if (c.group != null) com._children[i].group = com.GetChild(c.group) as GGroup;
                if (c.gearDisplay.Key != null) com._children[i].gearDisplay = new KeyValuePair<Controller, List<string>>(com.GetController(c.gearDisplay.Key), c.gearDisplay.Value);
                if (c.gearGrayed.Key != null) com._children[i].gearGrayed = new KeyValuePair<Controller, List<string>>(com.GetController(c.gearGrayed.Key), c.gearGrayed.Value);
                if (button == null || c.controller == null) continue;
                button.relatedPageId = c.page;
                button.relatedController = com.GetController(c.controller);
                if (button.relatedController == null) Debug.LogWarning("FairyGUI: no controller " + c.controller + " in " + item.url);
            }
            foreach (var t in item.transitions) com._transitions.Add(new Transition(t));
        }

        static UIPackage Parse(string json)
        {
            var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (var doc = JsonDocument.Parse(json, opts))
            {
                var root = doc.RootElement;
                var pkg = new UIPackage { name = Str(root, "name") };
                pkg.id = Str(root, "id") ?? pkg.name;
                JsonElement items;
                if (root.TryGetProperty("items", out items))
                    foreach (var p in items.EnumerateObject())
                    {
                        var item = new PackageItem(pkg, p.Name, p.Value);
                        pkg._itemsById[item.id] = item;
                        pkg._itemsByName[item.name] = item;
                    }
                return pkg;
            }
        }

        internal static string Str(JsonElement e, string key)
        {
            JsonElement v;
            return e.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }
    }

    /// <summary>One item of a package layout.</summary>
    class PackageItem
    {
        internal class Child
        {
            public string name, type, url, defaultItem, mode, controller, page, title, group;
            public List<string> titles;
            public KeyValuePair<string, List<string>> gearDisplay, gearGrayed;
            public int items;
        }

        internal readonly UIPackage owner;
        internal readonly string id, name, type, mode;
        internal readonly List<Child> children = new List<Child>();
        internal readonly List<KeyValuePair<string, List<string>>> controllers = new List<KeyValuePair<string, List<string>>>();
        internal readonly List<string> transitions = new List<string>();

        internal PackageItem(UIPackage owner, string id, JsonElement e)
        {
            this.owner = owner;
            this.id = id;
            name = UIPackage.Str(e, "name") ?? id;
            type = UIPackage.Str(e, "type") ?? "GComponent";
            mode = UIPackage.Str(e, "mode");
            JsonElement a;
            if (e.TryGetProperty("children", out a))
                foreach (var c in a.EnumerateArray())
                    children.Add(new Child
                    {
                        name = UIPackage.Str(c, "name") ?? string.Empty,
                        type = UIPackage.Str(c, "type"),
                        url = UIPackage.Str(c, "url"),
                        defaultItem = UIPackage.Str(c, "defaultItem"),
                        mode = UIPackage.Str(c, "mode"),
                        controller = UIPackage.Str(c, "controller"),
                        page = UIPackage.Str(c, "page"),
                        items = c.TryGetProperty("items", out JsonElement n) ? (n.ValueKind == JsonValueKind.Array ? n.GetArrayLength() : n.GetInt32()) : 0,
                        titles = n.ValueKind == JsonValueKind.Array ? n.EnumerateArray().Select(t => t.GetString()).ToList() : null,
                        title = UIPackage.Str(c, "title"),
                        group = UIPackage.Str(c, "group"),
                        gearDisplay = Gear(c, "gearDisplay"),
                        gearGrayed = Gear(c, "gearGrayed"),
                    });
            if (e.TryGetProperty("controllers", out a))
                foreach (var c in a.EnumerateArray())
                {
                    var pages = new List<string>();
                    JsonElement pa;
                    if (c.TryGetProperty("pages", out pa))
                        foreach (var p in pa.EnumerateArray()) pages.Add(p.GetString());
                    controllers.Add(new KeyValuePair<string, List<string>>(UIPackage.Str(c, "name"), pages));
                }
            if (e.TryGetProperty("transitions", out a))
                foreach (var t in a.EnumerateArray()) transitions.Add(UIPackage.Str(t, "name"));
        }

        internal string url { get { return "ui://" + owner.id + id; } }

        /// <summary>A gear: {"controller": name, "pages": [...]}.</summary>
        static KeyValuePair<string, List<string>> Gear(JsonElement c, string key)
        {
            var pages = new List<string>();
            JsonElement g, pa;
            if (!c.TryGetProperty(key, out g)) return default(KeyValuePair<string, List<string>>);
            if (g.TryGetProperty("pages", out pa))
                foreach (var p in pa.EnumerateArray()) pages.Add(p.GetString());
            return new KeyValuePair<string, List<string>>(UIPackage.Str(g, "controller"), pages);
        }
    }
}
