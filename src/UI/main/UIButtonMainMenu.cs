/*
 * Main menu button with a tip controller, a tip-position controller and a number tip label, bound
 * from the main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIButtonMainMenu : GButton
    {
        public Controller tipControl;
        public Controller tipPosControl;
        public GLabel numberTip;

        public const string URL = "ui://cw6b9otjzc9h4i";

        public UIButtonMainMenu() : base()
        {}

        public static UIButtonMainMenu CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIButtonMainMenu).Namespace);
            return (UIButtonMainMenu)UIPackage.CreateObject("main", "ButtonMainMenu");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // This button reads two controllers, while UIButtonMainMenuSmall reads only one; here
            // the number tip sits at child 4.
            tipControl = GetControllerAt(0);
            tipPosControl = GetControllerAt(1);
            numberTip = (GLabel)GetChildAt(4);
        }
    }
}
