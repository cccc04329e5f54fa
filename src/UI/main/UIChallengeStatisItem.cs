/*
 * One statistics row for a soldier type. The highlight alternates by row, and each side's labels
 * show total and losses or are cleared when that side has no entry. The icon shows the soldier
 * type.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.main
{
    public class UIChallengeStatisItem : GComponent
    {
        public Controller highlight;
        public GLabel soldierIcon;
        public GTextField atkTotalLabel;
        public GTextField atkDieLabel;
        public GTextField defTotalLabel;
        public GTextField defDieLabel;

        public const string URL = "ui://cw6b9otjs2302c";

        public UIChallengeStatisItem() : base()
        {}

        public static UIChallengeStatisItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeStatisItem).Namespace);
            return (UIChallengeStatisItem)UIPackage.CreateObject("main", "ChallengeStatisItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            highlight = GetControllerAt(0);
            soldierIcon = (GLabel)GetChildAt(1);
            atkTotalLabel = (GTextField)GetChildAt(3);
            atkDieLabel = (GTextField)GetChildAt(4);
            defTotalLabel = (GTextField)GetChildAt(6);
            defDieLabel = (GTextField)GetChildAt(7);
        }

        public void SetSoldierData(int index, BattleSoldier atkSoldiers, BattleSoldier defSoldiers)
        {
            // Odd indexes select the "true" page, so rows 1, 3 and 5 are highlighted and even rows
            // are not.
            this.highlight.selectedPage = (index % 2 == 1).ToString().ToLower();
            // The icon's id comes from the defence entry when one is present, and otherwise from
            // the attack entry.
            var curSid = string.Empty;
            if (atkSoldiers != null)
            {
                curSid = atkSoldiers.configId;
                UIUitls.Set(this.atkTotalLabel, atkSoldiers.original);
                // Losses are original minus survive: 100 sent and 60 surviving shows 100 and 40.
                UIUitls.Set(this.atkDieLabel, atkSoldiers.original - atkSoldiers.survive);
            }
            else
            {
                // The labels are cleared explicitly because GList reuses row objects, so numbers
                // from a previous row would otherwise stay.
                this.atkTotalLabel.text = string.Empty;
                this.atkDieLabel.text = string.Empty;
            }
            if (defSoldiers != null)
            {
                curSid = defSoldiers.configId;
                UIUitls.Set(this.defTotalLabel, defSoldiers.original);
                UIUitls.Set(this.defDieLabel, defSoldiers.original - defSoldiers.survive);
            }
            else
            {
                this.defTotalLabel.text = string.Empty;
                this.defDieLabel.text = string.Empty;
            }
            (soldierIcon as UISoldierIcon).InitWithSid(curSid);
        }
    }
}
