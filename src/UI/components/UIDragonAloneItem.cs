/*
 * Shows one dragon slot as a button. It either displays a dragon's icon and configured name or
 * switches its type controller to an empty "none" page. Callers use InitWithId for a dragon found
 * in the player data, InitWithDragonInfo for a dragon described only by its config gid and level,
 * or InitEmpty. The child references used by all three are bound in ConstructFromXML.
 */
using FairyGUI;
using UnityEngine;
using config;
using data;

namespace UI.components
{
    public class UIDragonAloneItem : GButton
    {
        public const string URL = "ui://p6z618ofr01142";

        public int dragonId;
        public string gid;

        public Controller type;
        public GLabel dragonIcon;
        public GImage nameBack;
        public GTextField noDragonTxt;

        /// <summary>
        /// Any id of zero or below counts as no dragon. The stored id is then reset to 0, and the
        /// icon and title keep their last contents behind the "none" page. The name comes from the
        /// config entry keyed by the dragon's gid.
        /// </summary>
        public void InitWithId(int dragonId)
        {
            if (dragonId > 0)
            {
                type.SetSelectedPage("dragon");
                this.dragonId = dragonId;
                nornera.proto.Dragon dragon = global::data.Data.Inst.DragonById(dragonId);
                (dragonIcon as UIDragonIcon).InitWithDragon(dragon);
                title = Config.Inst.DragonHash[dragon.gid].Name;
            }
            else
            {
                this.dragonId = 0;
                type.SetSelectedPage("none");
            }
        }

        /// <summary>
        /// The gid is stored even when it is null or empty, so the field always holds the last
        /// value passed. An empty gid selects the "none" page and leaves the icon untouched.
        /// </summary>
        public void InitWithDragonInfo(string gid, int level)
        {
            this.gid = gid;
            if (!string.IsNullOrEmpty(gid))
            {
                type.SetSelectedPage("dragon");
                (dragonIcon as UIDragonIcon).InitWithDesignedDragon(gid, level);
                title = Config.Inst.DragonHash[gid].Name;
            }
            else
            {
                type.SetSelectedPage("none");
            }
        }

        public void InitEmpty()
        {
            type.SetSelectedPage("none");
        }

        /// <summary>
        /// With the name background shown, the title sits 3 units below the background's y; with it
        /// hidden, the title is aligned to it.
        /// </summary>
        public void SetTitleBgVisible(bool value)
        {
            nameBack.visible = value;
            if (value)
            {
                GetChild("title").y = nameBack.y + 3;
            }
            else
            {
                GetChild("title").y = nameBack.y;
            }
        }

        public void SetTitleColor(Color color)
        {
            titleColor = color;
        }

        public static UIDragonAloneItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIDragonAloneItem).Namespace);
            return (UIDragonAloneItem)UIPackage.CreateObject("components", "DragonAloneItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            type = GetControllerAt(0);
            // Children are bound by position, so these casts depend on the package keeping indices
            // 0, 2 and 4 for these elements.
            dragonIcon = (GLabel)GetChildAt(0);
            nameBack = (GImage)GetChildAt(2);
            noDragonTxt = (GTextField)GetChildAt(4);
        }
    }
}
