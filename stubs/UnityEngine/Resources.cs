// Stand-in for UnityEngine.Resources (Unity engine): TextAssets are read from the project's Resources/ folder
// (extension ignored); art that has no file there comes back as a blank placeholder of the requested type (a prefab
// with the components the code reads from it: collider, renderer, Spine skeleton, Animator and its placeholder controller,
// AudioSource, FairyGUI UIPanel).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string root;

        // env GAME_RESOURCES, else the first folder up from the program or the current directory with Resources/ next to src/
        internal static string Root
        {
            get
            {
                if (root != null) return root;
                string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return root = env;
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "src")))
                            return root = Path.Combine(d.FullName, "Resources");
                return root = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
            }
        }

        internal static string FindFile(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir) || file.Length == 0) return null;
            string[] all = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            return all.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file || Path.GetFileName(f) == file)
                ?? all.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = systemTypeInstance.FullName + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found) && found) return found;
            string file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                found = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            else if (systemTypeInstance == typeof(TextAsset))
                return null;
            else
                found = Placeholder(systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance, path);
            cache[key] = found;
            return found;
        }

        // children of art prefabs that the code reaches by name (src/UI/main/UICircleQueueItem.cs InitZZZ; the wall's cannon
        // platforms and health bar, src/war/WallAction.cs)
        static readonly Dictionary<string, string[]> artChildren = new Dictionary<string, string[]>
        {
            { "Effects/zzzz_texiao", new[] { "zzzz" } },
            { "Prefabs/Soldiers/WarWall_Enemy", new[] { "paotai0", "paotai1", "paotai2", "wallBlood" } },
            { "Prefabs/Soldiers/WarWall_Self", new[] { "paotai0", "paotai1", "paotai2", "wallBlood" } },
        };

        // prefabs (or "<prefab>/<child>") of the labels floating over models: a FairyGUI UIPanel showing { package, component }
        // (read unchecked in src/war/GroupAction.cs AddMember, src/WorldSceneLogic.cs, src/MonsterWalk.cs)
        static readonly Dictionary<string, string[]> artPanels = new Dictionary<string, string[]>
        {
            { "Prefabs/Soldiers/WarWall_Enemy/wallBlood", new[] { "main", "WarWallBlood" } },
            { "Prefabs/Soldiers/WarWall_Self/wallBlood", new[] { "main", "WarWallBlood" } },
            { "Prefabs/Soldiers/warblood", new[] { "main", "WarSideBlood" } },
            { "Prefabs/Soldiers/monsterblood", new[] { "world", "MonsterBlood" } },
            { "Prefabs/MapBuildings/levelInfo", new[] { "world", "LevelInfo" } },
            { "Prefabs/MapBuildings/prisonersign", new[] { "world", "CastleTopSign" } },
        };

        // animated models carry an Animator (read unchecked, e.g. src/war/SoldierAction.cs Start) with the placeholder
        // controller of their kind: the states the code's parameters and triggers reach, each clip 1 s long; the attack
        // clips end with the animation event "Attack" (src/war/SoldierAction.cs and DragonAction.cs Attack, called by
        // nothing else). Soldiers and monsters attack while they have a target in reach (hasTarget, distance < 0).
        static readonly string[] animatedModels = { "Prefabs/Soldiers/Soldiers_", "Prefabs/Monsters/", "Prefabs/Heros/", "Prefabs/Dragons/" };

        static List<AnimatorState> Controller(string path)
        {
            var states = new List<AnimatorState>();
            if (path.StartsWith("Prefabs/Soldiers/Soldiers_") || path.StartsWith("Prefabs/Monsters/"))
            {
                states.Add(new AnimatorState { name = "die", trigger = "die", hold = true });
                states.Add(new AnimatorState { name = "victory", trigger = "victory", hold = true });
                states.Add(new AnimatorState { name = "attack", when = a => a.Get<bool>("hasTarget") && a.GetFloat("distance") < 0, events = new[] { "Attack" } });
            }
            else if (path.StartsWith("Prefabs/Dragons/"))
            {
                states.Add(new AnimatorState { name = "fly", trigger = "fly" });
                states.Add(new AnimatorState { name = "attack", trigger = "attack", events = new[] { "Attack" } });
            }
            else if (path.StartsWith("Prefabs/Heros/"))
            {
                states.Add(new AnimatorState { name = "fight", trigger = "fight" });
            }
            return states;
        }
        // the dragon cave's arrows carry their flight's Animation (src/DragonCaveSceneLogic.cs FlyArrow waits for it, then attacks)
        static readonly string[] flights = { "Prefabs/Longta_jian_" };

        // the world map's ground tiles, markers and element models; the marching troops' models and the placement grid
        // are tapped by their own collider (by tag and by name)
        static readonly string[] tappedOnTheMap = { "Prefabs/MapBuildings/MarchingTroops", "Prefabs/MapBuildings/scout_troops",
            "Prefabs/MapBuildings/yunshumache", "Prefabs/MapBuildings/fulu", "Prefabs/Map/placegrid" };

        static bool OnTheMap(string path)
        {
            return (path.StartsWith("Prefabs/Map/") || path.StartsWith("Prefabs/MapBuildings/") || path.StartsWith("Prefabs/Monsters/Monsters_H/"))
                && !tappedOnTheMap.Any(path.StartsWith);
        }

        internal static Object Placeholder(Type type, string path)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(name, true);
                // effects (particles) take no taps: a collider on them would catch the tap meant for their building; nor do
                // the world map's models: its tap reads the ground's cell under the finger (src/WorldSceneLogic.cs InitGesture)
                if (!path.StartsWith("Effects/") && !OnTheMap(path)) prefab.AddComponent<BoxCollider>();
                // a blank model: the code reads its renderer (materials, sorting order)
                prefab.AddComponent<MeshRenderer>();
                string[] children;
                if (artChildren.TryGetValue(path, out children))
                    foreach (string child in children)
                    {
                        var go = new GameObject(child, true);
                        go.transform.SetParent(prefab.transform, false);
                        AddPanel(go, path + "/" + child);
                    }
                // a Spine prefab carries the Spine stand-in's SkeletonAnimation
                Type skeleton = path.StartsWith("Spines/") ? Type.GetType("Spine.Unity.SkeletonAnimation, Spine") : null;
                if (skeleton != null)
                {
                    prefab.AddComponent(skeleton);
                }
                if (animatedModels.Any(path.StartsWith)) prefab.AddComponent<Animator>().states = Controller(path);
                // a sound prefab is its AudioSource (src/WarSoundControl.cs)
                if (path.StartsWith("Sound/")) prefab.AddComponent<AudioSource>();
                if (flights.Any(path.StartsWith)) prefab.AddComponent<Animation>();
                // a march's route: its line and the game's FootPrint (src/WorldSceneLogic.cs _locateFootPrint)
                if (path == "Prefabs/Map/footprint")
                {
                    prefab.AddComponent<LineRenderer>();
                    prefab.AddComponent(Type.GetType("FootPrint, Game"));
                }
                AddPanel(prefab, path);
                return prefab;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = new GameObject(name, true);
                return prefab.AddComponent(type);
            }
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
            if (type == typeof(Texture)) type = typeof(Texture2D);
            if (type == typeof(Texture2D)) return new Texture2D(2, 2, TextureFormat.ARGB32, false) { name = name };
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static void AddPanel(GameObject go, string key)
        {
            string[] panel;
            if (!artPanels.TryGetValue(key, out panel)) return;
            Component ui = go.AddComponent(Type.GetType("FairyGUI.UIPanel, FairyGUI"));
            ui.GetType().GetField("packageName").SetValue(ui, panel[0]);
            ui.GetType().GetField("componentName").SetValue(ui, panel[1]);
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var request = new ResourceRequest { loaded = Load<T>(path) };
            EngineLoop.NextFrame(request.Complete);
            return request;
        }

        // what the folder holds as files (TextAssets); art in it is not on disk headless
        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
            {
                Object one = Load(path, typeof(TextAsset));
                return one == null ? new Object[0] : new[] { one };
            }
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (Object)new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}
