/*
 * A list row showing one soldier type's icon, name and a given count.
 */
using UI.components;

namespace UI.components
{
    public class UITroopsSoldierItem : FairyGUI.GComponent
    {
        public FairyGUI.GLabel soldierIcon;
        public FairyGUI.GTextField soldierName;
        public FairyGUI.GTextField soldierCount;

        public const string URL = "ui://p6z618ofgg3c2z";

        public UITroopsSoldierItem()
        {
        }

        /// <summary>
        /// sid must be a key in SoldierHash, because the indexer is used without a Contains check.
        /// Child 1 must be built as a UISoldierIcon for the cast to succeed.
        /// </summary>
        public void InitWithSoldier(string sid, int number)
        {
            global::config.Soldier soldier = global::config.Config.Inst.SoldierHash[sid];
            ((UISoldierIcon)soldierIcon).InitWithSid(sid);
            UIUitls.Set(soldierName, soldier.Name);
            UIUitls.Set(soldierCount, number);
        }

        public static UITroopsSoldierItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITroopsSoldierItem).Namespace);
            return (UITroopsSoldierItem)FairyGUI.UIPackage.CreateObject("components", "TroopsSoldierItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            soldierIcon = (FairyGUI.GLabel)this.GetChildAt(1);
            soldierName = (FairyGUI.GTextField)this.GetChildAt(2);
            soldierCount = (FairyGUI.GTextField)this.GetChildAt(3);
        }
    }
}
