/*
 * Binds the mass screen's tab and state controllers, its two tab buttons, its two lists and its
 * other named children to fields when FairyGUI builds the component. It has no behaviour beyond
 * that.
 */
using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.mass
{
    public class UIMass : GComponent
    {
        public Controller tabControl;
        public Controller stateShow;
        public GButton closeButton;
        public GLabel backRallyImg;
        public GLabel backAssistImg;
        public GButton attackTab;
        public GButton beAttackedTab;
        public GList taskList;
        public GTextField armyLimit;
        public GList allyBattleList;
        public GGraph vsHolder;
        public GGroup center;
        public const string URL = "ui://acuy146acsay0";

        /// <summary>
        /// Adds the package keyed by this class's namespace before creating the Mass item.
        /// </summary>
        public static UIMass CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMass).Namespace);
            return (UIMass)UIPackage.CreateObject("mass", "Mass");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are taken by position in the package layout, so these casts depend on its
            // order. Unlisted indices are not kept.
            tabControl = GetControllerAt(0);
            stateShow = GetControllerAt(1);
            closeButton = (GButton)GetChildAt(1);
            backRallyImg = (GLabel)GetChildAt(2);
            backAssistImg = (GLabel)GetChildAt(3);
            attackTab = (GButton)GetChildAt(4);
            beAttackedTab = (GButton)GetChildAt(5);
            taskList = (GList)GetChildAt(15);
            armyLimit = (GTextField)GetChildAt(17);
            allyBattleList = (GList)GetChildAt(28);
            vsHolder = (GGraph)GetChildAt(32);
            center = (GGroup)GetChildAt(33);
        }
    }
}
