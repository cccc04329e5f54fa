/*
 * Binds an alliance button's state controller and remaining-time text after FairyGUI builds it
 * from the main package; nothing here sets their values.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIAllianceBase : GButton
    {
        public Controller stateControl;
        public GTextField timeLeft;

        public const string URL = "ui://cw6b9otjn3t351";

        public UIAllianceBase() : base()
        {}

        public static UIAllianceBase CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIAllianceBase).Namespace);
            return (UIAllianceBase)UIPackage.CreateObject("main", "AllianceBase");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 and child 1 must match the package layout order, or these bindings
            // point at the wrong objects.
            stateControl = GetControllerAt(0);
            timeLeft = (GTextField)GetChildAt(1);
        }
    }
}
