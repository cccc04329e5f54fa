// Stand-in for the Unity immediate-mode GUI, Java bridge and asset bundles (Unity engine): inert headless.
using System.IO;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    // no Java VM headless: a static call stands in for the device's service the class names (the notification
    // service): it is logged with its arguments (a notification's id, delay and text) and does nothing else
    public class AndroidJavaObject
    {
        protected string className;

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { this.className = className; }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (File.Exists(path)) return new AssetBundle { name = Path.GetFileName(path) };
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        // the bundle's art is not there headless: a blank placeholder of the requested type
        public T LoadAsset<T>(string name) where T : Object { return (T)Resources.Placeholder(typeof(T), name); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
