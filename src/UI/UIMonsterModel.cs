/*
 * Shows a monster's 3D prefab inside a FairyGUI component. ConstructFromXML binds the holder
 * children. InitWithMid then replaces any current model, wraps it for modelHolder, places and
 * scales it from per-type tables and routes eventHolder clicks to a ModelShow on it. The tables
 * are built lazily, the first time a prefab loads.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using config;

namespace UI
{
    public class UIMonsterModel : GComponent
    {
        public string gid { get { return _gid; } }
        string _gid;

        private GGraph modelHolder;
        private GGraph eventHolder;

        protected GameObject monsterModel;
        protected GoWrapper wrapper;

        private Dictionary<string, Vector3> mPositionDict;
        private Dictionary<string, Vector3> mScaleDict;

        public UIMonsterModel()
            : base()
        {

        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            modelHolder = GetChild("modelHolder").asGraph;
            eventHolder = GetChild("eventHolder").asGraph;
        }

        /// <summary>
        /// Each table is built only while it is null, so repeated InitWithMid calls reuse the same
        /// dictionaries.
        /// </summary>
        void _init()
        {
            if (mPositionDict == null)
            {
                mPositionDict = new Dictionary<string, Vector3>
            {
                {"Treebread", new Vector3(240, -470, 1000)},
                {"GoblinSpearmen", new Vector3(260, -470, 1000)},
                {"GoblinRider", new Vector3(280, -470, 1000)},
                {"Orc", new Vector3(260, -460, 1000)},
                {"Cyclops", new Vector3(250, -450, 1000)},
                {"Ghost", new Vector3(240, -470, 1000)},
                {"BlackWidow", new Vector3(250, -450, 1000)},
                {"BuriedSnake", new Vector3(250, -450, 1000)}
            };
            }

            if (mScaleDict == null)
            {
                // Scales are stored as whole vectors rather than single values, so a type can
                // differ per axis, as BuriedSnake does with 550 on X.
                mScaleDict = new Dictionary<string, Vector3>
            {
                {"Treebread", new Vector3(600, 600, 600)},
                {"GoblinSpearmen", new Vector3(900, 900, 900)},
                {"GoblinRider", new Vector3(730, 730, 730)},
                {"Orc", new Vector3(730, 730, 730)},
                {"Cyclops", new Vector3(600, 600, 600)},
                {"Ghost", new Vector3(590, 590, 590)},
                {"BlackWidow", new Vector3(600, 600, 600)},
                {"BuriedSnake", new Vector3(550, 600, 600)}
            };
            }
        }

        /// <summary>
        /// Loads Prefabs/Monsters/Monsters_H/{type}/{type}_H. The old model is destroyed and gid
        /// set even when the load fails, which leaves nothing shown. Animator speed and particle
        /// emission are left as the prefab has them.
        /// </summary>
        public virtual void InitWithMid(string mid, bool isPlay = false)
        {
            if (monsterModel != null)
            {
                GameObject.DestroyImmediate(monsterModel);
            }
            _gid = mid;
            string monsterType = PrefabConf.Inst[mid];
            var model = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Monsters/Monsters_H/{0}/{0}_H", monsterType));
            if (model != null)
            {
                _init();

                monsterModel = GameObject.Instantiate(model);
                monsterModel.transform.localEulerAngles = new Vector3(0, 180, 0);
                wrapper = new GoWrapper(monsterModel);
                modelHolder.SetNativeObject(wrapper);

                Vector3 pos;
                if (mPositionDict.TryGetValue(monsterType, out pos))
                {
                    monsterModel.transform.localPosition = pos;
                }
                else
                {
                    // Unlisted types go to (250, -450, 1000) with scale (600, 600, 600), the same
                    // values Cyclops has in the tables.
                    monsterModel.transform.localPosition = new Vector3(250, -450, 1000);
                }

                Vector3 scale;
                if (mScaleDict.TryGetValue(monsterType, out scale))
                {
                    monsterModel.transform.localScale = scale;
                }
                else
                {
                    monsterModel.transform.localScale = new Vector3(600, 600, 600);
                }

                var ms = monsterModel.AddComponent<ModelShow>();
                // Set replaces the previous handler, so clicks reach only the newest model's
                // ModelShow.
                eventHolder.onClick.Set(() =>
                {
                    ms.Show();
                });
            }
        }
    }
}
