/*
 * Renders one battle round: an optional round title, the attack and defence side summaries, and a
 * soldier statistics list with one row per soldier type found on either side. InitData rebuilds
 * three dictionaries from the round data and sorts the merged soldier ids. It then feeds rows to
 * UIChallengeStatisItem through the list callback and sizes the list and the item to fit.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using System.Linq;
using nornera.proto;

namespace UI.main
{
    public class UIChallengeRoundItem : GComponent
    {
        public Controller singleRound;
        public GTextField roundLabel;
        public UIBattleResultSide atkSide;
        public UIBattleResultSide defSide;
        public GList soldierList;

        public const string URL = "ui://cw6b9otjwfbu5j";

        /// <summary>
        /// Per-side lookups from a soldier configId to that side's soldier entry; both are rebuilt
        /// on every InitData call.
        /// </summary>
        private Dictionary<string, BattleSoldier> _myStatisticsDict;
        private Dictionary<string, BattleSoldier> _otherStatisticsDict;
        /// <summary>
        /// Used as a set: its keys are the union of configIds from both sides, and every value is
        /// true.
        /// </summary>
        private Dictionary<string, bool> _sidDict;

        public UIChallengeRoundItem() : base()
        {}

        public static UIChallengeRoundItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeRoundItem).Namespace);
            return (UIChallengeRoundItem)UIPackage.CreateObject("main", "ChallengeRoundItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            singleRound = GetControllerAt(0);
            roundLabel = (GTextField)GetChildAt(2);
            atkSide = (UIBattleResultSide)GetChildAt(9);
            defSide = (UIBattleResultSide)GetChildAt(10);
            soldierList = (GList)GetChildAt(12);
        }

        public void InitData(int roundCount, int round, RoundBattleResultData roundResultData)
        {
            // Creating new dictionaries on each call keeps entries from a previously shown round
            // out of this one.
            _myStatisticsDict = new Dictionary<string, BattleSoldier>();
            _otherStatisticsDict = new Dictionary<string, BattleSoldier>();
            _sidDict = new Dictionary<string, bool>();
            if(roundResultData.attackSide != null)
            {
                foreach(var soldiers in roundResultData.attackSide.soldiers)
                {
                    // Add throws ArgumentException if the same configId appears twice in the
                    // attack side, so ids must be unique within a side.
                    _myStatisticsDict.Add(soldiers.configId, soldiers);
                    _sidDict.Add(soldiers.configId, true);
                }
            }
            if(roundResultData.defenceSide != null)
            {
                foreach(var soldiers in roundResultData.defenceSide.soldiers)
                {
                    _otherStatisticsDict.Add(soldiers.configId, soldiers);
                    // For attack ids {a, b} and defence ids {b, c}, the set ends as {a, b, c},
                    // giving three rows.
                    if(!_sidDict.ContainsKey(soldiers.configId))
                    {
                        _sidDict.Add(soldiers.configId, true);
                    }
                }
            }
            //排序
            var _sidList = _sidDict.Keys.ToList();
            _sidList.Sort(new CustomSidCompare());
            UIUitls.SetList(this.soldierList, (int index, GObject item) => {
                var soldierStatisItem = item as UIChallengeStatisItem;
                var sid = _sidList[index];
                var atkSoldiers = new BattleSoldier();
                // TryGetValue overwrites the new object with null when the side lacks that type,
                // and the statistics item then clears that side's labels.
                this._myStatisticsDict.TryGetValue(sid, out atkSoldiers);
                var defSoldiers = new BattleSoldier();
                this._otherStatisticsDict.TryGetValue(sid, out defSoldiers);
                soldierStatisItem.SetSoldierData(index, atkSoldiers, defSoldiers);
            });
            // A roundCount of 1 selects the "true" page and leaves roundLabel unset; 2 or more
            // selects "false" and writes the localized round number.
            this.singleRound.selectedPage = (roundCount < 2).ToString().ToLower();
            if (roundCount >= 2)
            {
                UIUitls.Set(this.roundLabel, Locale.Text(LocaleKey.Common_round, round));
            }
            atkSide.InitSideData(roundResultData.attackSide, true);
            defSide.InitSideData(roundResultData.defenceSide, false);
            // The SetList callback reads _sidList by index, so numItems is set to _sidList.Count
            // to keep every index in range.
            this.soldierList.numItems = _sidList.Count;
            // Rows are 42 units tall, so five soldier types make the list 210 high.
            // EnsureBoundsCorrect then recomputes this item's bounds so its size reflects the
            // taller list right away.
            this.soldierList.SetSize(this.soldierList.width, _sidList.Count * 42);
            this.EnsureBoundsCorrect();
        }
    }
}
