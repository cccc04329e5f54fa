/*
 * Abstract base that places a 3D soldier prefab inside a UI component through a GoWrapper.
 * ConstructFromXML caches the model and click holders, so it must run before InitWithSid, which
 * loads and replaces the model; subclasses then set position, scale and rotation on soldierModel.
 * GrayScale and PlayModelAnimation act on whatever model is loaded and do nothing before one
 * exists.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using System;

namespace UI
{
    public abstract class UISoldierModel : GComponent
    {
        GGraph modelHolder;
        GGraph eventHolder;
        protected GameObject soldierModel;
        protected GoWrapper wrapper;
        Animator animator;
        protected string sid;

        protected UISoldierModel() { }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            modelHolder = this.GetChild("modelHolder").asGraph;
            eventHolder = this.GetChild("eventHolder").asGraph;
        }

        public virtual void InitWithSid(string sid)
        {
            // Destroys the previous instance so repeated calls keep only one model.
            if (soldierModel != null)
            {
                UnityEngine.Object.DestroyImmediate(soldierModel);
            }
            this.sid = sid;
            string defaultUrl = "Swordman";
            string url = config.PrefabConf.Inst[sid];
            // The prefab name is used for both folder and file: name N loads
            // Prefabs/Soldiers/Soldiers_H/N/N_H.
            GameObject goModel = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Soldiers/Soldiers_H/{0}/{1}_H", url, url));
            if (goModel == null)
            {
                // A missing prefab falls back to the Swordman model.
                goModel = Resources.Load<GameObject>(GameUtils.FormatStr("Prefabs/Soldiers/Soldiers_H/{0}/{1}_H", defaultUrl, defaultUrl));
            }
            soldierModel = UnityEngine.Object.Instantiate(goModel);
            GameUtils.ChangeShader(soldierModel, true);
            ModelShow ms = soldierModel.AddComponent<ModelShow>();

            // Set replaces any earlier handler, so a click always targets the latest model.
            eventHolder.onClick.Set(() =>
            {
                ms.Show();
            });

            animator = soldierModel.GetComponent<Animator>();
            // Turned 180 degrees around Y; subclass rotations are applied on top of this.
            soldierModel.transform.localEulerAngles = new Vector3(0, 180, 0);
            wrapper = new GoWrapper(soldierModel);
            modelHolder.SetNativeObject(wrapper);
        }

        public void GrayScale(bool isGray)
        {
            if (soldierModel != null)
            {
                Renderer[] renderers = soldierModel.GetComponentsInChildren<Renderer>();
                foreach (Renderer render in renderers)
                {
                    // Passing false restores a white tint.
                    render.material.color = isGray ? Color.gray : Color.white;
                }
            }
        }

        public void PlayModelAnimation(bool isPlay)
        {
            // Calls are ignored when the model has no Animator or it is inactive.
            if (animator != null && animator.isActiveAndEnabled)
            {
                animator.SetBool("isPlay", isPlay);
            }
        }
    }
}
