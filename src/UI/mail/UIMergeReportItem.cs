/*
 * Shows one report inside a merged mail: the type string selects the controller page and picks
 * which child item receives the report. The accepted strings are "gather", "transport" and
 * "beScout", matching what the merged-content list passes; another string only changes the page.
 */
using UnityEngine;
using FairyGUI;
using config;
using FairyGUI.Utils;
using manager;
using DG.Tweening;
using nornera.proto;

namespace UI.mail
{
    public class UIMergeReportItem : FairyGUI.GComponent
    {
        public Controller typeControl;
        public UIGatherItem gatherItem;
        public UIBeScoutedItem beScoutItem;
        public UITransportItem transportItem;
        public const string URL = "ui://8r791umbu3eh1x";

        public static UIMergeReportItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMergeReportItem).Namespace);
            return (UIMergeReportItem)FairyGUI.UIPackage.CreateObject("mail", "MergeReportItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller and the three child items are bound by position in the layout.
            typeControl = this.GetControllerAt(0);
            gatherItem = (UIGatherItem)this.GetChildAt(0);
            beScoutItem = (UIBeScoutedItem)this.GetChildAt(1);
            transportItem = (UITransportItem)this.GetChildAt(2);
        }

        /// <summary>
        /// The report arrives untyped as object, and the chosen child item interprets it.
        /// </summary>
        public void InitData(string type, object rep)
        {
            typeControl.SetSelectedPage(type);

            if (type.Equals("gather"))
            {
                gatherItem.InitData(rep);
            }
            else if (type.Equals("transport"))
            {
                transportItem.InitData(rep);
            }
            else if (type.Equals("beScout"))
            {
                beScoutItem.InitData(rep);
            }
        }
    }
}
