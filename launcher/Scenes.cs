// The scenes the code loads, as the engine would load them: only the objects the code looks up (by name, tag or
// serialized field) with their components, no art. Art the code loads itself comes from Resources (placeholders).
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using war;

namespace Launcher
{
    public static class Scenes
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>Registers every scene with the Unity stand-in; LoadScene first (build index 0).</summary>
        public static void Register()
        {
            EngineLoop.RegisterScene("LoadScene", LoadScene);
            EngineLoop.RegisterScene("CityScene", CityScene);
            EngineLoop.RegisterScene("WorldScene", WorldScene);
            EngineLoop.RegisterScene("WarScene", WarScene);
            EngineLoop.RegisterScene("ChallengeScene", ChallengeScene);
            EngineLoop.RegisterScene("DragonCaveScene", DragonCaveScene);
        }

        /// <summary>The kept manager object (GameSystem adds the eight managers), the loading screen, the camera.</summary>
        static void LoadScene()
        {
            Root("GameSystem", typeof(GameSystem));
            ScenePanel("Loading", typeof(LoadSceneUI));
            MainCamera(false);
            Wake();
        }

        /// <summary>The UI objects come first, so their Start (the main view, the world UI parent) runs before the logic's.</summary>
        static void CityScene()
        {
            GameObject camera = MapCamera(ScenePanel("Main", typeof(CitySceneUI)));
            // the city logic centres a point (entering with the online pack due, a saved pan, the guide, a task's way to a
            // building) by placing the camera (-97, +165) from it on the ground at the camera's height (CameraControl's
            // centre offset); along the focus offset's line of sight that holds about 165 high, so the camera stands there
            // (at 116 a centred point showed at the screen's bottom edge, the city off screen)
            camera.transform.position = camera.transform.position * (165f / 116);
            // prefabs referenced by the scene logic: kept under an inactive holder, so like assets they are never
            // found, updated or hit; their clones are active
            GameObject prefabs = Holder();
            GameObject land = Child(prefabs, "landObject", typeof(BoxCollider));
            GameObject resLand = Child(prefabs, "resLandObject", typeof(BoxCollider));
            var statics = new List<GameObject>();
            foreach (string name in new[] { "huodongzhongxin", "jianglizhongxin", "mota", "shixiang", "shichang", "longtai", "manzushangdian", "gonggaolan" })
            {
                // placed in a row behind the plots of data/config.json's Land table, close enough that a view centred on
                // one of them (the online reward's board, the dragon cave's introduction) shows the plots too
                GameObject building = Root(name, typeof(BoxCollider));
                building.transform.position = new Vector3(-35 + 10 * statics.Count, 0, 35);
                statics.Add(building);
            }
            CitySceneLogic logic = Root("SceneLogic", typeof(CitySceneLogic)).GetComponent<CitySceneLogic>();
            logic.landObject = land;
            logic.resLandObject = resLand;
            logic.staticBuildings = statics.ToArray();
            Music();
            Wake();
        }

        static void WorldScene()
        {
            GameObject camera = MapCamera(ScenePanel("WorldMain", typeof(WorldSceneUI)));
            // the world's logic keeps the camera's height and sets its ground place: a cell's point + (-64, 112) to show
            // the cell (focusPositionOffset), the screen's centre at the camera's place + (65.6, -113.5) (CenterPosX/Y):
            // the camera looks down that way
            camera.transform.rotation = Quaternion.LookRotation(new Vector3(65.6f, -camera.transform.position.y, -113.5f));
            Root("Land");
            Root("Tree");
            GameObject plane = Root("Plane", typeof(MeshRenderer), typeof(BoxCollider));
            plane.GetComponent<MeshRenderer>().enabled = false;
            plane.GetComponent<BoxCollider>().size = new Vector3(100000, 0, 100000);
            Root("SceneLogic", typeof(WorldSceneLogic));
            Music();
            Wake();
        }

        /// <summary>Each side holds its team slots (a GroupAction each, on the slot's "group" child) and the hero's place; the
        /// logic finds the sides in Awake.</summary>
        static void WarScene()
        {
            ScenePanel("WarMain", typeof(WarSceneUI));
            MainCamera(false);
            var selfSet = new List<GroupAction>();
            var enemySet = new List<GroupAction>();
            Side("self", false, selfSet);
            Side("enemy", true, enemySet);
            Root("projectors");
            GameObject go = Root("SceneLogic", typeof(WarSceneLogic), typeof(AudioSource), typeof(WarSoundControl));
            WarSceneLogic logic = go.GetComponent<WarSceneLogic>();
            logic.selfSet = selfSet.ToArray();
            logic.enemySet = enemySet.ToArray();
            logic.soundControl = go.GetComponent<WarSoundControl>();
            foreach (GroupAction group in selfSet)
            {
                group.logic = logic;
            }
            foreach (GroupAction group in enemySet)
            {
                group.logic = logic;
            }
            Wake();
        }

        static void Side(string name, bool isEnemy, List<GroupAction> set)
        {
            GameObject side = Root(name);
            Child(side, "hero");
            foreach (string stype in new[] { "infantry", "cavalry", "master", "siege" })
            {
                for (int i = stype == "cavalry" ? 2 : 1; i <= 3; i++)
                {
                    // the slot holds the team's soldiers and its "group" child the GroupAction, which follows their centre
                    // (SoldierAction.SetParent finds it with GetComponentInChildren)
                    GroupAction group = Child(Child(side, stype + i), "group", typeof(GroupAction)).GetComponent<GroupAction>();
                    group.stype = stype;
                    group.isEnemy = isEnemy;
                    group.teamId = (nornera.proto.BattleTeamId)Enum.Parse(typeof(nornera.proto.BattleTeamId), "TEAM_" + stype.ToUpper() + "_" + i);
                    set.Add(group);
                }
            }
        }

        /// <summary>The stage markers stage1..stage10 belong to the chapter's map prefab, which is art: the scene provides them.
        /// The logic turns the camera (yaw only) to the current stage's angle (its rotates: 143..159 degrees), so stage n
        /// stands on the ground in that direction from the camera, a path leading away from it, seen from above enough
        /// that no marker's box (30 high) hides the one behind it: all ten show at any of those angles.</summary>
        static void ChallengeScene()
        {
            ScenePanel("ChallengeMain", typeof(ChallengeSceneUI));
            GameObject camera = MainCamera(false);
            camera.transform.position = new Vector3(0, 150, 0);
            camera.transform.eulerAngles = new Vector3(50, 143, 0);
            float[] rotates = { 143f, 144f, 147f, 150f, 150f, 150f, 153f, 156f, 162f, 159f };
            for (int i = 1; i <= 10; i++)
            {
                float yaw = rotates[i - 1] * Mathf.Deg2Rad, distance = 30 + 20 * i;
                Root("stage" + i).transform.position = new Vector3(Mathf.Sin(yaw) * distance, 0, Mathf.Cos(yaw) * distance);
            }
            Root("SceneLogic", typeof(ChallengeSceneLogic));
            Wake();
        }

        /// <summary>The evil dragon (tapped by its name 70000005), its four grounds, the hit effect and the background.</summary>
        static void DragonCaveScene()
        {
            GameObject uiPanel = ScenePanel("DragonCaveMain", typeof(DragonCaveSceneUI)).gameObject;
            // the camera behind the arrows' start (25 before the dragon's ground), facing the dragon along +z
            MainCamera(false).transform.position = new Vector3(0, 0, -30);
            GameObject dragon = Root("70000005", typeof(Animator), typeof(BoxCollider));
            var grounds = new List<GameObject>();
            for (int i = 1; i <= 4; i++)
            {
                grounds.Add(Root("ground" + i));
            }
            GameObject effect = Root("effect");
            GameObject background = Root("background");
            DragonCaveSceneLogic logic = Root("SceneLogic", typeof(DragonCaveSceneLogic)).GetComponent<DragonCaveSceneLogic>();
            logic.dragon = dragon;
            logic.dragonGrounds = grounds.ToArray();
            logic.effect = effect;
            logic.background = background;
            logic.uiPanel = uiPanel;
            Wake();
        }

        /// <summary>"UIPanel": the FairyGUI panel showing main/&lt;component&gt;, then the scene UI host that builds the view on it.</summary>
        static BaseSceneUI ScenePanel(string component, Type host)
        {
            GameObject go = Root("UIPanel", typeof(UIPanel), host);
            UIPanel panel = go.GetComponent<UIPanel>();
            panel.packageName = "main";
            panel.componentName = component;
            return (BaseSceneUI)go.GetComponent(host);
        }

        /// <summary>City and world: the camera carries CameraControl, with the scene UI and the panel of the world-anchored widgets.</summary>
        static GameObject MapCamera(BaseSceneUI sceneUI)
        {
            GameObject worldUI = Root("WorldUIPanel", typeof(UIPanel), typeof(WorldUIPanel));
            UIPanel panel = worldUI.GetComponent<UIPanel>();
            panel.packageName = "main";
            panel.componentName = "WorldUI";
            GameObject camera = MainCamera(true);
            // looking at the origin from CameraControl's focus offset, in its field-of-view range
            Vector3 look = new Vector3(-75, 116, 111);
            camera.transform.position = look;
            camera.transform.rotation = Quaternion.LookRotation(-look);
            camera.GetComponent<Camera>().fieldOfView = 20;
            CameraControl control = camera.GetComponent<CameraControl>();
            control.sceneUI = sceneUI;
            control.worldUIPanel = panel;
            return camera;
        }

        static GameObject MainCamera(bool control)
        {
            GameObject go = control ? Root("Main Camera", typeof(Camera), typeof(CameraControl)) : Root("Main Camera", typeof(Camera));
            go.tag = "MainCamera";
            return go;
        }

        /// <summary>The background music player, reached through BackgroudMusicControl.Inst (options view).</summary>
        static void Music()
        {
            Root("BackgroundMusic", typeof(AudioSource), typeof(BackgroudMusicControl));
        }

        static GameObject Holder()
        {
            var go = new GameObject("prefabs");
            go.SetActive(false);
            return go;
        }

        /// <summary>A scene object, built inactive: Awake runs in Wake, after every object has its fields, as in a loaded scene.</summary>
        static GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            roots.Add(go);
            return go;
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        /// <summary>Activates the scene's objects in the order they were made (objects found in an Awake come first).</summary>
        static void Wake()
        {
            foreach (GameObject go in roots.ToArray())
            {
                go.SetActive(true);
            }
            roots.Clear();
        }
    }
}
