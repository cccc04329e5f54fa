/*
 * Shows one player's troop losses in a battle report with no actual fight: name, army and power
 * lost, survivors, wounded, dead and optionally troops sent back. Child fields are bound by layout
 * index in ConstructFromXML, and InitData then fills them from a soldier summary.
 */
using FairyGUI;
using manager;
using nornera.proto;

namespace UI.mail
{
    public class UINoBattleReportItem : GComponent
    {
        public GTextField powerLoseValue;
        public GTextField surviveValue;
        public GTextField woundValue;
        public GTextField deadValue;
        public GTextField nameTxt;
        public GTextField armyLost;
        public GTextField backNum;
        public GGroup backGp;
        public const string URL = "ui://8r791umbd4o93o";

        public UINoBattleReportItem()
        {
        }

        public static UINoBattleReportItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UINoBattleReportItem).Namespace);
            return (UINoBattleReportItem)UIPackage.CreateObject("mail", "NoBattleReportItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Indexes skip decorative children; they must follow the package layout order.
            powerLoseValue = (GTextField)GetChildAt(5);
            surviveValue = (GTextField)GetChildAt(11);
            woundValue = (GTextField)GetChildAt(12);
            deadValue = (GTextField)GetChildAt(13);
            nameTxt = (GTextField)GetChildAt(15);
            armyLost = (GTextField)GetChildAt(19);
            backNum = (GTextField)GetChildAt(21);
            backGp = (GGroup)GetChildAt(22);
        }

        /// <summary>
        /// All counts are formatted with thousand separators; the "back" group is shown only when
        /// soldierBack is true, though its number is always written.
        /// </summary>
        public void InitData(SoldierSummary summary, BPlayer p, bool soldierBack = false)
        {
            UIUitls.Set(nameTxt, p.name);
            UIUitls.Set(armyLost, GameUtils.FormatThousandNumber(summary.armyLose));
            UIUitls.Set(powerLoseValue, GameUtils.FormatThousandNumber(summary.powerLose));
            UIUitls.Set(surviveValue, GameUtils.FormatThousandNumber(summary.survive));
            UIUitls.Set(woundValue, GameUtils.FormatThousandNumber(summary.wounded));
            // Dead are derived rather than sent: original 500, wounded 120, survive 300 gives 80.
            UIUitls.Set(deadValue, GameUtils.FormatThousandNumber(summary.original - summary.wounded - summary.survive));
            backGp.visible = soldierBack;
            UIUitls.Set(backNum, GameUtils.FormatThousandNumber(summary.backNum));
        }
    }
}
