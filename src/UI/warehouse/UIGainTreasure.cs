/*
 * Builds the treasure gain view from the warehouse package and caches its state controller,
 * buttons, icon, labels and countdown bar as public fields. Children are fetched by position after
 * base construction, so indexes 0, 1 and 3 have no field, and each cast assumes the package keeps
 * its current order.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.warehouse
{
    public class UIGainTreasure : GComponent
    {
        public Controller stateShow;
        public GButton closeButton;
        public GButton goButton;
        public GLabel treasureIcon;
        public GTextField nameLabel;
        public GTextField locationLabel;
        public GProgressBar countdownPb;
        public GTextField stateLabel;
        public const string URL = "ui://byuhdeubiiyzf";

        public static UIGainTreasure CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIGainTreasure).Namespace);
            return (UIGainTreasure)UIPackage.CreateObject("warehouse", "GainTreasure");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            stateShow = GetControllerAt(0);
            closeButton = (GButton)GetChildAt(2);
            goButton = (GButton)GetChildAt(4);
            treasureIcon = (GLabel)GetChildAt(5);
            nameLabel = (GTextField)GetChildAt(6);
            locationLabel = (GTextField)GetChildAt(7);
            countdownPb = (GProgressBar)GetChildAt(8);
            stateLabel = (GTextField)GetChildAt(9);
        }
    }
}
