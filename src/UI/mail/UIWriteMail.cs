/*
 * A compose-mail window with recipient, title and body inputs, send and close buttons, a title
 * label and a centre group, all bound to public fields. The class attaches no handlers itself;
 * other code must wire the buttons and read the inputs.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UI.role;
using UI.union;
using manager;

namespace UI.mail
{
    public class UIWriteMail : GComponent
    {
        public GLabel uiTitle;
        public GTextInput toTxt;
        public GTextInput titleTxt;
        public GButton sendButton;
        public GTextInput contentTxt;
        public GButton closeButton;
        public GGroup center;
        public const string URL = "ui://8r791umbc4lpl";

        public UIWriteMail()
        {
        }

        public static UIWriteMail CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIWriteMail).Namespace);
            return (UIWriteMail)UIPackage.CreateObject("mail", "WriteMail");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 to 2, 4, 5 and 9 are left unbound.
            this.uiTitle = (GLabel)this.GetChildAt(3);
            this.toTxt = (GTextInput)this.GetChildAt(6);
            this.titleTxt = (GTextInput)this.GetChildAt(7);
            this.sendButton = (GButton)this.GetChildAt(8);
            this.contentTxt = (GTextInput)this.GetChildAt(10);
            this.closeButton = (GButton)this.GetChildAt(11);
            this.center = (GGroup)this.GetChildAt(12);
        }
    }
}
