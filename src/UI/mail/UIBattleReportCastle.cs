/*
 * Binds the controls of the mail package's BattleReportCastle component. These are three
 * controllers and the capture, resource and reward sections, each with its own group, plus a side
 * item, an empty-report item and a size group. Filling and page selection happen outside this
 * class.
 */
namespace UI.mail
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBattleReportCastle : GComponent
    {
        public Controller captureState;
        public Controller infoState;
        public Controller resState;
        public UIBattleSideItem sideItem;
        public GTextField captureTipTxt;
        public GGroup captureGp;
        public GList resList;
        public GTextField resTip;
        public GGroup resGp;
        public GTextField rewardText;
        public GList rewardList;
        public GGroup rewardGp;
        public UINoBattleReportItem noReportItem;
        public GGroup sizeGp;
        public const string URL = "ui://8r791umbippwv40";

        public static UIBattleReportCastle CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleReportCastle).Namespace);
            return (UIBattleReportCastle) UIPackage.CreateObject("mail", "BattleReportCastle");
        }

        /// <summary>
        /// Binding depends on the exact child order, and the indices skip non-bound children such
        /// as 1, 4 to 5, 9 and 13. An explicit cast throws if the layout puts a different kind of
        /// object at an index.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The controllers are taken in order as the capture state, the info state and the
            // resource state.
            this.captureState = base.GetControllerAt(0);
            this.infoState = base.GetControllerAt(1);
            this.resState = base.GetControllerAt(2);
            this.sideItem = (UIBattleSideItem) base.GetChildAt(0);
            this.captureTipTxt = (GTextField) base.GetChildAt(2);
            this.captureGp = (GGroup) base.GetChildAt(3);
            // The resource section is a list, a tip text and the group that contains them.
            this.resList = (GList) base.GetChildAt(6);
            this.resTip = (GTextField) base.GetChildAt(7);
            this.resGp = (GGroup) base.GetChildAt(8);
            // The reward section mirrors the resource section, with a text, a list and a group.
            this.rewardText = (GTextField) base.GetChildAt(10);
            this.rewardList = (GList) base.GetChildAt(11);
            this.rewardGp = (GGroup) base.GetChildAt(12);
            this.noReportItem = (UINoBattleReportItem) base.GetChildAt(14);
            this.sizeGp = (GGroup) base.GetChildAt(15);
        }
    }
}
