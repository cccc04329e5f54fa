/*
 * Sends the academy's technology requests to the server: starting, upgrading, finishing early,
 * cancelling and speeding up research. Each public method reads its inputs from a Params bag, runs
 * local checks, and may ask for diamond-cost confirmation before it serialises a request and hands
 * it to HandleProcess. The reply is parsed as CommonResp. On success the current
 * TechnologyResearchView or dialog is updated or closed. On failure ReportNetError shows the code.
 * The private helpers ResearchPreConds and FastResearchPreConds read the condition list of the
 * open research view and map an unmet condition to a RetCode through GetTechnologyUpgradeRetCode.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using nornera.proto;
using manager;
using data;
using UI;
using UI.technology;
using UI.components;
using config;
using UnityEngine;

namespace controller
{
    public class AcademyController : BaseController
    {
        public AcademyController():base(){}

        /// <summary>
        /// Starts research on the technology with config id "tid". With "immediately" set, the
        /// research is finished at once for diamonds and the fast checks apply. Otherwise the
        /// normal checks apply, including academy building state. Either failed check reports the
        /// reason itself, so this method just returns.
        /// </summary>
        public void StartTechnologyFunc(Params _params)
        {
            string _tid = _params.GetString("tid");
            bool _immediately = _params.GetBool("immediately");
            if (_immediately)
            {
                if (!FastResearchPreConds())
                    return;
            }
            else if (!ResearchPreConds())
                return;
            // The request is built inside a deferred action so that, on the immediate path, it is
            // sent only after the cost dialog confirms it.
            Action _doProcess = () =>
            {
                StartTechnologyReq _req = new StartTechnologyReq();
                _req.tid = _tid;
                _req.immediately = _immediately;

                HandleProcess(MsgId.ID_START_TECHNOLOGY, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                {
                    CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (_resp.code == RetCode.SUCCESS)
                    {
                        // The view is looked up again when the reply arrives because it may have
                        // closed while the request was pending.
                        TechnologyResearchView view = UIManager.GetCurrentView<TechnologyResearchView>();
                        if (view != null)
                        {
                            view.ResearchCallBack(_immediately, _tid);
                        }
                    }
                    else
                    {
                        ReportNetError(_resp.code);
                    }
                });
            };
            // Only the immediate path spends diamonds, so only it asks for confirmation. The price
            // is the view's needDiamondNum, or 0 when no research view is open.
            if (_immediately)
            {
                TechnologyResearchView view = GetCurrentView<TechnologyResearchView>();
                UICommon.Inst.CheckCostConfirm(CostConfirmType.RESEARCH, view != null ? view.needDiamondNum : 0, _doProcess);
            }
            else
            {
                _doProcess();
            }
        }

        /// <summary>
        /// Does the same as StartTechnologyFunc for a technology the player already owns, found by
        /// its instance "technologyId". A non-positive id only logs and sends nothing.
        /// </summary>
        public void UpgradeTechnologyFunc(Params _params)
        {
            int _technologyId = _params.GetInt("technologyId");
            if (_technologyId > 0)
            {
                bool _immediately = _params.GetBool("immediately");
                // _tid is only passed to ResearchCallBack. It stays empty when the technology is
                // not found locally, and the request is still sent.
                string _tid = string.Empty;
                nornera.proto.Technology technology = Data.Inst.TechnologyById(_technologyId);
                if (technology != null)
                {
                    _tid = technology.tid;
                }
                if (_immediately)
                {
                    if (!FastResearchPreConds())
                        return;
                }
                else if (!ResearchPreConds())
                    return;
                Action _doProcess = () =>
                {
                    UpgradeTechnologyReq _req = new UpgradeTechnologyReq();
                    // These fields read "technologyId" and "immediately" from _params again when
                    // the action runs, not when the method was entered.
                    _req.technologyId = _params.GetInt("technologyId");
                    _req.immediately = _params.GetBool("immediately");

                    HandleProcess(MsgId.ID_UPGRADE_TECHNOLOGY, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                    {
                        CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        if (_resp.code == RetCode.SUCCESS)
                        {
                            TechnologyResearchView view = UIManager.GetCurrentView<TechnologyResearchView>();
                            if (view != null)
                            {
                                view.ResearchCallBack(_immediately, _tid);
                            }
                        }
                        else
                        {
                            ReportNetError(_resp.code);
                        }
                    });
                };
                if (_immediately)
                {
                    TechnologyResearchView view = GetCurrentView<TechnologyResearchView>();
                    UICommon.Inst.CheckCostConfirm(CostConfirmType.RESEARCH, view != null ? view.needDiamondNum : 0, _doProcess);
                }
                else
                {
                    _doProcess();
                }
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Pays diamonds to finish the research now running on a technology. The price depends on
        /// the time left, and the request is sent only after confirmation. A non-positive id only
        /// logs.
        /// </summary>
        public void CompleteTechnologyFunc(Params _params)
        {
            int _technologyId = _params.GetInt("technologyId");
            if (_technologyId > 0)
            {
                int _stateEndTime = Data.Inst.TechnologyById(_technologyId).stateEndTime;
                // Remaining seconds are clamped at zero so an overdue state never yields a
                // negative time. Example: stateEndTime 1000 and now 1060 give max(0, -60) = 0.
                int _leftTime = Math.Max(0, _stateEndTime - GameUtils.NowUTC());
                int realDiamond = AcademyCommon.Inst.ResearchRealDiamond(_leftTime);
                // A shortage is reported locally through the same error path as server codes, and
                // no dialog opens.
                if (realDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                }
                else
                {
                    UICommon.Inst.CheckCostConfirm(CostConfirmType.RESEARCH, realDiamond, () =>
                    {
                        CompleteTechnologyReq _req = new CompleteTechnologyReq { technologyId = _params.GetInt("technologyId") };

                        HandleProcess(MsgId.ID_COMPLETE_TECHNOLOGY, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
                        {
                            CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                            if (_resp.code == RetCode.SUCCESS)
                            {
                                // On success the current view is closed and the completion sound
                                // plays. Nothing here refreshes the technology data.
                                CloseCurrent();
                                MusicUtils.PlaySound("complete_succ", 1f);
                            }
                            else
                            {
                                ReportNetError(_resp.code);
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

        /// <summary>
        /// Cancels research on a technology with no local checks or confirmation. On success it
        /// only logs the response code.
        /// </summary>
        public void CancelTechnologyFunc(Params _params)
        {
            CancelTechnologyReq _req = new CancelTechnologyReq { technologyId = _params.GetInt("technologyId") };

            HandleProcess(MsgId.ID_CANCEL_TECHNOLOGY, ProtoUtils.ToArray(_req), (byte[] pbByteArray) =>
            {
                CommonResp _resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (_resp.code == RetCode.SUCCESS)
                {
                    LogUtils.D("resp code: " + _resp.code);
                }
                else
                {
                    ReportNetError(_resp.code);
                }
            });
        }

        /// <summary>
        /// Uses an owned speed-up item, "number" of them, on a technology. Both ids must be
        /// positive, or the method only logs. "number" is sent unchecked.
        /// </summary>
        public void SpeedUpTechnologyFunc(Params _params)
        {
            int _technologyId = _params.GetInt("technologyId");
            int _goodsId = _params.GetInt("goodsId");
            int _number = _params.GetInt("number");
            if (_technologyId > 0 && _goodsId > 0)
            {
                SpeedUpTechnologyReq _req = new SpeedUpTechnologyReq
                {
                    technologyId = _technologyId,
                    goodsId = _goodsId,
                    number = _number
                };
                HandleProcess(MsgId.ID_SPEED_UP_TECHNOLOGY, ProtoUtils.ToArray(_req), (byte[] pbByteData) =>
                {
                    CommonResp ret = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                    if (ret.code == RetCode.SUCCESS)
                    {
                        // The current view is closed only when it is the batch-use dialog. Other
                        // views stay open.
                        BatchUseView view = GetCurrentView<BatchUseView>();
                        if (view != null)
                            CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(ret.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Buys the shop entry "sid" and applies it straight away as a speed-up. It checks the
        /// diamond price of that one entry against the balance first, then asks for confirmation. A
        /// success reply triggers no local action.
        /// </summary>
        public void SpeedUpTechnologyWithBuyFunc(Params _params)
        {
            int _technologyId = _params.GetInt("technologyId");
            string _sid = _params.GetString("sid");
            if (_technologyId > 0)
            {
                int price = Config.Inst.ShopHash[_sid].Price;
                if (price > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, price, () =>
                {
                    SpeedUpTechnologyWithBuyReq _req = new SpeedUpTechnologyWithBuyReq
                    {
                        technologyId = _technologyId,
                        sid = _sid
                    };
                    HandleProcess(MsgId.ID_SPEED_UP_TECHNOLOGY_WITH_BUY, ProtoUtils.ToArray(_req), (byte[] pbByteData) =>
                    {
                        CommonResp ret = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
                        if (ret.code == RetCode.SUCCESS)
                        {
                        }
                        else
                        {
                            ReportNetError(ret.code);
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
        /// Returns false, and shows a conflict tip, when any academy building is in a state other
        /// than STATE_NORMAL. It checks every building with the academy's config id. An empty list
        /// passes.
        /// </summary>
        private bool CheckBuildingState()
        {
            bool _isUnstable = false;
            List<nornera.proto.Building> _buildingList = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.AcademyId);
            foreach (nornera.proto.Building _item in _buildingList)
            {
                if (_item.state != nornera.proto.Building.BuildingState.STATE_NORMAL)
                {
                    _isUnstable = true;
                    break;
                }
            }
            if (_isUnstable)
            {
                Tips(MessageKey.Research_buildingConflict, GameTips.TIPSICON.ALERT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks before normal research: building state first, then each entry of the open view's
        /// condition list in order. The first unmet condition is reported with its RetCode, and the
        /// view points a finger at the lacking item. When no research view is open, only the
        /// building check applies.
        /// </summary>
        private bool ResearchPreConds()
        {
            if (!CheckBuildingState())
                return false;
            TechnologyResearchView view = GetCurrentView<TechnologyResearchView>();

            if (view != null)
            {
                GObject[] _children = view.UI.conditionList.GetChildren();
                foreach (GObject _child in _children)
                {
                    UIConditionItem conditionItem = _child as UIConditionItem;
                    string _type = conditionItem.type;
                    bool _unavailable = conditionItem.IsNotMeet();
                    if (_unavailable)
                    {
                        RetCode retCode = GetTechnologyUpgradeRetCode(_type, conditionItem.resourcesId);
                        ReportNetError(retCode);
                        view.ShowFingerWhenLack(retCode, conditionItem);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks before immediate research. Only unmet "preBuildings" and "preTechnologys"
        /// conditions block here; queue and resource conditions are not checked on this path, and
        /// neither is building state. After the loop, the balance must cover view.needDiamondNum.
        /// With no view open, every check is skipped and the result is true.
        /// </summary>
        private bool FastResearchPreConds()
        {
            TechnologyResearchView view = GetCurrentView<TechnologyResearchView>();

            if (view != null)
            {
                GObject[] _children = view.UI.conditionList.GetChildren();
                foreach (GObject _child in _children)
                {
                    UIConditionItem conditionItem = _child as UIConditionItem;
                    string _type = conditionItem.type;
                    bool _unavailable = conditionItem.IsNotMeet();
                    if (_type.Equals("preBuildings") || _type.Equals("preTechnologys"))
                    {
                        if (_unavailable)
                        {
                            // resId is left at its default because only the two prerequisite types
                            // reach this call, and neither uses it.
                            ReportNetError(GetTechnologyUpgradeRetCode(_type));
                            return false;
                        }
                    }
                }
                if (Data.Inst.User.diamond < view.needDiamondNum)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps a condition type to the error code shown to the player. "queue", "preBuildings" and
        /// "preTechnologys" have fixed codes. Any other type is treated as a resource condition,
        /// and UICommon resolves the code from resId.
        /// </summary>
        private RetCode GetTechnologyUpgradeRetCode(string type, string resId = "")
        {
            if (type.Equals("queue"))
            {
                return RetCode.TECHNOLOGY_QUEUE_FULL;
            }
            else if (type.Equals("preBuildings"))
            {
                return RetCode.BUILDING_PRE_COND;
            }
            else if (type.Equals("preTechnologys"))
            {
                return RetCode.TECHNOLOGY_PRE_COND;
            }
            else
            {
                return UICommon.Inst.GetResRetCodeById(resId);
            }
        }
    }
}
