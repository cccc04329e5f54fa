/*
 * Wraps the ShareReport component, which holds a battle report content and a scout content, plus a
 * close button and a centre group. It exposes the type controller for calling code to set.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIShareReport : GComponent
    {
        public Controller type;
        public GButton closeButton;
        public UIBattleReportContent battleContent;
        public UIScoutContent scoutContent;
        public GGroup center;
        public const string URL = "ui://8r791umb10oev3u";

        public UIShareReport()
        {
        }

        public static UIShareReport CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIShareReport).Namespace);
            return (UIShareReport) UIPackage.CreateObject("mail", "ShareReport");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.type = this.GetControllerAt(0);
            this.closeButton = (GButton) this.GetChildAt(1);
            // Both content children are cast to extension classes, so mailBinder.BindAll must have
            // registered those types before this component is created.
            this.battleContent = (UIBattleReportContent) this.GetChildAt(2);
            this.scoutContent = (UIScoutContent) this.GetChildAt(3);
            this.center = (GGroup) this.GetChildAt(5);
        }
    }
}
