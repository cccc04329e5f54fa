/*
 * Binds the bookmark edit dialog: a type controller, a title, close and confirm buttons, a
 * location text, a title input, three check buttons for mark, friend and enemy, and a centring
 * group. Everything is looked up by position once FairyGUI has built the children; no behaviour is
 * attached here.
 */
namespace UI.world
{
    using FairyGUI;

    public class UIBookmark : GComponent
    {
        public Controller typeControl;
        public GLabel dialogTitleLabel;
        public GButton closeButton;
        public GTextField locationLabel;
        public GButton confirmButton;
        public GTextInput titleInput;
        public GButton markCheck;
        public GButton friendCheck;
        public GButton enemyCheck;
        public GGroup center;
        public const string URL = "ui://i60idwkia8926";

        public static UIBookmark CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIBookmark).Namespace);
            return (UIBookmark) UIPackage.CreateObject("world", "Bookmark");
        }

        /// <summary>
        /// base.ConstructFromXML must run first because it creates the children and controllers
        /// read below; 0x10 to 0x13 are indices 16 to 19.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.typeControl = base.GetControllerAt(0);
            this.dialogTitleLabel = (GLabel) base.GetChildAt(1);
            this.closeButton = (GButton) base.GetChildAt(2);
            this.locationLabel = (GTextField) base.GetChildAt(3);
            this.confirmButton = (GButton) base.GetChildAt(6);
            this.titleInput = (GTextInput) base.GetChildAt(9);
            this.markCheck = (GButton) base.GetChildAt(0x10);
            this.friendCheck = (GButton) base.GetChildAt(0x11);
            this.enemyCheck = (GButton) base.GetChildAt(0x12);
            this.center = (GGroup) base.GetChildAt(0x13);
        }
    }
}
