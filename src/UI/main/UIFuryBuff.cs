/*
 * Binds the FuryBuff component from the main package to typed fields, so other code can set its
 * texts, its three buff labels and its time list. CreateInstance adds the package and creates the
 * object. While it is being created, FairyGUI calls ConstructFromXML, which fills the fields by
 * controller and child index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIFuryBuff : GComponent
    {
        public Controller active;
        public GLabel titleText;
        public GButton closeButton;
        public GTextField stateTxt;
        public GTextField lastTimeLabel;
        public GTextField descTxt;
        public GGraph buffHeightArea;
        public GTextField firstBuffLabel;
        public GTextField secondBuffLabel;
        public GTextField thirdBuffLabel;
        public GList lastTimeList;
        public const string URL = "ui://cw6b9otjq2l823";

        public static UIFuryBuff CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIFuryBuff).Namespace);
            return (UIFuryBuff)UIPackage.CreateObject("main", "FuryBuff");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            active = this.GetControllerAt(0);
            titleText = (GLabel)this.GetChildAt(1);
            closeButton = (GButton)this.GetChildAt(2);
            // Children 0, 3, 6, 8 and 13 to 15 get no field. Each index must match the child order
            // in the package layout, or the cast throws InvalidCastException or the field ends up
            // pointing at the wrong child.
            stateTxt = (GTextField)this.GetChildAt(4);
            lastTimeLabel = (GTextField)this.GetChildAt(5);
            descTxt = (GTextField)this.GetChildAt(7);
            buffHeightArea = (GGraph)this.GetChildAt(9);
            firstBuffLabel = (GTextField)this.GetChildAt(10);
            secondBuffLabel = (GTextField)this.GetChildAt(11);
            thirdBuffLabel = (GTextField)this.GetChildAt(12);
            lastTimeList = (GList)this.GetChildAt(16);
        }
    }
}
