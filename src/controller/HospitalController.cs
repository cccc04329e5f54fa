/*
 * Turns hospital actions from the UI into server requests: healing wounded soldiers normally or at
 * once for diamonds, dismissing the wounded, finishing, speeding up or cancelling a heal, and
 * collecting healed soldiers. Each public handler reads its arguments from a Params bag, runs
 * local checks that report an error code and stop on failure, and may ask for a cost confirmation.
 * It then serializes a request and passes it to HandleProcess with a delegate that parses the
 * CommonResp reply. Several handlers read the waiting-heal total before sending and again in the
 * reply, and use the drop between the two as the number shown in the success tip.
 */
using System;
using System.Collections.Generic;
using controller;
using data;
using manager;
using nornera.proto;
using UI;
using UI.hospital;
using UnityEngine;


namespace controller
{
    /// <summary>
    /// Every handler takes a Params bag and returns nothing; results appear only as tips, sounds,
    /// closed views or reported error codes.
    /// </summary>
    public class HospitalController : BaseController
    {
        /// <summary>
        /// Expects "soldiers" to hold a Dictionary from soldier id to count and "immediately" to
        /// choose between a timed heal and an instant diamond heal.
        /// </summary>
        public void HealSoldierFunc(Params _params)
        {
            Dictionary<string, int> data = (Dictionary<string, int>) _params.GetObject("soldiers");

            // The total of the dictionary's counts feeds both the precondition checks and the
            // success tip of an instant heal.
            int _number = HospitalCommon.Inst.HealTotalNumber(data);
            bool _immediately = _params.GetBool("immediately");

            // Each mode has its own precondition chain, and both start with CommonHealPreConds; a
            // failed check has already reported its error, so the handler just returns.
            if (_immediately)
            {
                if (!FastHealPreConds(_number))
                {
                    return;
                }
            }
            else
            {
                if (!HealPreConds(_number))
                {
                    return;
                }
            }

            // The request is built inside a callback so that the instant path can defer sending
            // until the cost dialog confirms, while the normal path calls it straight away.
            Action callBack = () =>
            {
                HealSoldierReq req = new HealSoldierReq();
                req.immediately = _immediately;

                // Each dictionary entry becomes one SoldierData, so a map {a: 3, b: 5} sends two
                // entries with numbers 3 and 5.
                foreach (var p in data)
                {
                    SoldierData soldierData = new SoldierData();
                    soldierData.sid = p.Key;
                    soldierData.number = p.Value;
                    req.soldiers.Add(soldierData);
                }

                HandleProcess(MsgId.ID_HEAL_SOLDIER, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                // Only an instant heal shows a tip and plays a sound on success; a
                                // timed heal succeeds silently here.
                                if (_immediately)
                                {
                                    UIManager.PlainTips(Locale.Text(LocaleKey.Wounded_treatSuccTip, _number),
                                        GameTips.TIPSICON.NORMAL);
                                    MusicUtils.PlaySound("heal_soldier_succ");
                                }

                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            };

            if (_immediately)
            {
                HealView view = UIManager.GetCurrentView<HealView>();
                // The diamond cost comes from the open HealView; with no HealView open the
                // confirmation is asked for with a cost of 0.
                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.HEAL, view != null ? view.needDiamondNm : 0,
                    callBack);
            }
            else
            {
                callBack();
            }
        }

        /// <summary>
        /// Sends a dismissal only when "number" is positive; zero or a negative value reports
        /// NUMBER_NOT_SELECT instead. On success the current view is closed.
        /// </summary>
        public void DismissWoundedFunc(Params _params)
        {
            int _num = _params.GetInt("number");

            if (_num > 0)
            {
                DismissWoundedSoldierReq req = new DismissWoundedSoldierReq();
                req.soldierId = _params.GetInt("soldierId");
                req.number = _params.GetInt("number");

                HandleProcess(MsgId.ID_DISMISS_WOUNDED_SOLDIER, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                CloseCurrent();
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                ReportNetError(RetCode.NUMBER_NOT_SELECT);
            }
        }

        /// <summary>
        /// Finishes a running heal for diamonds, priced from its remaining time; a "healId" of zero
        /// or below does nothing at all.
        /// </summary>
        public void CompleteHealFunc(Params _params)
        {
            // Captured before the request so the reply handler can show how many soldiers the
            // completion actually healed.
            int _waitingHeal = __nowTotalWaitingnHeal();
            int healId = _params.GetInt("healId");

            if (healId > 0)
            {
                int endTime = Data.Inst.SoldierHealById(healId).stateEndTime;
                // Remaining time is clamped at zero, so a heal whose end time 1000 has already
                // passed at time 1200 is priced with 0 rather than -200.
                int lastTime = Math.Max(0, endTime - GameUtils.NowUTC());
                int needDiamond = HospitalCommon.Inst.HealRealDiamond(lastTime);

                // The diamond check runs before the confirmation dialog, so a player who cannot
                // pay never sees the dialog.
                if (needDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);

                    return;
                }

                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.HEAL, needDiamond, delegate()
                {
                    CompleteHealSoldierReq req = new CompleteHealSoldierReq();
                    req.healId = healId;

                    HandleProcess(MsgId.ID_COMPLETE_HEAL_SOLDIER, ProtoUtils.ToArray(req),
                        delegate(byte[] pbByteArray)
                        {
                            CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                            switch (resp.code)
                            {
                                case RetCode.SUCCESS:
                                    // The tip shows the drop in waiting soldiers, for example 12
                                    // before and 4 after gives 8; if the total did not fall, no
                                    // tip or sound is produced.
                                    int _waitingHealNew = __nowTotalWaitingnHeal();
                                    if (_waitingHeal > _waitingHealNew)
                                    {
                                          UIManager.PlainTips(Locale.Text(LocaleKey.Wounded_treatSuccTip, (_waitingHeal - _waitingHealNew)),
                                            GameTips.TIPSICON.NORMAL);
                                        MusicUtils.PlaySound("heal_soldier_succ");
                                    }

                                    break;
                                default:
                                    ReportNetError(resp.code);
                                    break;
                            }
                        });
                });
            }
        }

        /// <summary>
        /// Sends the cancel for "healId" without any local check; success needs no local action
        /// here and failures are reported.
        /// </summary>
        public void CancelHealFunc(Params _params)
        {
            CancelHealSoldierReq req = new CancelHealSoldierReq();
            req.healId = _params.GetInt("healId");

            HandleProcess(MsgId.ID_CANCEL_HEAL_SOLDIER, ProtoUtils.ToArray(req),
                delegate(byte[] pbByteArray)
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            break;
                        default:
                            ReportNetError(resp.code);

                            break;
                    }
                });
        }

        /// <summary>
        /// Collects healed soldiers from the first heal record only, and does nothing when there is
        /// no heal record.
        /// </summary>
        public void GetWoundedFunc(Params _params)
        {
            if (Data.Inst.SoldierHeals.Count > 0)
            {
                SoldierHeal healInfo = Data.Inst.SoldierHeals[0];
                // The count is taken before sending because the reply may change the heal records,
                // and this earlier number is what the success tip shows.
                int _count = __nowTotalWaitingnHeal();

                GetWoundedSoldierReq req = new GetWoundedSoldierReq();
                req.healId = healInfo.id;

                HandleProcess(MsgId.ID_GET_WOUNDED_SOLDIER, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                UIManager.PlainTips(Locale.Text(LocaleKey.Wounded_treatSuccTip, _count),
                                    GameTips.TIPSICON.NORMAL);
                                // On success every open view is closed, not just the current one.
                                CloseAll();

                                MusicUtils.PlaySound("collect_soldier");
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
        }

        /// <summary>
        /// Uses "number" of the item "goodsId" to speed up heal "healId"; both ids must be
        /// positive, otherwise only a debug log is written.
        /// </summary>
        public void SpeedUpHealFunc(Params _params)
        {
            int _healId = _params.GetInt("healId");
            int _goodsId = _params.GetInt("goodsId");
            int _number = _params.GetInt("number");
            int _waitingHeal = __nowTotalWaitingnHeal();

            if (_healId > 0 && _goodsId > 0)
            {
                SpeedUpHealReq req = new SpeedUpHealReq();
                req.healId = _healId;
                req.goodsId = _goodsId;
                req.number = _number;

                HandleProcess(MsgId.ID_SPEED_UP_HEAL, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteData)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                // The batch-use view is closed only if it is the current view, so
                                // another view that happens to be on top stays open.
                                UI.components.BatchUseView view =
                                    GetCurrentView<UI.components.BatchUseView>();
                                if (view != null)
                                {
                                    CloseCurrent();
                                }

                                // As in CompleteHealFunc, the tip reports how far the waiting
                                // total fell between the request and the reply.
                                int _waitingHealNew = __nowTotalWaitingnHeal();
                                if (_waitingHeal > _waitingHealNew)
                                {
                                    UIManager.PlainTips(Locale.Text(LocaleKey.Wounded_treatSuccTip, (_waitingHeal - _waitingHealNew)),
                                        GameTips.TIPSICON.NORMAL);
                                }

                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Sums soldier counts from the first heal record's "soldiers" string, and returns 0 when
        /// there is no record.
        /// </summary>
        private int __nowTotalWaitingnHeal()
        {
            int _waitingHeal = 0;
            if (Data.Inst.SoldierHeals.Count > 0)
            {
                String _soldiers = Data.Inst.SoldierHeals[0].soldiers;
                // The string alternates id and count, so "a,3,b,5" splits into four parts and the
                // loop adds the parts at odd indexes, 3 + 5 = 8.
                String[] _temp = _soldiers.Split(',');

                for (int i = 0; i < _temp.Length; i += 2)
                {
                    _waitingHeal += System.Int32.Parse(_temp[i + 1]);
                }
            }

            return _waitingHeal;
        }

        /// <summary>
        /// Buys the shop item "sid" and uses it on heal "healId" in a single request; a
        /// non-positive heal id only writes a debug log.
        /// </summary>
        public void SpeedUpHealWithBuyFunc(Params _params)
        {
            int _healId = _params.GetInt("healId");
            string _sid = _params.GetString("sid");
            int _nowWaitingHealing = __nowTotalWaitingnHeal();

            if (_healId > 0)
            {
                // The price is looked up in the shop config by "sid" and checked against the
                // user's diamonds before the confirmation dialog opens.
                int needDiamond = config.Config.Inst.ShopHash[_sid].Price;
                if (needDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);

                    return;
                }

                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, needDiamond, delegate()
                {
                    SpeedUpHealWithBuyReq req = new SpeedUpHealWithBuyReq();
                    req.healId = _healId;
                    req.sid = _sid;

                    HandleProcess(MsgId.ID_SPEED_UP_HEAL_WITH_BUY, ProtoUtils.ToArray(req),
                        delegate(byte[] pbByteData)
                        {
                            CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                            switch (resp.code)
                            {
                                case RetCode.SUCCESS:
                                    int _waitingHealNew = __nowTotalWaitingnHeal();
                                    // Reuses the before-and-after comparison of the waiting total;
                                    // unlike the other speed-up paths, no sound is played.
                                    if (_nowWaitingHealing > _waitingHealNew)
                                    {
                                        UIManager.PlainTips(
                                            Locale.Text(LocaleKey.Wounded_treatSuccTip,
                                                (_nowWaitingHealing - _waitingHealNew)), GameTips.TIPSICON.NORMAL);
                                    }

                                    break;
                                default:
                                    ReportNetError(resp.code);
                                    break;
                            }
                        });
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Shared first gate for both heal modes. A count of zero is reported before the queue is
        /// checked, so only the first failing rule reaches the player.
        /// </summary>
        private bool CommonHealPreConds(int number)
        {
            if (number == 0)
            {
                ReportNetError(RetCode.NUMBER_NOT_SELECT);

                return false;
            }

            // A queue number of zero or below is treated as no free heal slot.
            int queueNum = HospitalCommon.Inst.GetHealQueueNum();
            if (queueNum <= 0)
            {
                ReportNetError(RetCode.SOLDIER_QUEUE_FULL);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Timed heal: after the common checks, every resource item in the open HealView is
        /// scanned, and the first lacking item stops the heal.
        /// </summary>
        private bool HealPreConds(int number)
        {
            if (!CommonHealPreConds(number))
            {
                return false;
            }

            // With no HealView or no UI, the resource scan is skipped and the check passes.
            HealView view = GetCurrentView<HealView>();
            if (view != null && view.UI != null)
            {
                // The lacking resource's own error code is reported and the view points the finger
                // hint at it, so the player sees which resource is short.
                foreach (var child in view.UI.basicResList.GetChildren())
                {
                    UI.components.UIBasicResItem item = child as UI.components.UIBasicResItem;
                    if (item.IsNotStorage())
                    {
                        ReportNetError(UI.UICommon.Inst.GetResRetCodeById(item.resId));
                        view.ShowFingerWhenLack(item.resId);

                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Instant heal: after the common checks, the user's diamonds must cover the open
        /// HealView's needDiamondNm; without that view the diamond check is skipped.
        /// </summary>
        private bool FastHealPreConds(int number)
        {
            if (!CommonHealPreConds(number))
            {
                return false;
            }

            HealView view = GetCurrentView<HealView>();

            if (view != null)
            {
                int diamondNum = Data.Inst.User.diamond;
                if (diamondNum < view.needDiamondNm)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);

                    return false;
                }
            }

            return true;
        }
    }
}
