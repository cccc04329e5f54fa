/*
 * Binds the MarchQueueLack component by index after base construction: a way-state controller, a
 * close button, nobility texts, a goto button and a queue count text.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIMarchQueueLack : GComponent
    {
        public Controller wayState;
        public GButton closeButton;
        public GTextField nobilityWayTxt;
        public GButton nobilityGotoBtn;
        public GTextField queueCountTxt;
        public GTextField currentNobility;
        public const string URL = "ui://cw6b9otjg40094";

        public static UIMarchQueueLack CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMarchQueueLack).Namespace);
            return (UIMarchQueueLack)UIPackage.CreateObject("main", "MarchQueueLack");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            wayState = this.GetControllerAt(0);
            // Children 0, 1, 3, 4, 7 to 9, 11 and 12 get no field. The indices must follow the
            // layout's child order, or the casts fail.
            closeButton = (GButton)this.GetChildAt(2);
            nobilityWayTxt = (GTextField)this.GetChildAt(5);
            nobilityGotoBtn = (GButton)this.GetChildAt(6);
            queueCountTxt = (GTextField)this.GetChildAt(10);
            currentNobility = (GTextField)this.GetChildAt(13);
        }
    }
}
