// The player's input, typed one command a line (the touch screen of the device): screen, click, tap, drag, type, wait.
// UI taps go through the FairyGUI stand-in's Stage (touch begin, end, click, bubbling), scene taps and drags through
// Input's touches, read by GestureManager and the scene logic's raycast as on a phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using FairyGUI;
using UnityEngine;

namespace Launcher
{
    public static class Commands
    {
        public const string Help = "commands: screen | click <path> | tap <name> | tap <x> <y> | drag <x1> <y1> <x2> <y2> | type <path> <text> | wait <seconds>";

        const float FrameTime = 1 / 30f;

        /// <summary>Runs one frame; the launcher sets its paced frame here (a test may leave the plain frame).</summary>
        public static Action Frame = () => EngineLoop.Frame(FrameTime);

        /// <summary>Runs one command line and returns what it reports (the screen for `screen`).</summary>
        public static string Run(string line)
        {
            string[] words = (line ?? string.Empty).Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return string.Empty;
            }
            try
            {
                switch (words[0])
                {
                    case "screen":
                        return Screen.Print();
                    case "click":
                        return words.Length == 2 ? Click(words[1]) : Help;
                    case "tap":
                        return words.Length == 2 ? TapObject(words[1]) : words.Length == 3 ? Tap(new Vector2(Number(words[1]), Number(words[2]))) : Help;
                    case "drag":
                        return words.Length == 5 ? Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4]))) : Help;
                    case "type":
                        return words.Length >= 2 ? Type(words[1], TextAfter(line, words[1])) : Help;
                    case "wait":
                        return words.Length == 2 ? Wait(Number(words[1])) : Help;
                }
            }
            catch (FormatException)
            {
            }
            return Help;
        }

        static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        static string TextAfter(string line, string path)
        {
            int at = line.IndexOf(path, line.IndexOf("type", StringComparison.Ordinal) + 4, StringComparison.Ordinal) + path.Length;
            return at < line.Length ? line.Substring(at + 1) : string.Empty;
        }

        /// <summary>The visible UI object at a path of child names from a root (the topmost root of that name); list
        /// items (and any child) by index. Null with the reason in error.</summary>
        public static GObject Find(string path, out string error)
        {
            error = null;
            string[] segments = path.Split('/');
            GObject current = null;
            List<GObject> roots = Screen.Roots();
            for (int i = roots.Count - 1; i >= 0 && current == null; i--)
            {
                if (roots[i].name == segments[0]) current = roots[i];
            }
            if (current == null)
            {
                error = "no view " + segments[0] + " (showing: " + string.Join(", ", roots.ConvertAll(r => r.name)) + ")";
                return null;
            }
            for (int s = 1; s < segments.Length; s++)
            {
                GComponent com = current as GComponent;
                GObject next = com != null ? Child(com, segments[s]) : null;
                if (next == null)
                {
                    var names = new List<string>();
                    if (com != null)
                    {
                        foreach (GObject c in com.GetChildren())
                        {
                            if (c.internalVisible2) names.Add(c.name);
                        }
                    }
                    error = "no " + segments[s] + " in " + string.Join("/", segments, 0, s) + " (children: " + string.Join(", ", names) + ")";
                    return null;
                }
                current = next;
            }
            return current;
        }

        static GObject Child(GComponent com, string segment)
        {
            int index;
            if (int.TryParse(segment, out index) && com.GetChild(segment) == null)
            {
                return index >= 0 && index < com.numChildren ? com.GetChildAt(index) : null;
            }
            GObject hidden = null;
            foreach (GObject c in com.GetChildren())
            {
                if (c.name != segment) continue;
                if (c.internalVisible2) return c;
                hidden = hidden ?? c;
            }
            return hidden;
        }

        static string Click(string path)
        {
            string error;
            GObject target = Find(path, out error);
            if (target == null)
            {
                return error;
            }
            if (stageEngine == null)
            {
                GameObject go = new GameObject("StageEngine");
                UnityEngine.Object.DontDestroyOnLoad(go);
                stageEngine = go.AddComponent<StageEngine>();
            }
            stageEngine.Target = target;
            Frame();
            return stageEngine.Tapped ? "clicked " + path : "not touchable (hidden or disabled): " + path;
        }

        static StageEngine stageEngine;

        /// <summary>FairyGUI reads the touches in its stage engine's LateUpdate: a click acts after the frame's Update
        /// (the network's replies) and before its end, where a view it opens joins the view stack.</summary>
        class StageEngine : MonoBehaviour
        {
            public GObject Target;
            public bool Tapped;

            void LateUpdate()
            {
                if (Target != null) Tapped = Stage.Tap(Target);
                Target = null;
            }
        }

        static string Type(string path, string text)
        {
            string error;
            GObject target = Find(path, out error);
            if (target == null)
            {
                return error;
            }
            GTextInput input = target as GTextInput ?? (target is GComponent ? ((GComponent)target).GetChild("title") as GTextInput : null);
            if (input == null)
            {
                return "not a text field: " + path;
            }
            Stage.Type(input, text);
            return "typed into " + path + ": \"" + input.text + "\"";
        }

        static string TapObject(string name)
        {
            GameObject go = GameObject.Find(name);
            Vector2 point;
            if (go == null && Screen.TemplePoint(name, out point))
            {
                return Tap(point).Replace("tapped", "tapped " + name + " at");
            }
            if (go == null)
            {
                return "no scene object " + name;
            }
            if (!Screen.ScreenPoint(go, out point))
            {
                return "not on screen: " + name;
            }
            return Tap(point).Replace("tapped", "tapped " + name + " at");
        }

        /// <summary>A touch that begins and ends at the point, one frame each; then the frames until the camera rests (a
        /// menu's or a building's camera move), so a following `screen` prints where things are.</summary>
        static string Tap(Vector2 point)
        {
            Touch(point, Vector2.zero, TouchPhase.Began);
            Touch(point, Vector2.zero, TouchPhase.Ended);
            Input.SetTouches();
            Settle();
            return "tapped " + (int)point.x + " " + (int)point.y;
        }

        /// <summary>A finger that touches down at from, slides to to at a steady pace and lifts there, as on a device: each
        /// frame's move (deltaPosition) 11 to 22 pixels along the longer axis. GestureManager pans by a frame's move only
        /// beyond 10 pixels, and after the lift the camera glides on with the last move's speed (CameraControl), so a
        /// flick would carry the map far past the finger. Then the frames until the map rests.</summary>
        static string Drag(Vector2 from, Vector2 to)
        {
            Touch(from, Vector2.zero, TouchPhase.Began);
            Vector2 way = to - from;
            int steps = Math.Max(1, (int)(Math.Max(Math.Abs(way.x), Math.Abs(way.y)) / 11f));
            Vector2 step = way / steps;
            for (int i = 1; i <= steps; i++)
            {
                Touch(from + step * i, step, TouchPhase.Moved);
            }
            Touch(to, Vector2.zero, TouchPhase.Ended);
            Input.SetTouches();
            Settle();
            return "dragged " + (int)from.x + " " + (int)from.y + " to " + (int)to.x + " " + (int)to.y;
        }

        /// <summary>Runs frames until the main camera has kept its place and field of view for a quarter second (a world
        /// element's tap first tints it for 0.15 s, then the menu moves the camera), at most two seconds.</summary>
        static void Settle()
        {
            int still = 0;
            for (int i = 0; i < 60 && still < 8 && !EngineLoop.QuitRequested; i++)
            {
                Camera camera = Camera.main;
                if (camera == null)
                {
                    return;
                }
                Vector3 position = camera.transform.position;
                float fov = camera.fieldOfView;
                Frame();
                still = camera == Camera.main && camera.transform.position == position && camera.fieldOfView == fov ? still + 1 : 0;
            }
        }

        static void Touch(Vector2 position, Vector2 delta, TouchPhase phase)
        {
            Input.SetTouches(new Touch { position = position, deltaPosition = delta, deltaTime = FrameTime, phase = phase });
            Frame();
        }

        static string Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !EngineLoop.QuitRequested; i++)
            {
                Frame();
            }
            return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
        }
    }
}
