/*
 * Shows one saved bookmark. InitWithData sets the type page, title and kingdom location, then
 * wires three buttons. Edit opens the edit window, delete sends a delete command, and goto closes
 * all windows and moves the world camera to the bookmark. Each handler captures the bookmark
 * passed in.
 */
namespace UI.world
{
    using FairyGUI;
    using manager;
    using nornera.proto;

    public class UIBookmarkItem : GComponent
    {
        public Controller markTypeControl;
        public GTextField titleLabel;
        public GTextField locationLabel;
        public GButton gotoButton;
        public GButton editButton;
        public GButton deleteButton;
        public const string URL = "ui://i60idwkia8928";
        /// <summary>
        /// Fetched in InitWithData and used by the edit and goto handlers, so those work only after
        /// InitWithData has run.
        /// </summary>
        private UIManager uimanager;

        public static UIBookmarkItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UIBookmarkItem).Namespace);
            return (UIBookmarkItem) UIPackage.CreateObject("world", "BookmarkItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.markTypeControl = base.GetControllerAt(0);
            this.titleLabel = (GTextField) base.GetChildAt(3);
            this.locationLabel = (GTextField) base.GetChildAt(4);
            this.gotoButton = (GButton) base.GetChildAt(5);
            this.editButton = (GButton) base.GetChildAt(6);
            this.deleteButton = (GButton) base.GetChildAt(7);
        }

        public void InitWithData(Bookmark dataBookmark)
        {
            this.uimanager = GameSystem.Inst.GetManager<UIManager>();
            // The bookmark type's numeric value becomes the controller index, so the enum order
            // must match the page order.
            this.markTypeControl.selectedIndex = (int) dataBookmark.type;
            UIUitls.Set(this.titleLabel, dataBookmark.title);
            UIUitls.Set(this.locationLabel, GameUtils.xy2StringKingdom(dataBookmark.kingdom, dataBookmark.xy));
            // Set replaces the previous handler, so calling InitWithData again on a reused item
            // rebinds the button to the new bookmark.
            this.editButton.onClick.Set(delegate {
                Params param2 = new Params();
                param2.Add("type", "edit");
                param2.Add("bookmarkId", dataBookmark.id);
                Params param = param2;
                this.uimanager.OpenWindow<BookmarkView>(param);
            });
            // Only sends the command with the bookmark id; the row itself is not removed here.
            this.deleteButton.onClick.Set(delegate {
                Params param2 = new Params();
                param2.Add("bookmarkId", dataBookmark.id);
                Params param3 = param2;
                manager.ControllerManager cm = GameSystem.Inst.GetManager<manager.ControllerManager>();
                cm.SendCommand(CommandType.DELETE_BOOKMARK, param3);
            });
            this.gotoButton.onClick.Set(delegate {
                // Windows are closed before the camera moves to the bookmark's xy.
                this.uimanager.CloseAll();
                ObjectUtils.WorldSceneLogic().CameraPosition(dataBookmark.xy, true);
            });
        }
    }
}
