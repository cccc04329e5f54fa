/*
 * Binds the FuryTimeItem component's two text fields, level and time, once FairyGUI has built it
 * from the main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIFuryTimeItem : GComponent
    {
        public GTextField levelTxt;
        public GTextField timeTxt;
        public const string URL = "ui://cw6b9otjq2l824";

        public static UIFuryTimeItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIFuryTimeItem).Namespace);
            return (UIFuryTimeItem)UIPackage.CreateObject("main", "FuryTimeItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must run first, because the children read below only exist after it
            // builds them.
            base.ConstructFromXML(xml);

            levelTxt = (GTextField)this.GetChildAt(0);
            timeTxt = (GTextField)this.GetChildAt(1);
        }
    }
}
