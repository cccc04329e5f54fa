/*
 * A FairyGUI component for the vortex battle-report page that holds references to its hero,
 * progress, capture, reward, soldier and dragon widgets. UIBattleReportContent fills these fields
 * in its vortex path.
 */
using UnityEngine;
using FairyGUI;

using nornera.proto;

namespace UI.mail
{
    public class UIBattleReportVortex : FairyGUI.GComponent
    {
        public FairyGUI.Controller heroState;
        public FairyGUI.GTextField progressTxt;
        public GGroup captureGp;
        public FairyGUI.GTextField rewardText;
        public FairyGUI.GList rewardList;
        public GGroup rewardGp;
        public FairyGUI.GList soldierList;
        public UIHeroItem hero;
        public FairyGUI.GLabel dragonIcon;
        public FairyGUI.GTextField dragonLevel;
        public GGroup dragonGp;
        public FairyGUI.GLoader leaderFlag;
        public FairyGUI.GTextField deadSoldierTip;
        public GGroup contentGp;

        public const string URL = "ui://8r791umbippwv3x";
        public UIBattleReportVortex()
        {
        }

        public static UIBattleReportVortex CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleReportVortex).Namespace);
            return (UIBattleReportVortex)UIPackage.CreateObject("mail", "BattleReportVortex");
        }

        /// <summary>
        /// Widgets are bound by child and controller index, so the indices must match the package
        /// layout. InitRewardList instead finds the reward group and list by the names "rewardGp"
        /// and "rewardList".
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            heroState = GetControllerAt(0);
            progressTxt = (FairyGUI.GTextField)GetChildAt(1);
            captureGp = (GGroup)GetChildAt(2);
            rewardText = (FairyGUI.GTextField)GetChildAt(4);
            rewardList = (FairyGUI.GList)GetChildAt(5);
            rewardGp = (GGroup)GetChildAt(6);
            soldierList = (FairyGUI.GList)GetChildAt(11);
            hero = (UIHeroItem)GetChildAt(12);
            dragonIcon = (FairyGUI.GLabel)GetChildAt(16);
            dragonLevel = (FairyGUI.GTextField)GetChildAt(17);
            dragonGp = (GGroup)GetChildAt(18);
            leaderFlag = (FairyGUI.GLoader)GetChildAt(22);
            deadSoldierTip = (FairyGUI.GTextField)GetChildAt(23);
            contentGp = (GGroup)GetChildAt(25);
        }
    }
}
