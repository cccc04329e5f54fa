/*
 * Binds the barbarian info dialog: title, close button, map icon, power, remaining-time and
 * location texts, and a centring group. Fields are filled by child position in ConstructFromXML
 * after the base class has built the children. CreateInstance loads the world package and creates
 * the BarbarianInfo item.
 */
namespace UI.world
{
    using FairyGUI;

    public class UIBarbarianInfo : GComponent
    {
        public GLabel dialogTitleLabel;
        public GButton closeButton;
        public GLabel mapIcon;
        public GTextField powerLabel;
        public GTextField leftTimeLabel;
        public GTextField locationLabel;
        public GGroup center;
        public const string URL = "ui://i60idwkia8925";

        public static UIBarbarianInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIBarbarianInfo).Namespace);
            return (UIBarbarianInfo) UIPackage.CreateObject("world", "BarbarianInfo");
        }

        /// <summary>
        /// The gaps at indices 6 to 8 and 10 are children without fields.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.dialogTitleLabel = (GLabel) base.GetChildAt(1);
            this.closeButton = (GButton) base.GetChildAt(2);
            this.mapIcon = (GLabel) base.GetChildAt(3);
            this.powerLabel = (GTextField) base.GetChildAt(4);
            this.leftTimeLabel = (GTextField) base.GetChildAt(5);
            this.locationLabel = (GTextField) base.GetChildAt(9);
            this.center = (GGroup) base.GetChildAt(11);
        }
    }
}
