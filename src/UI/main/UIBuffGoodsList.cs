/*
 * Binds a buff goods list panel: an empty-state controller, close button, buff description text
 * and goods list; filling them is left to callers.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIBuffGoodsList : GComponent
    {
        public Controller empty;
        public GButton closeButton;
        public GTextField buffDesc;
        public GList goodsList;

        public const string URL = "ui://cw6b9otjq2l822";

        public UIBuffGoodsList() : base()
        {}

        public static UIBuffGoodsList CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIBuffGoodsList).Namespace);
            return (UIBuffGoodsList)UIPackage.CreateObject("main", "BuffGoodsList");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indexes 0, 1 and 4 are not bound; the remaining indexes must follow the
            // package layout order.
            empty = GetControllerAt(0);
            closeButton = (GButton)GetChildAt(2);
            buffDesc = (GTextField)GetChildAt(3);
            goodsList = (GList)GetChildAt(5);
        }
    }
}
