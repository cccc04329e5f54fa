/*
 * Binds the controls of the technology donate dialog: two controllers, the technology's name,
 * description and current and next level values, progress and queue bars, and the donate,
 * recommend, cancel and research buttons. It also binds the donate cooldown, the reward and limit
 * labels, and the icon. It holds no logic; the code that opens the view drives these fields.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionDonate : FairyGUI.GComponent
    {
        public FairyGUI.Controller stateControl;
        public FairyGUI.Controller colorState;
        public FairyGUI.GLabel titleLabel;
        public FairyGUI.GTextField stateTxt;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GTextField techName;
        public FairyGUI.GTextField techDesc;
        public FairyGUI.GTextField curLvValue;
        public FairyGUI.GProgressBar pointProgress;
        public FairyGUI.GLabel techIcon;
        public FairyGUI.GGroup recommendIcon;
        public FairyGUI.GTextField techLevel;
        public FairyGUI.GButton cancelButton;
        public FairyGUI.GButton recommendButton;
        public FairyGUI.GButton diamondDonateButton;
        public FairyGUI.GButton resDonateButton;
        public FairyGUI.GTextField donateCdLabel;
        public FairyGUI.GLabel rewardIcon;
        public FairyGUI.GTextField rewardCoinLabel;
        public FairyGUI.GTextField donateLimitLabel;
        public FairyGUI.GTextField nextLvValue;
        public FairyGUI.GGroup nextLvGp;
        public FairyGUI.GButton researchButton;
        public FairyGUI.GTextField nextLevelLabel;
        public FairyGUI.GTextField levelLabel;
        public FairyGUI.GProgressBar queueProgress;

        /// <summary>
        /// Resource address of this component in the union package.
        /// </summary>
        public const string URL = "ui://ndxf9vu1pdwzt";

        public static UIUnionDonate CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionDonate).Namespace);
            return (UIUnionDonate)FairyGUI.UIPackage.CreateObject("union", "UnionDonate");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are bound by position; page names used on them must exist in the editor.
            stateControl = GetControllerAt(0);
            colorState = GetControllerAt(1);
            // Child positions follow the editor order; many indices are skipped because those
            // children have no field here.
            titleLabel = (FairyGUI.GLabel)GetChildAt(1);
            stateTxt = (FairyGUI.GTextField)GetChildAt(2);
            closeButton = (FairyGUI.GButton)GetChildAt(3);
            techName = (FairyGUI.GTextField)GetChildAt(4);
            techDesc = (FairyGUI.GTextField)GetChildAt(5);
            curLvValue = (FairyGUI.GTextField)GetChildAt(8);
            // The progress bars are driven by callers; this class only exposes them.
            pointProgress = (FairyGUI.GProgressBar)GetChildAt(10);
            techIcon = (FairyGUI.GLabel)GetChildAt(11);
            recommendIcon = (FairyGUI.GGroup)GetChildAt(14);
            techLevel = (FairyGUI.GTextField)GetChildAt(15);
            cancelButton = (FairyGUI.GButton)GetChildAt(16);
            recommendButton = (FairyGUI.GButton)GetChildAt(17);
            diamondDonateButton = (FairyGUI.GButton)GetChildAt(18);
            resDonateButton = (FairyGUI.GButton)GetChildAt(19);
            donateCdLabel = (FairyGUI.GTextField)GetChildAt(20);
            rewardIcon = (FairyGUI.GLabel)GetChildAt(25);
            rewardCoinLabel = (FairyGUI.GTextField)GetChildAt(26);
            donateLimitLabel = (FairyGUI.GTextField)GetChildAt(28);
            nextLvValue = (FairyGUI.GTextField)GetChildAt(32);
            nextLvGp = (FairyGUI.GGroup)GetChildAt(33);
            // The research button is bound separately from the donate buttons so that callers can
            // show or hide each on its own.
            researchButton = (FairyGUI.GButton)GetChildAt(34);
            nextLevelLabel = (FairyGUI.GTextField)GetChildAt(36);
            levelLabel = (FairyGUI.GTextField)GetChildAt(37);
            queueProgress = (FairyGUI.GProgressBar)GetChildAt(40);
        }
    }
}
