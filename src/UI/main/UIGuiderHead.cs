/*
 * Binds a GuiderHead button's tip controller and holder graph after FairyGUI builds it from the
 * main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIGuiderHead : GButton
    {
        public Controller tipControl;
        public GGraph holder;
        public const string URL = "ui://cw6b9otjegsw3y";

        public static UIGuiderHead CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIGuiderHead).Namespace);
            return (UIGuiderHead)UIPackage.CreateObject("main", "GuiderHead");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Because the class extends GButton, the base call also sets up the button behaviour
            // before the two fields are read by index.
            base.ConstructFromXML(xml);

            tipControl = this.GetControllerAt(0);
            holder = (GGraph)this.GetChildAt(1);
        }
    }
}
