/*
 * Represents one technology category button. InitWithData stores the type id and hands it to the
 * icon child; SetTechTypeLock passes the academy level to that icon, and Lock reads the icon's
 * lock back. SetTechTypeState switches the researching page. SetSpine creates the looping effect
 * on first use and afterwards only shows or hides it.
 */
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;
using UnityEngine;

namespace UI.technology
{
    public class UITechnologyType : GButton
    {
        public Controller messageShow;
        public Controller stateControl;
        public GGraph spineHolder;
        public GImage messageFlag;
        public const string URL = "ui://v1cs421mrqpph";

        public string technologyTypeId;

        GoWrapper progressWrapper = null;

        public static UITechnologyType CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITechnologyType).Namespace);
            return (UITechnologyType)UIPackage.CreateObject("technology", "TechnologyType");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            messageShow = GetControllerAt(0);
            stateControl = GetControllerAt(1);
            spineHolder = (GGraph)GetChildAt(0);
            messageFlag = (GImage)GetChildAt(2);
        }

        public bool Lock
        {
            // The child named "icon" must be a UITechnologyTypeIcon, because the lock state is
            // read from it.
            get { return ((UITechnologyTypeIcon)GetChild("icon")).Lock; }
        }

        public void InitWithData(string typeId)
        {
            technologyTypeId = typeId;
            ((UITechnologyTypeIcon)GetChild("icon")).InitWithTypeId(typeId);
        }

        public void SetTechTypeLock(int academyLevel)
        {
            ((UITechnologyTypeIcon)GetChild("icon")).CheckLock(academyLevel);
        }

        public void SetTechTypeState(bool researching)
        {
            // Any value other than true selects "none".
            stateControl.selectedPage = researching ? "researching" : "none";
        }

        void SetSpine(bool researching)
        {
            if (researching)
            {
                if (progressWrapper == null)
                {
                    // Created once, with a scale and offset sized for this larger button; later
                    // calls reuse it.
                    progressWrapper = SpineManager.Inst.AddSpine2UI(spineHolder, "Spines/LevelUpgrade/Talent",
                        new Vector3(164, 160, 164),
                        new Vector3(96, -92, 1000));
                }

                if (progressWrapper != null)
                {
                    Spine.AnimationState state = progressWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                    state.ClearTracks();
                    state.SetAnimation(0, "tishi_play", true);

                    progressWrapper.wrapTarget.SetActive(true);
                }
            }
            else
            {
                // There is nothing to hide if the effect was never created.
                if (progressWrapper != null)
                {
                    progressWrapper.wrapTarget.SetActive(false);
                }
            }
        }
    }
}
