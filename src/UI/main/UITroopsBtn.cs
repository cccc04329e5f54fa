/**This is an automatically generated class by FairyGUI. Please do not modify it.**/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    /// <summary>
    /// Button whose tip field is the label at child position 1, bound by ConstructFromXML after the
    /// base class builds the children.
    /// </summary>
    public class UITroopsBtn : GButton
    {
        public GLabel tip;
        public const string URL = "ui://cw6b9otjn3t34w";

        public UITroopsBtn()
        {
        }

        /// <summary>
        /// Adds the package before creating item TroopsBtn from package main.
        /// </summary>
        public static UITroopsBtn CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITroopsBtn).Namespace);
            return (UITroopsBtn)UIPackage.CreateObject("main", "TroopsBtn");
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            tip = (GLabel)this.GetChildAt(1);
        }
    }
}
