/*
 * Turns barracks UI actions into server requests for recruiting, dismissing, cancelling, instantly
 * finishing, collecting and speeding up soldier recruit queues. Each public handler reads its
 * arguments from a Params bag and runs local checks that report an error code and stop on failure.
 * It then builds a protobuf request and sends it through HandleProcess, with a callback that
 * parses a CommonResp. Paths that spend diamonds wrap the send in a cost confirmation, so the
 * request goes out only after the player accepts. On success a callback shows a tip, plays a sound
 * or closes views; failure codes go to ReportNetError.
 */
using UnityEngine;
using nornera.proto;
using System;
using UI;
using data;
using UI.military;
using config;
using UI.castle;

namespace controller
{
    /// <summary>
    /// Keeps no fields of its own. Each handler works only from its Params argument, the data,
    /// config and LocalData singletons, and whatever view is currently open.
    /// </summary>
    public class BarracksController : BaseController
    {
        public BarracksController()
        {
        }
        // 征募士兵
        public void RecruitSoldierFunc(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            string _sid = _params.GetString("sid");
            int _number = _params.GetInt("number");
            // immediately selects the diamond-paid path. It decides which precondition check runs,
            // whether a cost confirmation opens, and whether a success tip is shown when the
            // response arrives.
            bool _immediately = _params.GetBool("immediately");

            // Exactly one precondition set runs. The fast path checks diamonds against the open
            // BarracksView; the normal path checks the soldier config and city resources. Either
            // one reports its own error before returning false, so this method just returns.
            if (_immediately)
            {
                if (!FastRecruitPreConds(_buildingId, _number))
                {
                    return;
                }
            }
            else
            {
                if (!RecruitPreConds(_buildingId, _sid, _number))
                {
                    return;
                }
            }

            // The send is wrapped in an action so the same request can be fired directly or
            // deferred behind the cost confirmation or the officer-appointment prompt; all four
            // request values are captured by the closure.
            System.Action _action = () =>
            {
                RecruitSoldierReq request = new RecruitSoldierReq
                {
                    buildingId = _buildingId,
                    sid = _sid,
                    number = _number,
                    immediately = _immediately
                };

                // 注册响应处理方法并发送
                HandleProcess((short)MsgId.ID_RECRUIT_SOLDIER, ProtoUtils.ToArray<RecruitSoldierReq>(request), (byte[] pbByteArray) =>
                {
                    CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);

                    if (_response.code == RetCode.SUCCESS)
                    {
                        MusicUtils.PlaySound("train_soldiers", 1f);

                        // Local storage records the uid and the soldier sid last recruited in this
                        // building, and it is written only after the server accepts the request.
                        LocalData.Inst.LocalUid = data.Data.Inst.User.uid;
                        LocalData.Inst.SetBarracksRecord(_buildingId, _sid);

                        // Only instant recruits show the tip here. A timed queue gets its tip
                        // later, from CompleteRecruitFunc, the speed-up handlers or
                        // GetSoldierFunc.
                        if (_immediately)
                        {
                            string _soldierName = config.Config.Inst.SoldierHash[_sid].Name;
                            UIManager.PlainTips(Locale.Text(LocaleKey.Recruit_succTip, _soldierName, _number), GameTips.TIPSICON.NORMAL);
                        }
                    }
                    else
                    {
                        ReportNetError(_response.code);
                    }
                });
            };


            if (_immediately)
            {
                // The diamond figure comes from the open BarracksView, or is 0 when that view is
                // not current. Returning here means instant recruits never see the
                // officer-appointment prompt below.
                UI.military.BarracksView _view = UIManager.GetCurrentView<BarracksView>();
                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.TRAIN, _view != null ? _view.needDiamondNum : 0, _action);
                return;
            }

            // 是否已经提示过，如果已经提示过，则不再进行引导
            if (!LocalData.Inst.RemindDay.Equals(string.Empty) && LocalData.Inst.RemindDay.Equals(GameUtils.TodayUTC()))
            {
                _action();
                return;
            }

            // 是否已执行完资源官任命引导和征兵官任命引导
            bool _hasDoneResourceGuide = LocalData.Inst.HasTrigGuideId(UI.GuideDataRepo.TRIG_GUIDE_APPOINT_RESOURCE_ID) || UI.Guide.Inst._hasInServerRecorde(UI.GuideDataRepo.TRIG_GUIDE_APPOINT_RESOURCE_ID);
            // A guide counts as done when either the local guide record or the server-side guide
            // record has its id.
            bool _hasDoneRecruitGuide = LocalData.Inst.HasTrigGuideId(UI.GuideDataRepo.TRIG_GUIDE_APPOINT_RECRUIT_ID) || UI.Guide.Inst._hasInServerRecorde(UI.GuideDataRepo.TRIG_GUIDE_APPOINT_RECRUIT_ID);

            // 条件允许任命征兵官
            // 用户正在做任命征兵相关的新手引导，此时不进行弹窗提示
            // 此时才弹出任命征兵官弹窗
            if (_hasDoneResourceGuide && !_hasDoneRecruitGuide && CastleCommon.Inst.OfficerAppointAvailable(nornera.proto.CityOfficer.OfficerPosition.POSITION_RECRUIT))
            {
                // The dialog's first action opens the appointment view instead of recruiting, so
                // nothing is sent on that branch; the second action sends the request. Example:
                // resource guide done, recruit guide not done and the recruit post available →
                // dialog; if any of the three is false, _action runs directly.
                UIManager.CostConfirm(LocaleKey.Barracks_appointRecruit, () =>
                {
                    UIManager.OpenFull<AppointOfficerView>();
                },
                () =>
                {
                    _action();
                }, "appoint");
            }
            else
            {
                _action();
            }
        }

        // 解散士兵
        public void DismissSoldierFunc(Params _params)
        {
            int _number = _params.GetInt("number");

            // Zero and negative counts are both rejected locally before any request is built. On
            // success the callback below takes no action of its own.
            if (_number <= 0)
            {
                ReportNetError(RetCode.NUMBER_NOT_SELECT);
                return;
            }

            DismissSoldierReq request = new DismissSoldierReq
            {
                soldierId = _params.GetInt("soldierId"),
                number = _number
            };

            // 注册响应处理方法并发送
            HandleProcess((short)MsgId.ID_DISMISS_SOLDIER, ProtoUtils.ToArray<DismissSoldierReq>(request), (byte[] pbByteArray) =>
            {
                CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);

                if (_response.code == RetCode.SUCCESS)
                {

                }
                else
                {
                    ReportNetError(_response.code);
                }
            });
        }



        // 点击征募队列上的 取消 按钮，取消某个征募队列
        public void CancelRecruitFunc(Params _params)
        {
            // The recruit id is sent with no local check or lookup, and only a failure code gets
            // any handling in the callback.
            CancelRecruitReq request = new CancelRecruitReq
            {
                recruitId = _params.GetInt("recruitId"),
            };

            // 注册响应处理方法并发送
            HandleProcess((short)MsgId.ID_CANCEL_RECRUIT, ProtoUtils.ToArray<CancelRecruitReq>(request), (byte[] pbByteArray) =>
            {
                CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);

                if (_response.code == RetCode.SUCCESS)
                {
                }
                else
                {
                    ReportNetError(_response.code);
                }
            });
        }


        // 扣除钻石将士兵募集计时状态的征募队列标记为已征募，并将士兵从队列转移到士兵池
        public void CompleteRecruitFunc(Params _params)
        {
            int recruitId = _params.GetInt("recruitId");

            int _count = 0;
            string _sid = string.Empty;

            // 点击 立即完成 按钮时需要提示玩家将消耗多少钻石，玩家确认后才消耗钻石
            SoldierRecruit _soldierRecruit = data.Data.Inst.SoldierRecruits.Find(obj => obj.id == recruitId);

            // If no queue in SoldierRecruits has this id, the method returns silently and nothing
            // is sent.
            if (_soldierRecruit != null)
            {
                _count = _soldierRecruit.count;
                _sid = _soldierRecruit.sid;

                // 还需要多少秒才能征募完成
                int second = Math.Max(0, _soldierRecruit.stateEndTime - GameUtils.NowUTC());
                // The remaining seconds are clamped at 0, so an overdue queue is priced as
                // RecruitRealDiamond(0). For example, stateEndTime 1000 and NowUTC 940 give 60
                // seconds, while NowUTC 1100 gives 0.
                int _cost = BarracksCommon.Inst.RecruitRealDiamond(second);
                // Diamonds are checked before the confirmation, so a shortage reports
                // DIAMOND_SHORTAGE and no dialog opens.
                if (_cost > data.Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.TRAIN, _cost, () =>
                {
                    CompleteRecruitReq request = new CompleteRecruitReq
                    {
                        recruitId = recruitId
                    };

                    // 注册响应处理方法并发送
                    HandleProcess((short)MsgId.ID_COMPLETE_RECRUIT, ProtoUtils.ToArray<CompleteRecruitReq>(request), (byte[] pbByteArray) =>
                    {
                        CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);

                        if (_response.code == RetCode.SUCCESS)
                        {
                            // 并给出提示 "训练了哥布林战士*100"
                            if (config.Config.Inst.SoldierHash.Contains(_sid) && _count > 0)
                            {
                                string _soldierName = config.Config.Inst.SoldierHash[_sid].Name;

                                UIManager.PlainTips(Locale.Text(LocaleKey.Recruit_succTip, _soldierName, _count), GameTips.TIPSICON.NORMAL);
                                MusicUtils.PlaySound("train_soldiers", 1f);
                            }
                        }
                        else
                        {
                            ReportNetError(_response.code);
                        }
                    });
                });
            }
        }




        // 征募成功后需要点击 “募集完毕” 按钮，领取一个征募队列中的士兵到我的士兵库
        public void GetSoldierFunc(Params _params)
        {
            // 建筑 Id
            int _buildingId = _params.GetInt("buildingId");
            // Finds the queue by building rather than by recruit id. With no queue for this
            // building, nothing is sent and no error is shown.
            SoldierRecruit _soldierRecruit = data.Data.Inst.SoldierRecruitByBuildingId(_buildingId);

            if (_soldierRecruit != null)
            {
                // Count and sid are copied before the send so the success callback can build its
                // tip from them.
                int _count = _soldierRecruit.count;
                string _sid = _soldierRecruit.sid;

                GetSoldierReq request = new GetSoldierReq
                {
                    recruitId = _soldierRecruit.id
                };

                // 注册响应处理方法并发送
                HandleProcess((short)MsgId.ID_GET_SOLDIER, ProtoUtils.ToArray<GetSoldierReq>(request), (byte[] pbByteArray) =>
                {
                    CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);

                    if (_response.code == RetCode.SUCCESS)
                    {
                        // 并给出提示 "训练了哥布林战士*100"
                        string _soldierName = config.Config.Inst.SoldierHash[_sid].Name;

                        UIManager.PlainTips(Locale.Text(LocaleKey.Recruit_succTip, _soldierName, _count), GameTips.TIPSICON.NORMAL);
                        // After a successful collect, every open view is closed through the base
                        // helper before the sound plays.
                        CloseAll();
                        MusicUtils.PlaySound("collect_soldier", 1f);
                    }
                    else
                    {
                        ReportNetError(_response.code);
                    }
                });
            }
        }
        /// <summary>
        /// Returns true while SoldierRecruits still holds a queue with this id. The speed-up
        /// callbacks call it after a successful response and treat a missing queue as a finished
        /// one.
        /// </summary>
        private bool __hasThisQueue(Int32 rid)
        {
            SoldierRecruit _soldierRecruit = data.Data.Inst.SoldierRecruits.Find(obj => obj.id == rid);
            return !(_soldierRecruit == null);
        }

        // 玩家使用道具 减少征募队列一定的时间
        public void SpeedUpRecruitFunc(Params _params)
        {
            int _recruitId = _params.GetInt("recruitId");
            int _goodsId = _params.GetInt("goodsId");
            int _number = _params.GetInt("number");

            string _sid = string.Empty;
            int _totalSoldier = 0;

            SoldierRecruit _soldierRecruit = data.Data.Inst.SoldierRecruits.Find(obj => obj.id == _recruitId);
            // An unknown recruit id returns here, before goodsId is validated and without showing
            // any error.
            if (_soldierRecruit == null)
            {
                return;
            }
            _sid = _soldierRecruit.sid;
            _totalSoldier = _soldierRecruit.count;

            // Both ids must be positive; otherwise only a debug log is written and nothing is
            // sent. The goods number is passed through without any local check.
            if (_recruitId > 0 && _goodsId > 0)
            {
                SpeedUpRecruitReq request = new SpeedUpRecruitReq
                {
                    recruitId = _recruitId,
                    goodsId = _goodsId,
                    number = _number
                };

                // 注册响应处理方法并发送
                HandleProcess((short)MsgId.ID_SPEED_UP_RECRUIT, ProtoUtils.ToArray<SpeedUpRecruitReq>(request), (byte[] pbByteData) =>
                {
                    CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteData);

                    if (_response.code == RetCode.SUCCESS)
                    {
                        // 加速成功后关闭批量使用界面，如队列已完成则显示训练完成的消息
                        UI.components.BatchUseView _view = this.GetCurrentView<UI.components.BatchUseView>();
                        // The batch-use view is closed only when it is the current view.
                        if (_view != null)
                        {
                            CloseCurrent();
                        }

                        // The tip shows only when the queue is gone from SoldierRecruits at
                        // response time and its sid is in the config. A speed-up that leaves time
                        // on the queue produces no tip.
                        if (!__hasThisQueue(_recruitId) && config.Config.Inst.SoldierHash.Contains(_sid))
                        {
                            string _soldierName = config.Config.Inst.SoldierHash[_sid].Name;

                            UIManager.PlainTips(Locale.Text(LocaleKey.Recruit_succTip, _soldierName, _totalSoldier), GameTips.TIPSICON.NORMAL);
                        }
                    }
                    else
                    {
                        ReportNetError(_response.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        // 玩家使用钻石 减少征募队列时间 
        public void SpeedUpRecruitWithBuyFunc(Params _params)
        {
            int _recruitId = _params.GetInt("recruitId");
            // Here sid is the shop item id, used as a ShopHash key for the price. The tip name
            // comes from the queue's own soldier sid.
            string _sid = _params.GetString("sid");

            int _count = 0;
            string _soldierSid = string.Empty;

            // A missing queue does not stop the purchase. The count and soldier sid simply keep
            // their defaults, and they only affect the tip.
            SoldierRecruit _soldierRecruit = data.Data.Inst.SoldierRecruits.Find(obj => obj.id == _recruitId);
            if (_soldierRecruit != null)
            {
                _count = _soldierRecruit.count;
                _soldierSid = _soldierRecruit.sid;
            }

            if (_recruitId > 0)
            {
                // The price is the Price of the shop entry keyed by _sid. It is compared with the
                // user's diamonds before the BUY confirmation opens.
                int costDiamond = config.Config.Inst.ShopHash[_sid].Price;
                if (costDiamond > data.Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                else
                {
                    UI.UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, costDiamond, () =>
                    {
                        SpeedUpRecruitWithBuyReq request = new SpeedUpRecruitWithBuyReq
                        {
                            recruitId = _recruitId,
                            sid = _sid
                        };

                        // 注册响应处理方法并发送
                        HandleProcess((short)MsgId.ID_SPEED_UP_RECRUIT_WITH_BUY, ProtoUtils.ToArray<SpeedUpRecruitWithBuyReq>(request), (byte[] pbByteData) =>
                        {
                            CommonResp _response = ProtoUtils.ParseFrom<CommonResp>(pbByteData);

                            if (_response.code == RetCode.SUCCESS)
                            {
                                // Uses the same completion test as SpeedUpRecruitFunc, with the
                                // soldier sid taken from the queue rather than the shop sid sent
                                // in the request.
                                if (!__hasThisQueue(_recruitId) && config.Config.Inst.SoldierHash.Contains(_soldierSid))
                                {
                                    string _soldierName = config.Config.Inst.SoldierHash[_soldierSid].Name;

                                    UIManager.PlainTips(Locale.Text(LocaleKey.Recruit_succTip, _soldierName, _count), GameTips.TIPSICON.NORMAL);
                                }
                            }
                            else
                            {
                                ReportNetError(_response.code);
                            }
                        });
                    });
                }

            }
            else
            {
                LogUtils.D("error");
            }
        }

        // 公共的征募前检测
        private bool CommonRecruitPreConds(int buildingId, int number)
        {
            // Runs first for both recruit paths. Only exactly zero is rejected here;
            // RecruitSoldierFunc has no other check on negative counts.
            if (number == 0)
            {
                ReportNetError(RetCode.NUMBER_NOT_SELECT);
                return false;
            }

            // 检查征募队列是否已满
            int _recruitQueueNum = BarracksCommon.Inst.GetRecruitQueueNum(buildingId);
            // GetRecruitQueueNum must return a positive number of queues; 0 or less is reported as
            // a full queue.
            if (_recruitQueueNum <= 0)
            {
                ReportNetError(RetCode.SOLDIER_QUEUE_FULL);
                return false;
            }
            return true;
        }
        // 仅对普通扣钟征兵服务:
        private bool RecruitPreConds(int buildingId, string sid, int number)
        {
            if (!CommonRecruitPreConds(buildingId, number))
            {
                return false;
            }

            // An unknown soldier sid fails without reporting any error.
            if (!Config.Inst.SoldierHash.Contains(sid))
            {
                return false;
            }
            config.Soldier _soldierCfg = Config.Inst.SoldierHash[sid];

            // 资源是否足够
            string[] _ids = { Config.Inst.ResourceIds.FoodId, Config.Inst.ResourceIds.WoodId, Config.Inst.ResourceIds.RockId, Config.Inst.ResourceIds.IronId, Config.Inst.ResourceIds.CrystalId };
            // The two arrays are parallel, so index i pairs a resource id with this soldier's
            // per-unit cost, in the order food, wood, rock, iron, crystal.
            float[] _vals = { _soldierCfg.Food, _soldierCfg.Wood, _soldierCfg.Rock, _soldierCfg.Iron, _soldierCfg.Crystal };

            for (int i = 0; i < _vals.Length; ++i)
            {
                // Resources this soldier does not cost are skipped entirely.
                if (_vals[i] > 0)
                {
                    long _now = UICommon.Inst.GetCityResById(_ids[i]);
                    // The amount needed is the buff-adjusted per-unit cost times the recruit
                    // count. For example, if ResourceRealNum gives 20 food per soldier and number
                    // is 50, 1000 food is needed.
                    long _need = BarracksCommon.Inst.ResourceRealNum(_soldierCfg.CostBuff, _vals[i]) * number;
                    if (_now < _need)
                    {
                        // The first short resource ends the check: its error code is reported, and
                        // the open BarracksView is pointed at that resource.
                        ReportNetError(UICommon.Inst.GetResRetCodeById(_ids[i]));

                        BarracksView _view = UIManager.GetCurrentView<BarracksView>();
                        if (_view != null)
                        {
                            _view.ShowFingerWhenLack(_ids[i]);
                        }

                        return false;
                    }
                }
            }

            return true;
        }
        // 仅对快速，钻石征兵服务:
        private bool FastRecruitPreConds(int buildingId, int number)
        {
            if (!CommonRecruitPreConds(buildingId, number))
            {
                return false;
            }

            // The diamond need is read from the current BarracksView. With no such view the check
            // passes, and RecruitSoldierFunc then confirms a cost of 0.
            BarracksView _view = this.GetCurrentView<BarracksView>();
            if (_view != null && data.Data.Inst.User.diamond < _view.needDiamondNum)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return false;
            }

            return true;
        }
    }
}
