/*
 * Shows one treasure passed in as the "treasure" view parameter: its icon, name and location, plus
 * its digging status fetched from the server. SetData fills the static fields, then sends a detail
 * request for this treasure id and keeps the matching entry from the reply. SetTreasureDetail
 * picks a page from that entry and TreasureProgress, also run on every tick, fills the countdown
 * bar. The go button closes the window and jumps to the treasure on the map.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using config;
using manager;
using data;
using UI.components;

namespace UI.warehouse
{
    public class GainTreasureView : BaseView<UIGainTreasure>
    {
        private nornera.proto.Treasure _dataTreasure;
        private TreasureDetail _treasureDetail;

        public GainTreasureView()
        {

        }

        protected override UIGainTreasure InitUI()
        {
            return UIGainTreasure.CreateInstance();
        }

        protected override void Handle()
        {
            this.UI.goButton.onClick.Set(() =>
            {
                // Without a treasure the button does nothing and the window stays open.
                if(_dataTreasure != null)
                {
                    UIManager.CloseCurrent();
                    // Closing happens before the map jump.
                    UICommon.Inst.GotoMap(_dataTreasure.xy, _dataTreasure.kingdom, false, false);
                }
            });
        }

        protected override void BeforeData()
        {
            // May be null, in which case SetData shows nothing and no request is sent.
            _dataTreasure = (nornera.proto.Treasure)ViewParam.GetObject("treasure");
        }

        protected override void SetData()
        {
            if(_dataTreasure != null)
            {
                SetTreasure();

                // 获取宝藏挖掘情况
                GetTreasureDetailReq req = new GetTreasureDetailReq();
                // The request carries one id, and the reply is still searched for that id.
                req.treasureId.Add(_dataTreasure.id);
                HandleProcess(MsgId.ID_GET_TREASURE_DETAIL, ProtoUtils.ToArray(req), (pbByteArray) =>
                {
                    GetTreasureDetailResp resp = ProtoUtils.ParseFrom<GetTreasureDetailResp>(pbByteArray);

                    if (resp.code == RetCode.SUCCESS)
                    {
                        foreach (TreasureDetail treasureDetail in resp.treasureDetails)
                        {
                            // Only the entry for this treasure is kept; if none matches,
                            // _treasureDetail keeps its previous value.
                            if(treasureDetail.treasureId == _dataTreasure.id)
                            {
                                _treasureDetail = treasureDetail;
                                break;
                            }
                        }
                        // Runs on every successful reply, and returns at once while no detail has
                        // been stored.
                        SetTreasureDetail();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        private void SetTreasure()
        {
            string treasureId = _dataTreasure.tid;
            config.Treasure treasureConfig = Config.Inst.TreasureHash[treasureId];

            // 宝藏图标
            (this.UI.treasureIcon as UITreasureIcon).InitWithTid(treasureId);

            // 信息
            UIUitls.Set(this.UI.nameLabel, treasureConfig.Name);
            UIUitls.Set(this.UI.locationLabel, GameUtils.xy2StringKingdom(_dataTreasure.kingdom, _dataTreasure.xy));
        }

        public void SetTreasureDetail()
        {
            if (_treasureDetail == null) 
            {
                return;
            }

            if (_treasureDetail.digging) 
            {
                // A troop name or tag means someone named is digging, and the "otherDigging" page
                // shows who.
                if (!string.IsNullOrEmpty(_treasureDetail.troopsName)
                    || !string.IsNullOrEmpty(_treasureDetail.troopsTag)) 
                {
                    this.UI.stateShow.selectedPage = "otherDigging";
                    string tag = string.Empty;
                    if (!string.IsNullOrEmpty(_treasureDetail.troopsTag))
                    {
                        // The tag is wrapped in brackets before the name, e.g. tag ABC and name
                        // Lion give "[ABC]Lion"; with no tag only the name is shown.
                        tag = "[" + _treasureDetail.troopsTag + "]";
                    }
                    UIUitls.Set(this.UI.stateLabel, GameUtils.FormatStr("{0}{1}", tag, _treasureDetail.troopsName));
                }
                else
                {
                    // Digging with neither name nor tag uses the plain "digging" page.
                    this.UI.stateShow.selectedPage = "digging";
                }
            } 
            else 
            {
                // A treasure that is not being dug is shown as disappeared.
                this.UI.stateShow.selectedPage = "disappear";
            }

            TreasureProgress();
        }

        public void TreasureProgress()
        {
            // Nothing is drawn until a detail with a positive end time has arrived.
            if (_treasureDetail != null && _treasureDetail.endTime > 0)
            {
                int allTime = _treasureDetail.originalEndTime - _treasureDetail.startTime;
                int leftTime = _treasureDetail.endTime - GameUtils.NowUTC();
                if (leftTime <= 0)
                {
                    leftTime = 0;
                }

                // Bar value is the percentage elapsed of the original span: 1000 seconds total
                // with 250 left give 75.
                this.UI.countdownPb.value = (float)(100 * (allTime - leftTime)) / (float)allTime;
                (this.UI.countdownPb as GProgressBar).GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
            }
        }

        public override void TimeProgress()
        {
            TreasureProgress();
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.TREASURES };
        }
    }
}
