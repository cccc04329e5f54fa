/*
 * Binds the LocationDistance component, including a nested UIDistanceArrow, by child index after
 * base construction.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UILocationDistance : GComponent
    {
        public GButton distanceXy;
        public GButton favouriteMark;
        public UIDistanceArrow distanceArrow;
        public GTextField kingdomLabel;
        public GGroup kingdomGroup;
        public const string URL = "ui://cw6b9otjgg7wubd";

        public static UILocationDistance CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UILocationDistance).Namespace);
            return (UILocationDistance)UIPackage.CreateObject("main", "LocationDistance");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            distanceXy = (GButton)this.GetChildAt(0);
            favouriteMark = (GButton)this.GetChildAt(1);
            // This cast succeeds only if the child was created as a UIDistanceArrow. Otherwise it
            // throws. Children 2, 4 and 5 get no field.
            distanceArrow = (UIDistanceArrow)this.GetChildAt(3);
            kingdomLabel = (GTextField)this.GetChildAt(6);
            kingdomGroup = (GGroup)this.GetChildAt(7);
        }
    }
}
