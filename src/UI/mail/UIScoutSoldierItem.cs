/*
 * Wraps the ScoutSoldierItem component: a show-state controller, a soldier icon label and a value
 * text.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIScoutSoldierItem : GComponent
    {
        public Controller showState;
        public GLabel soldierIcon;
        public GTextField value;
        public const string URL = "ui://8r791umbtus33c";

        public UIScoutSoldierItem()
        {
        }

        public static UIScoutSoldierItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIScoutSoldierItem).Namespace);
            return (UIScoutSoldierItem) UIPackage.CreateObject("mail", "ScoutSoldierItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.showState = this.GetControllerAt(0);
            // Child 0 and controller 0 don't clash, because FairyGUI keeps controllers and
            // children in separate index lists.
            this.soldierIcon = (GLabel) this.GetChildAt(0);
            this.value = (GTextField) this.GetChildAt(1);
        }
    }
}
