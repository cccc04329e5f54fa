// Stand-in for FairyGUI.UIObjectFactory (FairyGUI UI library): maps package item URLs (either form) to the
// classes that extend them, and makes every GLoader as the registered loader class.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();
        static Type _loaderType;

        public static void SetPackageItemExtension(string url, Type type) { _extensions[url] = type; }
        public static void SetLoaderExtension(Type type) { _loaderType = type; }

        public static GObject NewObject(ObjectType type)
        {
            return type == ObjectType.Loader ? NewObject("GLoader") : NewObject("GTextField");
        }

        /// <summary>The registered class of an item (looked up by its id URL, then its name URL), or its
        /// base type from the layout.</summary>
        internal static GObject NewObject(PackageItem item)
        {
            Type t;
            if (_extensions.TryGetValue(item.url, out t) || _extensions.TryGetValue("ui://" + item.owner.name + "/" + item.name, out t))
                return (GObject)Activator.CreateInstance(t);
            return NewObject(item.type);
        }

        /// <summary>A plain object of a layout type name.</summary>
        internal static GObject NewObject(string type)
        {
            switch (type)
            {
                case "GImage": case "image": return new GImage();
                case "GMovieClip": case "movieclip": return new GMovieClip();
                case "GGraph": return new GGraph();
                case "GGroup": return new GGroup();
                case "GTextField": return new GTextField();
                case "GRichTextField": return new GRichTextField();
                case "GTextInput": return new GTextInput();
                case "GLoader": return _loaderType != null ? (GObject)Activator.CreateInstance(_loaderType) : new GLoader();
                case "GList": return new GList();
                case "GButton": return new GButton();
                case "GLabel": return new GLabel();
                case "GProgressBar": return new GProgressBar();
                case "GSlider": return new GSlider();
                default: return new GComponent();
            }
        }
    }
}
