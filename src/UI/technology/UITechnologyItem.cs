/*
 * Represents one technology node in the tree list. InitWithData fixes the technology id, type,
 * icon, name and maximum level and binds the click. InitUI then takes the current level, resets
 * the node and picks one display state: researching countdown, gray, max level, or a message
 * marker when an upgrade check fails. TimeProgress updates the countdown label and bar only while
 * the countdown page is shown, so InitUI must run before it and callers repeat it to refresh. The
 * looping spine effect is created the first time it is needed and is afterwards only shown or
 * hidden.
 */
using manager;
using config;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using UnityEngine;
using Spine.Unity;

namespace UI.technology
{
    public class UITechnologyItem : GButton
    {
        public Controller messageShow;
        public Controller stateShow;
        public GGraph spineHolder;
        public GTextField levelLabel;
        public GProgressBar reseachingPb;
        public GTextField leftTimeLabel;
        public const string URL = "ui://v1cs421mvl3zm";

        public string tId;
        /// <summary>
        /// Stays 0 until InitUI supplies the real level; the click handler uses it to choose
        /// between research and upgrade.
        /// </summary>
        public int curLv;
        int maxLv;
        string typeId;

        /// <summary>
        /// Created lazily by InitSpine and kept for the life of the node; it stays null if the
        /// spine could not be added.
        /// </summary>
        GoWrapper progressWrapper = null;

        public static UITechnologyItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UITechnologyItem).Namespace);
            return (UITechnologyItem)UIPackage.CreateObject("technology", "TechnologyItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            messageShow = GetControllerAt(0);
            stateShow = GetControllerAt(1);
            spineHolder = (GGraph)GetChildAt(1);
            levelLabel = (GTextField)GetChildAt(3);
            reseachingPb = (GProgressBar)GetChildAt(4);
            leftTimeLabel = (GTextField)GetChildAt(6);
        }

        public void InitWithData(string tId, string typeId)
        {
            this.tId = tId;
            this.typeId = typeId;

            ((UITechnologyIcon)GetChild("icon")).InitWithTid(tId);
            title = Config.Inst.TechnologyHash[tId].Name;
            // The maximum level is the number of upgrade entries configured for this technology;
            // 10 entries give a "x/10" label.
            maxLv = Config.Inst.TechnologyUpgradeHashList[tId].Array.Count;
            curLv = 0;

            ClickHandler();
        }

        public void InitUI(int currentLevel)
        {
            curLv = currentLevel;
            UIUitls.Set(levelLabel, curLv + "/" + maxLv);
            // Clears gray, both pages and the spine first, so a reused list item never keeps the
            // state of an earlier call.
            DefaultSetting();

            //研究中
            bool researching = AcademyCommon.Inst.IsResearching(tId);
            if (researching)
            {
                stateShow.selectedPage = "countdown";
                // InitSpine leaves the effect hidden, so the next line turns it on.
                if (progressWrapper == null) InitSpine();
                if (progressWrapper != null) progressWrapper.wrapTarget.SetActive(true);
                TimeProgress();
            }
            else if (curLv == 0)
            {
                // At level 0 the node is grayed when research is not possible. When research is
                // possible but the building check fails, the message marker is shown.
                bool isCanUpgrade = AcademyCommon.Inst.TechIsCanUpgrade(tId, 0);
                if (isCanUpgrade)
                {
                    bool bIsCanUpgrade = AcademyCommon.Inst.BuildingIsCanUpgrade(tId, 0);
                    if (!bIsCanUpgrade)
                    {
                        messageShow.selectedPage = "message";
                    }
                }
                else
                {
                    grayed = true;
                }
            }
            else if (IsUpgradeComplete())
            {
                // Checked after the researching case, so a node that is still counting down shows
                // its timer rather than max level.
                stateShow.selectedPage = "maxlevel";
            }
            else
            {
                bool isCanUpgrade = AcademyCommon.Inst.TechIsCanUpgrade(tId, curLv);
                bool bIsCanUpgrade = AcademyCommon.Inst.BuildingIsCanUpgrade(tId, curLv);
                // Either check failing shows the marker; both checks receive the current level.
                if (!isCanUpgrade || !bIsCanUpgrade)
                {
                    messageShow.selectedPage = "message";
                }
            }
        }

        public bool IsUpgradeComplete()
        {
            // True once the current level reaches the configured count, e.g. 10/10.
            return curLv >= maxLv;
        }

        void DefaultSetting()
        {
            grayed = false;
            messageShow.SetSelectedPage("none");
            stateShow.SetSelectedPage("none");
            if (progressWrapper != null)
            {
                progressWrapper.wrapTarget.SetActive(false);
            }
        }

        void InitSpine()
        {
            if (progressWrapper == null)
            {
                // Added only once per node; the scale and offset place the effect over the holder.
                progressWrapper = SpineManager.Inst.AddSpine2UI(spineHolder, "Spines/LevelUpgrade/Talent", 100 * Vector3.one,
                    new Vector3(53, -53, 1000));
            }

            if (progressWrapper != null)
            {
                Spine.AnimationState state = progressWrapper.wrapTarget.GetComponent<SkeletonAnimation>().AnimationState;
                state.ClearTracks();
                // Clears any earlier tracks and then loops the effect on track 0.
                state.SetAnimation(0, "tishi_play", true);
                progressWrapper.wrapTarget.SetActive(false);
            }
        }

        void ClickHandler()
        {
            onClick.Set(() =>
            {
                Params parems = new Params();
                parems["typeId"] = typeId;
                // curLv is read at click time, so the choice follows the last InitUI. Above 0 it
                // opens the upgrade view with the id from GetTechnologyId; otherwise it opens the
                // research view with the config id.
                if (curLv > 0)
                {
                    parems["technologyId"] = AcademyCommon.Inst.GetTechnologyId(tId);
                    parems["type"] = "upgrade";
                }
                else
                {
                    parems["tId"] = tId;
                    parems["type"] = "research";
                }

                UIManager.Inst.OpenFull<TechnologyResearchView>(parems);
            });
        }

        public void TimeProgress()
        {
            if (stateShow.selectedPage.Equals("countdown"))
            {
                nornera.proto.Technology technology = global::data.Data.Inst.TechnologyByTid(tId);
                // If the record is missing or its state is 0, the label and bar keep their
                // previous values.
                if (technology != null && technology.state != 0)
                {
                    int expend = technology.originalEndTime - technology.stateStartTime;
                    int left = technology.stateEndTime - GameUtils.NowUTC();
                    left = left < 0 ? 0 : left;
                    if (left > expend)
                    {
                        left = expend;
                    }
                    UIUitls.Set(leftTimeLabel, GameUtils.FormatLeftTime(left));
                    // The bar shows percent elapsed: expend 600 and left 150 give (600 - 150) *
                    // 100 / 600 = 75.
                    reseachingPb.value = (expend - left) * 100 / (float)expend;
                    ((GComponent)reseachingPb).GetChild("title").asTextField.text = string.Empty;
                }
            }
        }
    }
}
