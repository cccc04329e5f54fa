/*
 * A mail tab button that adds a red-dot label, and a controller for its red state, to the standard
 * button.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UITabTitle_mail : GButton
    {
        public Controller redState;
        public GLabel redDot;
        public const string URL = "ui://8r791umbs7lp4";

        public UITabTitle_mail()
        {
        }

        public static UITabTitle_mail CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITabTitle_mail).Namespace);
            return (UITabTitle_mail) UIPackage.CreateObject("mail", "TabTitle_mail");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The red state is the controller at index 1, not 0; the dot is child 3.
            this.redState = this.GetControllerAt(1);
            this.redDot = (GLabel) this.GetChildAt(3);
        }
    }
}
