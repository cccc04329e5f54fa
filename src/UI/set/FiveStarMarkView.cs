/*
 * Rating prompt with five star buttons. BeforeData shows the diamond reward only when ScoreDiamond
 * is non-zero. Any star click marks stars up to the one chosen and closes the view. Only five
 * stars also sends GetScoreAward, and on success it opens LocalCache.Inst.ApkUrl when that is set.
 */
using config;
using data;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.set
{
    /// 五星评价
    public class FiveStarMarkView : BaseView<UIFiveStarMark>
    {
        public FiveStarMarkView()
        {
        }
        protected override UIFiveStarMark InitUI()
        {
            return UIFiveStarMark.CreateInstance();
        }

        protected override void SetData()
        {
        }

        protected override void BeforeData()
        {
            if (Config.Inst.Constants.ScoreDiamond == 0)
            {
                UI.giveReward.SetSelectedPage("false");
            }
            else
            {
                UI.giveReward.SetSelectedPage("true");
                UI.rewardCount.text = Config.Inst.Constants.ScoreDiamond.ToString();
            }
        }

        private void _clickStar(int star)
        {
            // Clears all five stars before marking the first star ones; e.g. star 3 leaves star1
            // to star3 selected and star4 and star5 cleared.
            for (int index = 1; index <= 5; ++index)
            {
                UI.GetChild("star" + index).asButton.selected = false;
            }

            for (int index = 1; index <= star; ++index)
            {
                UI.GetChild("star" + index).asButton.selected = true;
            }
            // Closes right after marking, so the selection is not shown for long.
            UIManager.CloseCurrent();
        }

        protected override void Handle()
        {
            UI.star1.onClick.Set(() =>
            {
                _clickStar(1);
            });
            UI.star2.onClick.Set(() =>
            {
                _clickStar(2);
            });
            UI.star3.onClick.Set(() =>
            {
                _clickStar(3);
            });
            UI.star4.onClick.Set(() =>
            {
                _clickStar(4);
            });
            UI.star5.onClick.Set(() =>
            {
                _clickStar(5);
                var getRewardReq = new GetScoreAwardReq();
                HandleProcess((short)MsgId.ID_GET_SCORE_AWARD, getRewardReq.ToArray(), (bytes) =>
                {
                    var resp = bytes.ParseFrom<CommonResp>();
                    if ((int)resp.code == 0)
                    {
                        // The store page opens only after the server accepts the request and a URL
                        // is known.
                        if (!string.IsNullOrEmpty(LocalCache.Inst.ApkUrl))
                        {
                            Application.OpenURL(LocalCache.Inst.ApkUrl);
                        }
                    }
                });
            });
        }
    }

}
