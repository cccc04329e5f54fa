/*
 * Binds the controls of the mail package's BattleReportBarbarian component. These are two
 * controllers, a reward text, a goods item and a reward group, a side item, an empty-report item
 * and a size group. Nothing in this class fills them.
 */
namespace UI.mail
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBattleReportBarbarian : GComponent
    {
        public Controller rewardState;
        public Controller infoState;
        public GTextField rewardText;
        public UIBarbaraingoodItem barbarainGood;
        public GGroup rewardGp;
        public UIBattleSideItem sideItem;
        public UINoBattleReportItem noReportItem;
        public GGroup sizeGp;
        public const string URL = "ui://8r791umbippwv3y";

        public static UIBattleReportBarbarian CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleReportBarbarian).Namespace);
            return (UIBattleReportBarbarian) UIPackage.CreateObject("mail", "BattleReportBarbarian");
        }

        /// <summary>
        /// The fields are taken by child index, and some indices are skipped. Inserting or moving
        /// children in the component changes these positions and makes the casts fail.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The first controller is the reward state and the second the info state. Code outside
            // this class selects their pages.
            this.rewardState = base.GetControllerAt(0);
            this.infoState = base.GetControllerAt(1);
            this.rewardText = (GTextField) base.GetChildAt(1);
            this.barbarainGood = (UIBarbaraingoodItem) base.GetChildAt(3);
            this.rewardGp = (GGroup) base.GetChildAt(4);
            this.sideItem = (UIBattleSideItem) base.GetChildAt(5);
            this.noReportItem = (UINoBattleReportItem) base.GetChildAt(6);
            this.sizeGp = (GGroup) base.GetChildAt(7);
        }
    }
}
