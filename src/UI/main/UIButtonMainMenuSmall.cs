/*
 * Smaller main menu button with a tip controller and a number tip label, bound from the main
 * package after FairyGUI builds it.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIButtonMainMenuSmall : GButton
    {
        public Controller tipControl;
        public GLabel numberTip;

        public const string URL = "ui://cw6b9otjzc9h4k";

        public UIButtonMainMenuSmall() : base()
        {}

        public static UIButtonMainMenuSmall CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIButtonMainMenuSmall).Namespace);
            return (UIButtonMainMenuSmall)UIPackage.CreateObject("main", "ButtonMainMenuSmall");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tipControl = GetControllerAt(0);
            // Here the number tip is child 3, so index changes in this layout do not carry over to
            // UIButtonMainMenu.
            numberTip = (GLabel)GetChildAt(3);
        }
    }
}
