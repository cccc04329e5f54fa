/*
 * Binds the star upgrade panel, each part fetched by editor index in ConstructFromXML. It holds a
 * state controller, the hero icon, one icon with count and add-on labels for each of four
 * attributes, a skill icon and two GGraph holders.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIUpgradeStar : GComponent
    {
        public FairyGUI.Controller stateShow;
        public FairyGUI.GLabel heroIcon;
        /// <summary>
        /// Each attribute uses three fields in a fixed icon, count, add-on order; the develop,
        /// assist, military and lead triples all follow it.
        /// </summary>
        public FairyGUI.GComponent developIcon;
        public FairyGUI.GTextField developCountLabel;
        public FairyGUI.GTextField developAddonLabel;
        public FairyGUI.GComponent assistIcon;
        public FairyGUI.GTextField assistCountLabel;
        public FairyGUI.GTextField assistAddonLabel;
        public FairyGUI.GComponent militaryIcon;
        public FairyGUI.GTextField militaryCountLabel;
        public FairyGUI.GTextField militaryAddonLabel;
        public FairyGUI.GComponent leadIcon;
        public FairyGUI.GTextField leadCountLabel;
        public FairyGUI.GTextField leadAddonLabel;
        public FairyGUI.GLabel skillIcon;
        public FairyGUI.GGraph skillHolder;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GGraph effectHolder;
        public FairyGUI.GGroup center;
        public const string URL = "ui://dko6z4f2mrqr2f";

        public static UIUpgradeStar CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUpgradeStar).Namespace);
            return (UIUpgradeStar)UIPackage.CreateObject("hero", "UpgradeStar");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
            heroIcon = (FairyGUI.GLabel)GetChildAt(2);
            // Each triple sits at three consecutive indices with one unbound child between groups:
            // 3-5, 7-9, 11-13 and 15-17. Adding a child in the editor inside that range shifts
            // every later index.
            developIcon = (FairyGUI.GComponent)GetChildAt(3);
            developCountLabel = (FairyGUI.GTextField)GetChildAt(4);
            developAddonLabel = (FairyGUI.GTextField)GetChildAt(5);
            assistIcon = (FairyGUI.GComponent)GetChildAt(7);
            assistCountLabel = (FairyGUI.GTextField)GetChildAt(8);
            assistAddonLabel = (FairyGUI.GTextField)GetChildAt(9);
            militaryIcon = (FairyGUI.GComponent)GetChildAt(11);
            militaryCountLabel = (FairyGUI.GTextField)GetChildAt(12);
            militaryAddonLabel = (FairyGUI.GTextField)GetChildAt(13);
            leadIcon = (FairyGUI.GComponent)GetChildAt(15);
            leadCountLabel = (FairyGUI.GTextField)GetChildAt(16);
            leadAddonLabel = (FairyGUI.GTextField)GetChildAt(17);
            // Indices 18 to 20 and 23 have no field; the last bound child is the group at 26.
            skillIcon = (FairyGUI.GLabel)GetChildAt(21);
            skillHolder = (FairyGUI.GGraph)GetChildAt(22);
            closeButton = (FairyGUI.GButton)GetChildAt(24);
            effectHolder = (FairyGUI.GGraph)GetChildAt(25);
            center = (FairyGUI.GGroup)GetChildAt(26);
        }
    }
}
