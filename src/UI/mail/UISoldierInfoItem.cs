/*
 * Binds one row of soldier info: an icon label, plus texts for total count, lost count and
 * survivors.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UISoldierInfoItem : GComponent
    {
        public GLabel soldierIcon;
        public GTextField totalCount;
        public GTextField loseCount;
        public GTextField battleSurvive;
        public const string URL = "ui://8r791umben5z16";

        public UISoldierInfoItem()
        {
        }

        public static UISoldierInfoItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UISoldierInfoItem).Namespace);
            return (UISoldierInfoItem) UIPackage.CreateObject("mail", "SoldierInfoItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The four children are read in order from index 0. A reordered layout would put a
            // text where the icon is expected, and the cast would throw.
            this.soldierIcon = (GLabel) GetChildAt(0);
            this.totalCount = (GTextField) GetChildAt(1);
            this.loseCount = (GTextField) GetChildAt(2);
            this.battleSurvive = (GTextField) GetChildAt(3);
        }
    }
}
