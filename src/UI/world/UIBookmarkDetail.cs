/*
 * Binds the bookmark list window: a tab controller, an isEmpty controller, a close button and the
 * bookmark list, fetched by controller and child position at construction.
 */
namespace UI.world
{
    using FairyGUI;

    public class UIBookmarkDetail : GComponent
    {
        public Controller tabControl;
        public Controller isEmpty;
        public GButton closeButton;
        public GList bookmarkList;
        public const string URL = "ui://i60idwkia8927";

        public static UIBookmarkDetail CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIBookmarkDetail).Namespace);
            return (UIBookmarkDetail) UIPackage.CreateObject("world", "BookmarkDetail");
        }

        /// <summary>
        /// Controllers and children are indexed separately, so controller 0 and child 0 are
        /// different objects.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.tabControl = base.GetControllerAt(0);
            this.isEmpty = base.GetControllerAt(1);
            this.closeButton = (GButton) base.GetChildAt(5);
            this.bookmarkList = (GList) base.GetChildAt(6);
        }
    }
}
