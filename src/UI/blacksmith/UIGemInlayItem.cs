/*
 * Represents one gem slot on an armor and sets its controller page from the slot content. The page
 * is "gem" when a gem id is given; otherwise it is "nogem" or "lock", depending on whether the
 * slot index is below the armor config's GemPosition. Filled slots get a demolish button that
 * sends a gem extraction command for this armor and slot.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using manager;
using data;
using config;
using UI.components;

namespace UI.blacksmith
{
    public class UIGemInlayItem : GButton
    {
        public string gid;
        public int armorId;
        public int gemPositionIdx;

        public Controller stateShow;
        public GLabel gemIcon;
        public GButton demolishButton;
		public GImage border;

        public const string URL = "ui://tvbo9qu4zb2s2j";

        /// <summary>
        /// Current controller page, which InlayGemView reads to choose the click action.
        /// </summary>
        public string statePage
        {
            get
            {
                return stateShow.selectedPage;
            }
        }

        public void InitWithGem(string gid, int armorId, int gemPositionIdx)
        {
            this.gid = gid;
            this.armorId = armorId;
            this.gemPositionIdx = gemPositionIdx;

            // The string "0" marks an empty slot; any other value is a gem config id.
            if (!gid.Equals("0"))
            {
                stateShow.selectedPage = "gem";
                (gemIcon as UIGemIcon).InitWithGid(gid);
                demolishButton.onClick.Set(delegate (EventContext context)
                {
                    // Stops the click from bubbling, so pressing demolish does not also count as a
                    // click on the slot.
                    context.StopPropagation();
                    ControllerManager ctrler = GameSystem.Inst.GetManager<ControllerManager>();
                    Params parms = new Params();
                    parms["armorId"] = armorId;
                    parms["gemPosition"] = gemPositionIdx;
                    ctrler.SendCommand(CommandType.EXTRACT_GEM, parms);
                });
            }
            else
            {
                nornera.proto.Armor dataArmor =global::data.Data.Inst.ArmorById(armorId);
                string aid = dataArmor.aid;

                global::config.Armor stArmor = global::config.Config.Inst.ArmorHash[aid];

                // Slots below GemPosition are open: with GemPosition 2, slots 0 and 1 are empty
                // and slot 2 and above are locked.
                int openPositionNum = stArmor.GemPosition;
                if(gemPositionIdx < openPositionNum)
                {
                    stateShow.selectedPage = "nogem";
                }
                else
                {
                    stateShow.selectedPage = "lock";
                }
            }
        }

        public static UIGemInlayItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIGemInlayItem).Namespace);
            return (UIGemInlayItem)UIPackage.CreateObject("blacksmith", "GemInlayItem");
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
			
            // Children are taken by index, so the package layout must keep the controller first
            // and these children at 3, 4 and 5.
            stateShow = GetControllerAt(0);
            gemIcon = (GLabel)GetChildAt(3);
            demolishButton = (GButton)GetChildAt(4);
			border = (GImage)GetChildAt(5);
		}
    }
}
