/*
 * Binds the kingdom list window: tab, isEmpty and notch controllers, a background loader, the
 * kingdom list and a close button, all taken by position at construction.
 */
namespace UI.world
{
    using FairyGUI;

    public class UIKingdomInfo : GComponent
    {
        public Controller tabControl;
        public Controller isEmpty;
        public Controller notch;
        public GLoader back;
        public GList kingdomList;
        public GButton closeButton;
        public const string URL = "ui://i60idwkibr98pw2c";

        public static UIKingdomInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIKingdomInfo).Namespace);
            return (UIKingdomInfo) UIPackage.CreateObject("world", "KingdomInfo");
        }

        /// <summary>
        /// Child indices 0 and 3 to 5 have no fields; the package order must match these indices.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.tabControl = base.GetControllerAt(0);
            this.isEmpty = base.GetControllerAt(1);
            this.notch = base.GetControllerAt(2);
            this.back = (GLoader) base.GetChildAt(1);
            this.kingdomList = (GList) base.GetChildAt(2);
            this.closeButton = (GButton) base.GetChildAt(6);
        }
    }
}
