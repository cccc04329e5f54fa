/*
 * Binds the assist detail panel's three controllers and its named children to typed fields when
 * FairyGUI builds it from the mass package. It holds no data or handlers; callers reach the
 * controls through the public fields.
 */
using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;
using UI.components;
using UnityEngine;

namespace UI.mass
{
    public class UIAssistDetail : GComponent
    {
        public Controller targetControl;
        public Controller armyControl;
        public Controller templeControl;
        public GButton closeButton;
        public GLabel backImg;
        public GLabel enemyIcon;
        public GTextField enemyNameLabel;
        public GLabel enemyLocaltionLabel;
        public GProgressBar rallyCountDownPb;
        public GTextField taskStateLabel;
        public GLabel allyUserIcon;
        public GTextField allyUserName;
        public GLabel allyLocaltionLabel;
        public GButton replaceTargetButton;
        public GButton helpButton;
        public GTextField armyLimit;
        public GButton soldierStatisticBtn;
        public GTextField playerLimit;
        public GGroup playerLimitGp;
        public GList troopList;
        public GButton dismissButton;
        public GButton reinforceButton;
        public GButton replaceButton;
        public GGroup center;
        public const string URL = "ui://acuy146acsay6";

        /// <summary>
        /// Adds the package keyed by this class's namespace, then creates AssistDetail from the
        /// mass package. The cast assumes that item is mapped to this class.
        /// </summary>
        public static UIAssistDetail CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAssistDetail).Namespace);
            return (UIAssistDetail)UIPackage.CreateObject("mass", "AssistDetail");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are taken by index and children by position in the package layout, so
            // reordering children there breaks these casts. Unlisted indices, such as 0, 1 and 4
            // to 8, are not kept.
            targetControl = GetControllerAt(0);
            armyControl = GetControllerAt(1);
            templeControl = GetControllerAt(2);
            closeButton = (GButton)GetChildAt(2);
            backImg = (GLabel)GetChildAt(3);
            enemyIcon = (GLabel)GetChildAt(9);
            enemyNameLabel = (GTextField)GetChildAt(10);
            enemyLocaltionLabel = (GLabel)GetChildAt(11);
            rallyCountDownPb = (GProgressBar)GetChildAt(12);
            taskStateLabel = (GTextField)GetChildAt(13);
            allyUserIcon = (GLabel)GetChildAt(19);
            allyUserName = (GTextField)GetChildAt(20);
            allyLocaltionLabel = (GLabel)GetChildAt(21);
            replaceTargetButton = (GButton)GetChildAt(22);
            helpButton = (GButton)GetChildAt(23);
            armyLimit = (GTextField)GetChildAt(26);
            soldierStatisticBtn = (GButton)GetChildAt(27);
            playerLimit = (GTextField)GetChildAt(31);
            playerLimitGp = (GGroup)GetChildAt(32);
            troopList = (GList)GetChildAt(33);
            dismissButton = (GButton)GetChildAt(35);
            reinforceButton = (GButton)GetChildAt(36);
            replaceButton = (GButton)GetChildAt(37);
            center = (GGroup)GetChildAt(38);
        }
    }
}
