/*
 * One row of the army popup: soldier icon, configured soldier name and a count. It is filled
 * either from a player soldier record or from a soldier id and number.
 */
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using UI;

namespace UI.castle
{
    public class UIArmyInfoItem : GLabel
    {
        public GTextField count;
        public const string URL = "ui://dgb1cygikgvj1n";

        public UIArmyInfoItem()
        {
        }

        public void InitWithId(int soldierId)
        {
            Soldier soldier = global::data.Data.Inst.SoldierById(soldierId);
            // Leaves the row untouched when the player has no soldier with that id.
            if (soldier != null) {
                var cfgSoldier = config.Config.Inst.SoldierHash[soldier.sid];
                (this.GetChild("icon") as UISoldierIcon).InitWithSid(soldier.sid);
                this.title = cfgSoldier.Name;
                UIUitls.Set(count, soldier.count);
            }
        }

        public void InitWithSid(string sid, int number)
        {
            var cfgSoldier = config.Config.Inst.SoldierHash[sid];
            (this.GetChild("icon") as UISoldierIcon).InitWithSid(sid);
            this.title = cfgSoldier.Name;
            UIUitls.Set(count, number);
        }

        public static UIArmyInfoItem CreateInstance()
        {
            // Loads the package named after this namespace before creating the component from it.
            manager.UIManager.Inst.AddPackage(typeof(UIArmyInfoItem).Namespace);
            return (UIArmyInfoItem)UIPackage.CreateObject("castle", "ArmyInfoItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // count is bound by its child position, 2, in the package layout.
            this.count = (GTextField)this.GetChildAt(2);
        }
    }
}
