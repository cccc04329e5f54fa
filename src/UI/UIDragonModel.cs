/*
 * Hosts a 3D dragon prefab inside a FairyGUI component. InitWithGid loads and instantiates the
 * prefab, wraps it into the modelHolder graph, and applies per-dragon rotation, position and
 * scale. It also makes clicks on eventHolder call the model's ModelShow.Show. The holders are
 * fetched in ConstructFromXML, so InitWithGid depends on that having run. PlayModelAnimation and
 * ChangeModelTramsform act on the last instantiated model and do nothing before InitWithGid.
 */
namespace UI {
    using System.Collections.Generic;
    using FairyGUI;
    using UnityEngine;

    public class UIDragonModel : GComponent
    {
        /// <summary>
        /// Per-dragon placement. Ids missing from these tables use the defaults in InitWithGid.
        /// </summary>
        readonly Dictionary<string, Vector3> positionDict = new Dictionary<string, Vector3> {
            {"70000001", new Vector3(174, -350, 1000)},
            {"70000002", new Vector3(174, -355, 1000)},
            {"70000003", new Vector3(174, -355, 1000)},
            {"70000004", new Vector3(174, -345, 1000)},
        };
        readonly Dictionary<string, float> scaleDict = new Dictionary<string, float> {
            {"70000001", 144},
            {"70000004", 180},
        };
        readonly Dictionary<string, float> rotateDict = new Dictionary<string, float> {
            {"70000002", 170},
            {"70000004", 170},
        };

        private string _gid;
        private GGraph modelHolder;
        private GGraph eventHolder;
        protected GameObject dragonModel;
        protected GoWrapper wrapper;
        Animator animator;

        public UIDragonModel()
        {
        }

        public string gid => _gid;

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            modelHolder = GetChild("modelHolder").asGraph;
            eventHolder = GetChild("eventHolder").asGraph;
        }

        public virtual void InitWithGid(string gid, bool isPlay = false)
        {
            _gid = gid;

            // The prefab path repeats the id, so 70000001 loads Prefabs/Dragons/70000001/70000001.
            var dragonModel_pfb = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Dragons/{0}/{0}", gid));
            dragonModel = GameObject.Instantiate(dragonModel_pfb);
            animator = dragonModel.GetComponent<Animator>();
            // The animator starts disabled unless isPlay is true, so the model appears unanimated
            // by default.
            animator.enabled = isPlay;

            wrapper = new GoWrapper(dragonModel);
            modelHolder.SetNativeObject(wrapper);

            // Trace for 70000002: rotation 170 comes from the table, position is (174,-355,1000),
            // and scale falls back to the default 160 because it has no scale entry.
            float rotate;
            if (!rotateDict.TryGetValue(gid, out rotate))
            {
                rotate = 180;
            }
            dragonModel.transform.localEulerAngles = new Vector3(0, rotate, 0);

            Vector3 position;
            if (!positionDict.TryGetValue(gid, out position))
            {
                position = new Vector3(174, -355, 1000); //default position
            }
            dragonModel.transform.localPosition = position;

            float scale;
            if (!scaleDict.TryGetValue(gid, out scale))
            {
                scale = 160; //default scale
            }
            dragonModel.transform.localScale = new Vector3(scale, scale, scale);

            ModelShow ms = dragonModel.AddComponent<ModelShow>();

            // Set replaces any earlier click handler, so only the most recently created model's
            // ModelShow responds.
            eventHolder.onClick.Set(() => {
                ms.Show();
            });
        }

        public void PlayModelAnimation(bool isPlay)
        {
            if (dragonModel != null)
            {
                animator.enabled = isPlay;
            }
        }

        public void ChangeModelTramsform(Vector3 _pos, Vector3 _scale)
        {
            if (dragonModel != null)
            {
                dragonModel.transform.localPosition = _pos;
                dragonModel.transform.localScale = _scale;
            }
        }
    }
}
