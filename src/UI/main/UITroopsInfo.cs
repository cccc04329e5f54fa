/**This is an automatically generated class by FairyGUI. Please do not modify it.**/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    /// <summary>
    /// Panel with a close button, queue count text, queue icon loader, troop list and a group, each
    /// bound by display-list position once ConstructFromXML has run.
    /// </summary>
    public class UITroopsInfo : GComponent
    {
        public GButton closeButton;
        public GTextField queueCountLabel;
        public GLoader queueIcon;
        public GList troopsList;
        public GGroup center;
        public const string URL = "ui://cw6b9otjhyqe1v";

        public UITroopsInfo()
        {
        }

        public static UITroopsInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITroopsInfo).Namespace);
            return (UITroopsInfo)UIPackage.CreateObject("main", "TroopsInfo");
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Position 1 is read first and positions 0, 2 and 3 stay unbound; the numbers must
            // follow the layout order or the casts fail.
            closeButton = (GButton)this.GetChildAt(1);
            queueCountLabel = (GTextField)this.GetChildAt(4);
            queueIcon = (GLoader)this.GetChildAt(5);
            troopsList = (GList)this.GetChildAt(6);
            center = (GGroup)this.GetChildAt(7);
        }
    }
}
