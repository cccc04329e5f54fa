// The display of the device, as text: what shows now (the open views and windows as trees of their named children,
// then the scene objects a tap can hit), and the tips, alerts and confirm boxes as they appear.
using System.Collections.Generic;
using System.Text;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Launcher
{
    public static class Screen
    {
        static readonly HashSet<GObject> shown = new HashSet<GObject>();
        // the tags src/WorldSceneLogic.cs gives the map's elements
        static readonly string[] mapTags = { "WorldCastle", "WorldMonster", "WorldResource", "WorldTreasure", "WorldBabarian", "WorldUnionCastle", "WorldVortex" };

        /// <summary>The visible UI roots, bottom first: the scene's panels (main view, world-anchored UI), then the
        /// children of the FairyGUI root (views, windows, tips; top last).</summary>
        public static List<GObject> Roots()
        {
            var roots = new List<GObject>();
            foreach (string name in new[] { "/UIPanel", "/WorldUIPanel" })
            {
                GameObject go = GameObject.Find(name);
                UIPanel panel = go != null ? go.GetComponent<UIPanel>() : null;
                if (panel != null && panel.ui != null && panel.ui.visible) roots.Add(panel.ui);
            }
            foreach (GObject child in GRoot.inst.GetChildren())
            {
                if (child.visible) roots.Add(child);
            }
            return roots;
        }

        /// <summary>What shows now: each root as an indented tree (the first word of a line is its path segment; list
        /// items and children sharing a name by index), then the active scene's objects a tap can hit with their screen points.</summary>
        public static string Print()
        {
            var sb = new StringBuilder();
            foreach (GObject root in Roots())
            {
                Tree(sb, root, root.name, 0, true);
            }
            sb.Append("scene ").Append(SceneManager.GetActiveScene().name).AppendLine(":");
            var objects = new List<GameObject>(Input.Hittable());
            // the world map's elements take no hit themselves: a tap on them reaches the ground's cell under them
            foreach (string tag in mapTags)
            {
                objects.AddRange(GameObject.FindGameObjectsWithTag(tag));
            }
            foreach (GameObject go in objects)
            {
                Vector2 point;
                if (ScreenPoint(go, out point))
                {
                    sb.Append("  ").Append(go.name).Append(" (").Append((int)point.x).Append(", ").Append((int)point.y).AppendLine(")");
                }
            }
            // the temples stand on the map's own cells (the Temple table), with no element object of their own
            if (SceneManager.GetActiveScene().name == "WorldScene" && Camera.main != null)
            {
                foreach (config.Temple t in config.Config.Inst.TempleHash.Values())
                {
                    Vector2 p;
                    if (TemplePoint("Temple_" + t.Id, out p))
                    {
                        sb.Append("  Temple_").Append(t.Id).Append(" (").Append((int)p.x).Append(", ").Append((int)p.y).AppendLine(")");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>The screen point of the temple that `screen` names Temple_&lt;id&gt; on the world map; false when the name is
        /// no temple's or no camera sees its cell.</summary>
        public static bool TemplePoint(string name, out Vector2 point)
        {
            point = Vector2.zero;
            if (SceneManager.GetActiveScene().name != "WorldScene" || Camera.main == null)
            {
                return false;
            }
            foreach (config.Temple t in config.Config.Inst.TempleHash.Values())
            {
                if ("Temple_" + t.Id != name) continue;
                Vector3 p = Camera.main.WorldToScreenPoint(GameUtils.Location2Point(t.X, t.Y));
                point = new Vector2(p.x, p.y);
                return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= UnityEngine.Screen.width && p.y <= UnityEngine.Screen.height;
            }
            return false;
        }

        /// <summary>The screen point of a scene object's position (of its box's centre, where a model standing on the
        /// object shows, when its box is raised off it); false when no camera sees it.</summary>
        public static bool ScreenPoint(GameObject go, out Vector2 point)
        {
            point = Vector2.zero;
            Camera camera = Camera.main;
            if (camera == null)
            {
                return false;
            }
            BoxCollider box = go.GetComponent<BoxCollider>();
            Vector3 at = box != null ? go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center) : go.transform.position;
            Vector3 p = camera.WorldToScreenPoint(at);
            point = new Vector2(p.x, p.y);
            return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= UnityEngine.Screen.width && p.y <= UnityEngine.Screen.height;
        }

        /// <summary>Appends the object and its visible children; unnamed leaves, images and groups without text or icon are left out.
        /// Returns whether anything was appended.</summary>
        static bool Tree(StringBuilder sb, GObject o, string segment, int depth, bool always)
        {
            string details = Details(o);
            var own = new StringBuilder();
            own.Append(' ', depth * 2).Append(segment).Append(' ').Append(o.GetType().Name).Append(details).AppendLine();
            var children = new StringBuilder();
            GComponent com = o as GComponent;
            if (com != null)
            {
                GObject[] list = com.GetChildren();
                var names = new Dictionary<string, int>();
                foreach (GObject child in list)
                {
                    int n;
                    names.TryGetValue(child.name, out n);
                    names[child.name] = child.internalVisible2 ? n + 1 : n;
                }
                for (int i = 0; i < list.Length; i++)
                {
                    // a button's or label's title and icon show on its own line (an icon child given its own icon shows as a child)
                    bool titled = (o is GButton || o is GLabel) && (list[i].name == "title" || list[i].name == "icon" && list[i].icon == o.icon);
                    if (!list[i].internalVisible2 || titled) continue;
                    // list items, and children sharing a name, by index
                    bool byIndex = o is GList || names[list[i].name] > 1;
                    Tree(children, list[i], byIndex ? i + " (" + list[i].name + ")" : list[i].name, depth + 1, false);
                }
            }
            bool plain = IsUnnamed(o.name) || o is GImage || o is GGroup;
            if (!always && plain && details.Length == 0 && children.Length == 0)
            {
                return false;
            }
            sb.Append(own).Append(children);
            return true;
        }

        static bool IsUnnamed(string name)
        {
            if (string.IsNullOrEmpty(name)) return true;
            if (name[0] != 'n' || name.Length < 2) return false;
            for (int i = 1; i < name.Length; i++)
            {
                if (!char.IsDigit(name[i])) return false;
            }
            return true;
        }

        /// <summary>Text or title, icon, selected controller pages, list items, progress, grayed or disabled.</summary>
        static string Details(GObject o)
        {
            var sb = new StringBuilder();
            string text = o is GComponent && !(o is GButton || o is GLabel) ? null : o.text;
            if (!string.IsNullOrEmpty(text))
            {
                sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            }
            if (!string.IsNullOrEmpty(o.icon))
            {
                sb.Append(" icon=").Append(o.icon);
            }
            GComponent com = o as GComponent;
            if (com != null)
            {
                GButton button = o as GButton;
                foreach (Controller c in com.Controllers)
                {
                    if (button != null && c.name == "button") continue;
                    sb.Append(' ').Append(c.name).Append('=').Append(c.selectedPage);
                }
                if (button != null && button.relatedController != null)
                {
                    sb.Append(" tab:").Append(button.relatedController.name).Append('=').Append(button.relatedPageId);
                }
                if (button != null && button.selected)
                {
                    sb.Append(" selected");
                }
            }
            GList list = o as GList;
            if (list != null)
            {
                sb.Append(" items=").Append(list.numItems);
            }
            GProgressBar bar = o as GProgressBar;
            if (bar != null)
            {
                sb.Append(" value=").Append(bar.value).Append('/').Append(bar.max);
            }
            if (o.grayed)
            {
                sb.Append(" grayed");
            }
            if (!o.touchable)
            {
                sb.Append(" disabled");
            }
            return sb.ToString();
        }

        /// <summary>The tips, alerts, confirm boxes and popups added to the root since the last call, with their texts.</summary>
        public static string Announce()
        {
            var sb = new StringBuilder();
            GObject[] now = GRoot.inst.GetChildren();
            foreach (GObject o in now)
            {
                string type = o.GetType().Name;
                if (shown.Contains(o) || !(type.Contains("Tips") || type.Contains("Alert") || type.Contains("Confirm") || type.Contains("Popup")))
                {
                    continue;
                }
                var texts = new List<string>();
                Texts(o, texts);
                sb.Append('[').Append(type).Append("] ").AppendLine(string.Join(" | ", texts));
            }
            shown.Clear();
            shown.UnionWith(now);
            return sb.ToString();
        }

        static void Texts(GObject o, List<string> texts)
        {
            if (!o.internalVisible2) return;
            if ((o is GTextField || o is GButton || o is GLabel) && !string.IsNullOrEmpty(o.text))
            {
                texts.Add((o.name.Length > 0 && !IsUnnamed(o.name) ? o.name + ": " : string.Empty) + o.text.Replace("\n", "\\n"));
                if (!(o is GComponent)) return;
            }
            GComponent com = o as GComponent;
            if (com == null || o is GButton || o is GLabel) return;
            foreach (GObject child in com.GetChildren())
            {
                Texts(child, texts);
            }
        }
    }
}
