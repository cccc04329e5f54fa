/*
 * Button that shows an activity or purchase-group icon, either as a static image or as an animated
 * spine, plus an optional countdown. The Init methods look the id up in config; an empty Icon
 * field selects the static image in the icon loader, while a non-empty one is treated as a spine
 * name and passed to _initWithSpine with a size and an offset. The spine wrapper is kept in a
 * field so that a later switch to a static image can dispose it. The timer text and state are
 * driven separately by HideTimeGroup, SetLeftTime and SetTimeState.
 */
using UnityEngine;
using FairyGUI;
using config;
using System.Collections.Generic;

namespace UI
{
    public class UIActivityIcon : GButton
    {
        /// <summary>
        /// Spine attached to the holder graph; null while a static icon is shown.
        /// </summary>
        GoWrapper wrapper;
        /// <summary>
        /// Uniform spine scale keyed by spine name; names not listed use 42.
        /// </summary>
        Dictionary<string, float> scaleDict = new Dictionary<string, float>()
        {
            {"Construction", 48},
            {"GatherInMap", 46},
            {"MonsterKill", 52},
        };

        /// <summary>
        /// Spine offset inside the holder, keyed by spine name; names not listed use (38, -38, 0).
        /// </summary>
        Dictionary<string, Vector3> posDict = new Dictionary<string, Vector3>()
        {
            {"default", new Vector3(35, -38, 0)},
            {"Newbie", new Vector3(35, -38, 0)},
            {"UniversalDiscount", new Vector3(35, -38, 0)},
            {"MonthCard", new Vector3(38, -40, 0)},
            {"CastleFund", new Vector3(38, -40, 0)},
            {"Construction", new Vector3(35, -38, 0)},
        };

        public UIActivityIcon() { }

        public void HideTimeGroup()
        {
            this.GetChild("title").visible = false;
            this.GetChild("titleBg").visible = false;
        }

        public void SetLeftTime(string timeLeft)
        {
            // Only the title is made visible again; titleBg keeps whatever visibility
            // HideTimeGroup gave it.
            this.GetChild("title").visible = true;
            this.title = timeLeft;
        }

        public void SetTimeState(string state)
        {
            this.GetController("state").selectedPage = state;
        }
            
        public void InitWithActivityId(string aid)
        {
            // Unknown ids leave the button as it was.
            if (!Config.Inst.EventHash.Contains(aid))
            {
                return;
            }
            string spineUrl = Config.Inst.EventHash[aid].Icon;
            if (string.IsNullOrEmpty(spineUrl))
            {
                // Dropping the spine before showing the loader keeps only one of the two visible.
                if (wrapper != null)
                {
                    wrapper.Dispose();
                    wrapper = null;
                }
                this.GetChild("icon").visible = true;
                this.icon = UIUitls.IconPath("ActivityIcons", aid);
            }
            else
            {
                // Example: spine "Construction" gets scale 48 and offset (35, -38, 0); "MonthCard"
                // has no scale entry, so it gets 42 with offset (38, -40, 0).
                float scaleValue;
                if (!scaleDict.TryGetValue(spineUrl, out scaleValue))
                {
                    scaleValue = 42f;
                }
                Vector3 pos;
                if (!posDict.TryGetValue(spineUrl, out pos))
                {
                    pos = new Vector3(38, -38, 0);
                }
                _initWithSpine("Spines/Activity/" + spineUrl, pos, scaleValue);
            }
        }

        void _initWithSpine(string spineUrl, Vector3 pos, float scaleValue = 42f)
        {
            this.GetChild("icon").visible = false;
            GGraph iconHolder = this.GetChild("holder").asGraph;
            // The scale is applied equally on all three axes, and the returned wrapper is kept so
            // a later static icon can dispose it.
            wrapper = SpineManager.Inst.AddSpine2UI(iconHolder, spineUrl, Vector3.one * scaleValue, pos);
        }

        public void InitWithPurchaseGroupId(string groupId)
        {
            if (!Config.Inst.PurchaseGroupHash.Contains(groupId))
            {
                return;
            }
            string spineUrl = Config.Inst.PurchaseGroupHash[groupId].Icon;
            if (string.IsNullOrEmpty(spineUrl))
            {
                if (wrapper != null)
                {
                    wrapper.Dispose();
                    wrapper = null;
                }
                this.GetChild("icon").visible = true;
                this.icon = UIUitls.IconPath("Shops", groupId);
            }
            else
            {
                // There is no scale lookup here, so shop spines always use the default 42 of
                // _initWithSpine.
                Vector3 pos;
                if (!posDict.TryGetValue(spineUrl, out pos))
                {
                    pos = new Vector3(38, -38, 0);
                }
                _initWithSpine("Spines/Shop/" + spineUrl, pos);
            }
        }
    }
}
