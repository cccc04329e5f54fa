/*
 * Lists per-round battle results from the "resultDatas" view parameter. Each item receives the
 * total round count, its one-based round number and that round's result, and nothing is filled in
 * when the parameter is absent.
 */
using FairyGUI;
using System.Collections.Generic;
using config;

namespace UI.main{
	public class ChallengeStatisticsView : BaseView<UIChallengeStatistics>{


		public ChallengeStatisticsView() : base(){
		}

		protected override UIChallengeStatistics InitUI(){
			return UIChallengeStatistics.CreateInstance ();
		}

		protected override void SetData(){
            List<nornera.proto.RoundBattleResultData> _challengeResults = 
                (List<nornera.proto.RoundBattleResultData>)ViewParam.GetObject("resultDatas");

            if (_challengeResults != null) {
                var roundCount = _challengeResults.Count;
                UIUitls.SetList(UI.roundList, delegate(int index, GObject item)
                {
                    UIChallengeRoundItem c = item as UIChallengeRoundItem;
                    nornera.proto.RoundBattleResultData data = _challengeResults[index];
                    c.InitData(roundCount, index + 1, data);
                });

                UI.roundList.scrollItemToViewOnClick = false;
                UI.roundList.numItems = roundCount;
            }
		}

	}
}
