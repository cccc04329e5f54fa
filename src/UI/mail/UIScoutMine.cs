/*
 * Binds the children and controllers of the mail package's ScoutMine component to typed fields: a
 * soldier list and a dragon item, each with a tip text and a group. CreateInstance builds it
 * through the package, and FairyGUI then runs ConstructFromXML to fill the fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIScoutMine : GComponent
    {
        public Controller soldierState;
        public Controller dragonState;
        public GList soldierList;
        public GTextField soldierTip;
        public GGroup soldierGp;
        public UIDragonItem dragonItem;
        public GTextField dragonTip;
        public GGroup dragonGp;
        public const string URL = "ui://8r791umboq8z1v";

        public UIScoutMine()
        {
        }

        public static UIScoutMine CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIScoutMine).Namespace);
            return (UIScoutMine) UIPackage.CreateObject("mail", "ScoutMine");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.soldierState = this.GetControllerAt(0);
            this.dragonState = this.GetControllerAt(1);
            // Controllers and children have separate index lists. Child indexes 0, 1, 5 and 6 are
            // skipped and stay unbound, and a cast throws if the layout puts another type at a
            // used index.
            this.soldierList = (GList) this.GetChildAt(2);
            this.soldierTip = (GTextField) this.GetChildAt(3);
            this.soldierGp = (GGroup) this.GetChildAt(4);
            this.dragonItem = (UIDragonItem) this.GetChildAt(7);
            this.dragonTip = (GTextField) this.GetChildAt(8);
            this.dragonGp = (GGroup) this.GetChildAt(9);
        }
    }
}
