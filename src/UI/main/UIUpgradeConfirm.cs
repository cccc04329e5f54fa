/*
 * Confirmation panel from the main package. It binds its type controller, message, title and
 * yes/no buttons by child index and holds no behaviour of its own.
 */
using FairyGUI;
using nornera.proto;
using UnityEngine;

namespace UI.main {
    public class UIUpgradeConfirm : GComponent {
        public Controller typeControl;
        public GLabel message;
        public GLabel title;
        public GButton yesBtn;
        public GButton noBtn;
        public const string URL = "ui://cw6b9otjuladucr";

        public static UIUpgradeConfirm CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIUpgradeConfirm).Namespace);
            return (UIUpgradeConfirm)UIPackage.CreateObject("main", "UpgradeConfirm");
        }

        /// <summary>
        /// Child 0 is left unbound.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            typeControl = GetControllerAt(0);
            message = (GLabel)GetChildAt(1);
            title = (GLabel)GetChildAt(2);
            yesBtn = (GButton)GetChildAt(3);
            noBtn = (GButton)GetChildAt(4);
        }
    }
}
