/*
 * Binds the main screen's bottom menu: five UIButtonMainMenu buttons and the group that holds
 * them, taken in child order from the main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIBottomMenu : GComponent
    {
        public UIButtonMainMenu unionBtn;
        public UIButtonMainMenu questButton;
        public UIButtonMainMenu bagBtn;
        public UIButtonMainMenu mailBtn;
        public UIButtonMainMenu heroBtn;
        public GGroup menuGp;

        public const string URL = "ui://cw6b9otjn3t34x";

        public UIBottomMenu() : base()
        {}

        public static UIBottomMenu CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIBottomMenu).Namespace);
            return (UIBottomMenu)UIPackage.CreateObject("main", "BottomMenu");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // These are direct casts, so they throw InvalidCastException if the child at an index
            // is not a UIButtonMainMenu; children 0 to 4 must stay those buttons in the layout.
            unionBtn = (UIButtonMainMenu)GetChildAt(0);
            questButton = (UIButtonMainMenu)GetChildAt(1);
            bagBtn = (UIButtonMainMenu)GetChildAt(2);
            mailBtn = (UIButtonMainMenu)GetChildAt(3);
            heroBtn = (UIButtonMainMenu)GetChildAt(4);
            menuGp = (GGroup)GetChildAt(5);
        }
    }
}
