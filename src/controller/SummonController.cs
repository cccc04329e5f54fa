/*
 * Sends the four paid hero-summon requests and the luck-hero request, then passes the returned
 * items to SummonThingsView. The four paid methods share one path: a local check of diamonds (when
 * buying) or of owned summon goods, a snapshot of the current hero list, and a deferred action.
 * That action opens or animates SummonThingsView, sends the protobuf request through HandleProcess
 * and, on success, hands the returned things and the snapshot to the view with a result tag. When
 * diamonds are spent, the action is passed to UICommon's cost confirmation; otherwise it is
 * invoked at once.
 */
using System;
using System.Collections.Generic;
using config;
using data;
using nornera.proto;
using UI;
using UI.role;
using UI.summon;
using UnityEngine;
using UnityEngine.EventSystems;

namespace controller
{
    public class SummonController : BaseController
    {
        
        public SummonController ()
        {
        }
        
        /// <summary>
        /// 普通招将
        /// </summary>
        /// <param name="_params"></param>
        public void NormalCallHeroFunc(Params _params)
        {
            // Both cost checks below sit inside useGoods, so when useGoods is false no local check
            // runs and the request is sent with useGoods false.
            bool useGoods = _params.GetBool("useGoods");
            bool buyAndUse = _params.GetBool("buyAndUse");
            if (useGoods) {
                if (buyAndUse)
                {
                    // needDiamond comes from the caller and is not computed here. For example,
                    // diamond 40 with needDiamond 50 stops at DIAMOND_SHORTAGE, and no request is
                    // sent.
                    int needDiamond = _params.GetInt("needDiamond");
                    if (Data.Inst.User.diamond < needDiamond) {
                        ReportNetError(RetCode.DIAMOND_SHORTAGE);
                        return;
                    }
                } else {
                    // A single summon needs at least one NormalCallGoodsId item; owning 0 reports
                    // GOODS_SHORTAGE locally through the same ReportNetError path that server
                    // codes use.
                    int haveCost = UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.NormalCallGoodsId);
                    if (haveCost < 1) {
                        ReportNetError(RetCode.GOODS_SHORTAGE);
                        return;
                    }
                }
            }
            
            // The snapshot is taken at call time, before any confirmation or request, so the view
            // receives the heroes held before this summon and can compare them with the result.
            List<nornera.proto.Hero> beforeHeroList = _heroListInBeforeSummon();
            // The request is wrapped in an action so the diamond path can hand it to
            // CheckCostConfirm. The action also captures _params, which is read again inside it
            // for openThingsView.
            Action onBuyConfirm = () => {
                bool openThingsView = _params.GetBool("openThingsView");
                // The view either opens fresh with advancePlay false, or an already current view
                // is told to start its animation. In both cases the animation begins before the
                // server answers.
                if (openThingsView) {
                    UIManager.OpenWindow<SummonThingsView>(new Params(){
                        {"advancePlay", false}
                    });
                } else {
                    SummonThingsView view = GetCurrentView<SummonThingsView>();
                    if (view != null)
                    {
                        view.PlaySpineWhenRequest(false);
                    }
                }

                NormalCallHeroReq body = new NormalCallHeroReq(){
                    useGoods = useGoods,
                    buyAndUse = buyAndUse
                };

                // The view is looked up again when the response arrives rather than reusing the
                // one above, because it may have opened or closed meanwhile. An empty things list
                // or a missing view shows nothing and reports no error.
                HandleProcess(MsgId.ID_NORMAL_CALL_HERO, ProtoUtils.ToArray(body), (byte[] pbByteArray) => {
                    ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp> (pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        SummonThingsView view = GetCurrentView<SummonThingsView>();
                        if (resp.things != null && resp.things.Count > 0 && view != null) {
                            view.RespCallBack("normal", resp.things, beforeHeroList);
                        }
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            };

            // Only the diamond-buying path goes through CheckCostConfirm, with the same
            // needDiamond value checked above.
            if (useGoods && buyAndUse) {
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, _params.GetInt("needDiamond"), onBuyConfirm);
            } else {
                onBuyConfirm();
            }
        }

        /// <summary>
        /// 十连抽奖
        /// </summary>
        /// <param name="_params"></param>
        public void TenNormalCallHeroFunc(Params _params)
        {
            // There is no useGoods flag here: buyAndUse false always means paying with summon
            // goods.
            bool buyAndUse = _params.GetBool("buyAndUse");
            // buyAndUseNumber is only forwarded in the request body and takes no part in the local
            // checks.
            int buyAndUseNumber = _params.GetInt("buyAndUseNumber");

            if (buyAndUse) {
                int needDiamond = _params.GetInt("needDiamond");
                if (Data.Inst.User.diamond < needDiamond) {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            } else {
                int haveCost = UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.NormalCallGoodsId);
                // A ten-summon needs ten items, so owning 9 reports GOODS_SHORTAGE.
                if (haveCost < 10) {
                    ReportNetError(RetCode.GOODS_SHORTAGE);
                    return;
                }
            }

            List<nornera.proto.Hero> beforeHeroList = _heroListInBeforeSummon();
            Action onBuyConfirm = () => {
                bool openThingsView = _params.GetBool("openThingsView");
                if (openThingsView) {
                    UIManager.OpenWindow<SummonThingsView>(new Params(){
                        {"advancePlay", false}
                    });
                } else {
                    SummonThingsView view = GetCurrentView<SummonThingsView>();
                    if (view != null)
                    {
                        view.PlaySpineWhenRequest(false);
                    }
                }

                TenNormalCallHeroReq body = new TenNormalCallHeroReq(){
                    buyAndUse = buyAndUse,
                    buyAndUseNumber = buyAndUseNumber
                };
                // Same response handling as the single normal summon, with the result tag
                // "tenNormal".
                HandleProcess(MsgId.ID_TEN_NORMAL_CALL_HERO, ProtoUtils.ToArray(body), (byte[] pbByteArray) => {
                    ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp> (pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        SummonThingsView view = GetCurrentView<SummonThingsView>();
                        if (resp.things != null && resp.things.Count > 0 && view != null) {
                            view.RespCallBack("tenNormal", resp.things, beforeHeroList);
                        }
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            };

            // Here buyAndUse alone decides whether confirmation is needed.
            if (buyAndUse) {
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, _params.GetInt("needDiamond"), onBuyConfirm);
            } else {
                onBuyConfirm();
            }
        }


        /// <summary>
        /// 高级招将
        /// </summary>
        /// <param name="_params"></param>
        public void AdvanceCallHeroFunc(Params _params)
        {
            // Unlike the normal single summon, the goods check runs whenever buyAndUse is false,
            // and it counts AdvanceCallGoodsId instead.
            bool buyAndUse = _params.GetBool("buyAndUse");

            if (buyAndUse) {
                int needDiamond = _params.GetInt("needDiamond");
                    if (Data.Inst.User.diamond < needDiamond) {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            } else {
                int haveCost = UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.AdvanceCallGoodsId);
                if (haveCost < 1) {
                    ReportNetError(RetCode.GOODS_SHORTAGE);
                    return;
                }
            }


            List<nornera.proto.Hero> beforeHeroList = _heroListInBeforeSummon();
            Action onBuyConfirm = () => {
                bool openThingsView = _params.GetBool("openThingsView");
                // advancePlay true and PlaySpineWhenRequest(true) select the advanced animation,
                // whereas both normal-summon methods pass false.
                if (openThingsView) {
                    UIManager.OpenWindow<SummonThingsView>(new Params(){
                        {"advancePlay", true}
                    });
                } else {
                    SummonThingsView view = GetCurrentView<SummonThingsView>();
                    if (view != null)
                    {
                        view.PlaySpineWhenRequest(true);
                    }
                }
                AdvanceCallHeroReq body = new AdvanceCallHeroReq(){
                    buyAndUse = buyAndUse
                };
                HandleProcess(MsgId.ID_ADVANCE_CALL_HERO, ProtoUtils.ToArray(body), (byte[] pbByteArray) => {
                    ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp> (pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        SummonThingsView view = GetCurrentView<SummonThingsView>();
                        if (resp.things != null && resp.things.Count > 0 && view != null) {
                            view.RespCallBack("advance", resp.things, beforeHeroList);
                        }
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            };

            if (buyAndUse) {
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, _params.GetInt("needDiamond"), onBuyConfirm);
            } else {
                onBuyConfirm();
            }
        }

        /// <summary>
        /// Same flow as TenNormalCallHeroFunc, but it counts AdvanceCallGoodsId, plays the advanced
        /// animation and tags the result "tenAdvance".
        /// </summary>
        public void TenAdvanceCallHeroFunc(Params _params)
        {
            bool buyAndUse = _params.GetBool("buyAndUse");
            int buyAndUseNumber = _params.GetInt("buyAndUseNumber");

            if (buyAndUse) {
                int needDiamond = _params.GetInt("needDiamond");
                if (Data.Inst.User.diamond < needDiamond) {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            } else {
                int haveCost = UICommon.Inst.GetGoodsOwnCount(Config.Inst.GoodsIds.AdvanceCallGoodsId);
                // Ten AdvanceCallGoodsId items are required when not buying with diamonds.
                if (haveCost < 10) {
                    ReportNetError(RetCode.GOODS_SHORTAGE);
                    return;
                }
            }

            List<nornera.proto.Hero> beforeHeroList = _heroListInBeforeSummon();
            Action onBuyConfirm = () => {
                bool openThingsView = _params.GetBool("openThingsView");
                if (openThingsView) {
                    UIManager.OpenWindow<SummonThingsView>(new Params(){
                        {"advancePlay", true}
                    });
                } else {
                    SummonThingsView view = GetCurrentView<SummonThingsView>();
                    if (view != null)
                    {
                        view.PlaySpineWhenRequest(true);
                    }
                }
                TenAdvanceCallHeroReq body = new TenAdvanceCallHeroReq(){
                    buyAndUse = buyAndUse,
                    buyAndUseNumber = buyAndUseNumber
                };
                HandleProcess(MsgId.ID_TEN_ADVANCE_CALL_HERO, ProtoUtils.ToArray(body), (byte[] pbByteArray) => {
                    ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp> (pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        SummonThingsView view = GetCurrentView<SummonThingsView>();
                        if (resp.things != null && resp.things.Count > 0 && view != null) {
                            view.RespCallBack("tenAdvance", resp.things, beforeHeroList);
                        }
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            };

            if (buyAndUse) {
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, _params.GetInt("needDiamond"), onBuyConfirm);
            } else {
                onBuyConfirm();
            }
        }

        /// <summary>
        /// No cost check or confirmation step applies here. Luck must have reached CallHeroMaxLuck,
        /// and any lower value reports HERO_LUCK_SHORTAGE.
        /// </summary>
        public void GetLuckHeroFunc(Params _params)
        {
            if (Data.Inst.HeroCallLog.luck < Config.Inst.Constants.CallHeroMaxLuck) {
                ReportNetError(RetCode.HERO_LUCK_SHORTAGE);
                return;
            }

            // The VIP check runs only after the luck check passes, and it shows a plain alert tip
            // rather than going through ReportNetError.
            if (Data.Inst.User.vipLevel < Config.Inst.Constants.LuckCallHeroVip) {
                UIManager.PlainTips(Locale.Text(LocaleKey.Vip_tooLow, Config.Inst.Constants.LuckCallHeroVip), GameTips.TIPSICON.ALERT);
                return;
            }

            List<nornera.proto.Hero> beforeHeroList = _heroListInBeforeSummon();
            // This is the only method here that tolerates null _params. With null, no view is
            // opened and an already current view is not told to animate, but the request is still
            // sent.
            if (_params != null) {
                bool openThingsView = _params.GetBool("openThingsView");
                if (openThingsView) {
                    UIManager.OpenWindow<SummonThingsView>(new Params(){
                        {"advancePlay", true}
                    });
                }
            }

            GetLuckHeroReq body = new GetLuckHeroReq();
            HandleProcess(MsgId.ID_GET_LUCK_HERO, ProtoUtils.ToArray(body), (byte[] pbByteArray) => {
                ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp> (pbByteArray);
                if (resp.code == RetCode.SUCCESS) {
                    SummonThingsView view = GetCurrentView<SummonThingsView>();
                    if (resp.things != null && resp.things.Count > 0 && view != null) {
                        // The result reuses the "advance" tag, so the view handles it like a
                        // single advanced summon.
                        view.RespCallBack("advance", resp.things, beforeHeroList);
                    }
                } else {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Builds a new list, so heroes added to or removed from Data.Inst.Heros after the call do
        /// not change the snapshot.
        /// </summary>
        private List<nornera.proto.Hero> _heroListInBeforeSummon() {
            List<nornera.proto.Hero> heroList = new List<nornera.proto.Hero>();
            for (int i = 0; i < Data.Inst.Heros.Count; i++) {
                heroList.Add(Data.Inst.Heros[i]);
            }
            return heroList;
        }
    }
}
