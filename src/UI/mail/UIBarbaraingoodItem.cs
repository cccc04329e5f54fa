/*
 * Binds one entry of the "mail" package, an icon label and a name text fetched by editor index in
 * ConstructFromXML; callers set their content.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.mail
{
    // Constructed by FairyGUI Editor.
    public class UIBarbaraingoodItem : GComponent
    {
        public FairyGUI.GLabel goodIcon;
        public FairyGUI.GTextField nameTxt;
        public const string URL = "ui://8r791umboymy3q";

        public static UIBarbaraingoodItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBarbaraingoodItem).Namespace);
            return (UIBarbaraingoodItem)UIPackage.CreateObject("mail", "BarbaraingoodItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 1 in editor order; the item has no other bound children.
            goodIcon = (FairyGUI.GLabel)GetChildAt(0);
            nameTxt = (FairyGUI.GTextField)GetChildAt(1);
        }
    }
}
