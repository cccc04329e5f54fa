/*
 * Each public handler reads its inputs from a Params bag and checks what it can locally against
 * Data.Inst, Config.Inst and BuildingCommon. It then sends a protobuf request through
 * HandleProcess, whose callback parses the response and reacts. Diamond-paid instant variants wait
 * for UICommon.CheckCostConfirm before the request goes out, while ordinary ones send at once. On
 * success the handlers refresh the city scene through ObjectUtils.CitySceneLogic, close windows or
 * re-enable BuildUpgradeView, and update the BuildingJump local cache, which holds the last
 * touched building id and a free-use counter. FastBuildPreConds and GetBuildUpgradeRetCode are
 * shared helpers that turn failed checks into RetCode values.
 */
using config;
using data;
using proxy;
using System;
using UI;
using UI.building;
using UI.castle;
using UI.components;
using UI.main;
using UnityEngine;
using nornera.proto;
namespace controller
{
    /// <summary>
    /// Routes city-building actions (build, upgrade, finish, cancel, speed up, buy queues) to the
    /// server. Every handler reports a non-zero RetCode through ReportNetError, and only
    /// RetCode.SUCCESS runs the success path.
    /// </summary>
    public class BuildingController : BaseController
    {
      
        public BuildingController()
        { 
        }
        /// <summary>
        /// Places a new building on a land plot. Reads "bid", "landId" and "immediately" from the
        /// params. When immediately is true the build is paid in diamonds and finishes at once, so
        /// it is gated by FastBuildPreConds and a cost confirmation rather than by
        /// BuildingCanBuild.
        /// </summary>
        public void StartBuilding(Params _params)
        {
            string _bid = _params.GetString("bid");
            bool _immediately = _params.GetBool("immediately");

            // precondition
            if (_immediately)
            {
                // 秒建
                if (!FastBuildPreConds(_bid))
                {
                    return;
                }
            }
            else
            {
                // 是否可建造
                string text = BuildingCommon.Inst.BuildingCanBuild(_bid);
                // BuildingCanBuild returns an empty string when building is allowed; otherwise its
                // text is split on commas. The first field is the reason type and the optional
                // second field a resource id, for example a text whose first field is "queue" maps
                // to BUILDING_QUEUE_FULL, and an unlisted type falls through to the resource
                // lookup using the second field.
                if (!string.IsNullOrEmpty(text))
                {
                    string[] strArr = text.Split(',');
                    string resId = strArr.Length > 1 ? strArr[1] : string.Empty;
                    RetCode retCode = GetBuildUpgradeRetCode(strArr[0], resId);
                    ReportNetError(retCode);
                    var view = this.GetCurrentView<BuildUpgradeView>();
                    if (view != null)
                    {
                        // The view receives the mapped code, so it can react to the specific
                        // failure (the method name points at the queue-full case).
                        view.ShowFingerWhenQueueFull(retCode);
                    }
                    return;
                }
            }

            // 防止连点
            var _view = this.GetCurrentView<BuildUpgradeView>();
            if (_view != null)
            {
                // Blocks repeat taps while the request is pending. Upgrade sets it back to true on
                // success when the building is not yet at max level, whereas StartBuilding's
                // success path closes every window instead.
                _view.Updatable = false;
            }


            // 请求
            Action _reqFunc = () =>
            {
                StartBuildingReq req = new StartBuildingReq
                {
                    land = _params.GetString("landId"),
                    bid = _bid,
                    immediately = _immediately,
                };
                // landId is read from the captured params when the request is built, so for the
                // instant path it is read only after the player confirms.
                HandleProcess((short)MsgId.ID_START_BUILDING, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = pbByteData.ParseFrom<StartBuildingResp>();
                    //已经建造
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            {
                                // Windows are closed before the scene refresh and the castle
                                // check, so the castle check's OpenWindow lands on an empty stack.
                                CloseAll();
                                var sceneLogic = ObjectUtils.CitySceneLogic();
                                if (sceneLogic != null)
                                {
                                    // resp.buildingId is the server-assigned id of the new
                                    // building; it drives the scene refresh, the castle check and
                                    // the jump cache below.
                                    sceneLogic.BuildingChange(resp.buildingId);
                                }
                                // Data.Inst is expected to already hold the new building here,
                                // since its bid and state are read without a null check.
                                nornera.proto.Building toBuilding = Data.Inst.BuildingById(resp.buildingId);
                                //升级到最高级
                                if (toBuilding.bid.Equals(Config.Inst.BuildingIds.CastleId) && toBuilding.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
                                {
                                    UIManager.CloseAll();
                                    UIManager.OpenWindow<CastleUpgradeView>();
                                }

                                // 增加免费次数
                                if (_immediately)
                                {
                                    // Every successful instant build increments the free counter
                                    // here, unlike Upgrade, which increments it only when the
                                    // upgrade cost zero diamonds and resets it once it reaches 2.
                                    LocalCache.Inst.BuildingJump().AddFreeCount();
                                }

                                // Records the building just created as the last one acted on.
                                LocalCache.Inst.BuildingJump().SetBuildingId(resp.buildingId);

                                if (_immediately)
                                {
                                    MusicUtils.PlaySound("complete_succ");
                                }
                                else
                                {
                                    MusicUtils.PlaySound("build_process");
                                }
                            }
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            };

            // The request is wrapped in _reqFunc so the instant path can defer it until the player
            // accepts the diamond cost; the normal path calls it immediately.
            if (_immediately)
            {
                // The shown cost comes from the open BuildUpgradeView; with no such view the
                // confirmation is asked for 0 diamonds.
                int diamond = _view != null ? _view.needDiamondNum : 0;
                UICommon.Inst.CheckCostConfirm(CostConfirmType.UPGRADE, diamond, _reqFunc);
            }
            else
            {
                _reqFunc();
            }
        }   

        /// <summary>
        /// Upgrades an existing building by id. The building must exist in Data.Inst, because its
        /// bid and level are read directly, and the level read is the current one, so the
        /// precondition checks and the cost below refer to the step from this level to the next.
        /// </summary>
        public void Upgrade(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            bool _immediately = _params.GetBool("immediately");
            nornera.proto.Building building = Data.Inst.BuildingById(_buildingId);
            string _bid = building.bid;
            // _needDiamond is fixed before the request, so the success callback judges "free" by
            // the cost at the old level, not by whatever the data holds after the upgrade.
            int _level = building.level;

            // 计算实际消耗的钻石数量 用于计算是否重复建造的结果来增加减免次数
            int _needDiamond = BuildingCommon.Inst.BuildNeedDiamond(_bid, _level);

            // precondition
            if (_immediately)
            {
                // 秒建
                if (!FastBuildPreConds(_bid, _level))
                {
                    return;
                }
            }
            else
            {
                // 是否可建造
                string text = BuildingCommon.Inst.BuildingCanBuild(_bid, _level);
                if (!string.IsNullOrEmpty(text))
                {
                    string[] strArr = text.Split(',');
                    string resId = strArr.Length > 1 ? strArr[1] : string.Empty;
                    RetCode retCode = GetBuildUpgradeRetCode(strArr[0], resId);
                    ReportNetError(retCode);
                    var view = this.GetCurrentView<BuildUpgradeView>();
                    if (view != null)
                    {
                        view.ShowFingerWhenQueueFull(retCode);
                    }
                    return;
                }
            }

            // 防止连点
            var _view = this.GetCurrentView<BuildUpgradeView>();
            if (_view != null)
            {
                _view.Updatable = false;
            }

            // 请求
            Action _reqFunc = () =>
            {
                UpgradeBuildingReq req = new UpgradeBuildingReq
                {
                    buildingId = _buildingId,
                    immediately = _immediately
                };
                HandleProcess((short)MsgId.ID_UPGRADE_BUILDING, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = pbByteData.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            {
                                // A timed upgrade closes all windows because the work continues in
                                // the city; an instant one keeps the upgrade view open so it can
                                // be refreshed further down.
                                if (!_immediately)
                                {
                                    CloseAll();
                                    MusicUtils.PlaySound("build_process");
                                }
                                else
                                {
                                    MusicUtils.PlaySound("complete_succ");
                                }

                                // 操作回调
                                nornera.proto.Building toBuilding = Data.Inst.BuildingById(_buildingId);
                                // 升级城堡到满级
                                if (toBuilding.bid.Equals(Config.Inst.BuildingIds.CastleId))
                                {
                                    // After the response, a castle already in STATE_NORMAL means
                                    // the upgrade is done and the castle upgrade window replaces
                                    // all others. A castle still at level 3 means the step to
                                    // level 4 is in progress, and a guide is triggered; a
                                    // non-positive unionId selects the plain speed-up guide, and
                                    // any positive one the alliance variant.
                                    if (toBuilding.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
                                    {
                                        CloseAll();
                                        OpenWindow<CastleUpgradeView>();
                                    }
                                    else if(toBuilding.level == 3)
                                    {
                                        //升级到四级
                                        if (Data.Inst.User.unionId <= 0)
                                        {
                                            GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE, new Params()
                                            {
                                                { "guideId", GuideDataRepo.TRIG_GUIDE_CASTLE_LV4_SPEEDUP},
                                                { "trigImmediately", true }
                                            });
                                        }
                                        else
                                        {
                                            GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE, new Params()
                                            {
                                                { "guideId", GuideDataRepo.TRIG_GUIDE_CASTLE_LV4_SPEEDUP_ALLIANCE},
                                                { "trigImmediately", true }
                                            });
                                        }
                                    }
                                }

                                // 更新结果
                                var _updatepView = GetCurrentView<BuildUpgradeView>();
                                // Only when the upgrade view is current: it is closed once
                                // BuildingIsMaxLevel reports no further level, otherwise it is
                                // re-enabled for the next upgrade.
                                if (_updatepView != null)
                                {
                                    var build = Data.Inst.BuildingById(_buildingId);
                                    if (BuildingCommon.Inst.BuildingIsMaxLevel(build))
                                    {
                                        CloseCurrent();
                                    }
                                    else
                                    {
                                        _updatepView.Updatable = true;
                                    }
                                }

                                var sceneLogic = ObjectUtils.CitySceneLogic();
                                if (sceneLogic != null)
                                {
                                    sceneLogic.BuildingChange(_buildingId);
                                }

                                // 免费花销
                                if (_needDiamond == 0)
                                {
                                    // Counts a zero-cost upgrade. When the increment brings the
                                    // counter to 2 or more it is reset, for example from 1 the
                                    // increment reaches 2 and triggers ResetFreeCount.
                                    LocalCache.Inst.BuildingJump().AddFreeCount();
                                    if (LocalCache.Inst.BuildingJump().freeCount >= 2)
                                    {
                                        LocalCache.Inst.BuildingJump().ResetFreeCount();
                                    }
                                }

                                // Stored for every successful upgrade, whether timed or instant.
                                LocalCache.Inst.BuildingJump().SetBuildingId(_buildingId);
                            }
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });

            };

            // Same confirmation flow as StartBuilding, with the price taken from the view.
            if (_immediately)
            {
                int diamond = _view != null ? _view.needDiamondNum : 0;
                UICommon.Inst.CheckCostConfirm(CostConfirmType.UPGRADE, diamond, _reqFunc);
            }
            else
            {
                _reqFunc();
            }

        }   
        /// <summary>
        /// Finishes a running build or upgrade at once for diamonds. A non-positive buildingId does
        /// nothing. The price comes from the remaining time, stateEndTime minus the current UTC
        /// time, clamped at 0 so an already elapsed timer is priced as zero left.
        /// </summary>
        public void UpgradeComplete(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            if(_buildingId > 0)
            {
                // 结束提示
                var building = Data.Inst.BuildingById(_buildingId);
                var endTime = building.stateEndTime;
                var leftTime = Math.Max(0, endTime - GameUtils.NowUTC());
                int needDiamond = BuildingCommon.Inst.BuildingRealDiamond(leftTime);
                // The diamond shortage is reported before the confirmation dialog, so the player
                // is never asked to confirm a cost they cannot pay.
                if(needDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                // 请求
                UICommon.Inst.CheckCostConfirm(CostConfirmType.UPGRADE, needDiamond, () =>
                {
                    CompleteBuildingReq req = new CompleteBuildingReq
                    {
                        buildingId = _buildingId,
                    };
                    HandleProcess((short)MsgId.ID_COMPLETE_BUILDING, req.ToArray(), (byte[] pbByteData) =>
                    {
                        var resp = pbByteData.ParseFrom<CommonResp>();
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                {
                                    var sceneLogic = ObjectUtils.CitySceneLogic();
                                    if (sceneLogic != null)
                                    {
                                        sceneLogic.BuildingChange(_buildingId);
                                    }
                                    // With a BuildUpgradeView open anywhere in the window stack,
                                    // only a BuildSpeedView on top is closed, returning the player
                                    // to the upgrade view; otherwise every window is closed.
                                    var upgradeView = GetOpenedView<BuildUpgradeView>();
                                    if (upgradeView != null)
                                    {
                                        var speedView = GetCurrentView<BuildSpeedView>();
                                        if (speedView != null)
                                        {
                                            CloseCurrent();
                                        }
                                    }
                                    else
                                    {
                                        CloseAll();
                                    }

                                    // 操作回调
                                    nornera.proto.Building toBuilding = Data.Inst.BuildingById(_buildingId);
                                    // Completing a castle step that leaves it in STATE_NORMAL
                                    // opens the castle upgrade window over a cleared UI, as in the
                                    // other two handlers.
                                    if (toBuilding.bid.Equals(Config.Inst.BuildingIds.CastleId))
                                    {
                                        if(toBuilding.state == nornera.proto.Building.BuildingState.STATE_NORMAL)
                                        {
                                            UIManager.CloseAll();
                                            UIManager.OpenWindow<CastleUpgradeView>();
                                        }
                                    }

                                    MusicUtils.PlaySound("complete_succ");
                                }
                                break;
                            default:
                                this.ReportNetError(resp.code);
                                break;
                        }
                    });
                });
            }
        }
        /// <summary>
        /// Cancels a build or upgrade. A non-positive id sends nothing and reports nothing. On
        /// success the scene removes the building's in-progress state before all windows are
        /// closed.
        /// </summary>
        public void CancelBuilding(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            if (_buildingId > 0)
            {
                CancelBuildingReq req = new CancelBuildingReq
                {
                    buildingId = _buildingId,
                };
                HandleProcess((short)MsgId.ID_CANCEL_BUILDING, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = pbByteData.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            {
                                var sceneLogic = ObjectUtils.CitySceneLogic();
                                if (sceneLogic != null)
                                {
                                    sceneLogic.BuildingCancel(_buildingId);
                                }
                                CloseAll();
                            }
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            }
        }
        /// <summary>
        /// Speeds up a building with owned items, given goodsId and number. Both ids must be
        /// positive for a request to be sent.
        /// </summary>
        public void SpeedUpBuildingFunc(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            int _goodsId = _params.GetInt("goodsId");
            int _number = _params.GetInt("number");
            var goods = Data.Inst.GoodsById(_goodsId);
            // The config key is resolved before sending; a goods id missing from Data.Inst gives
            // an empty gid.
            string _gid = goods == null ? string.Empty : goods.gid;
            if (_buildingId > 0 && _goodsId > 0)
            {
                SpeedUpBuildingReq req = new SpeedUpBuildingReq
                {
                    buildingId = _buildingId,
                    goodsId = _goodsId,
                    number = _number
                };
                HandleProcess((short)MsgId.ID_SPEED_UP_BUILDING, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = pbByteData.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            {
                                // The usage toast is shown only when the config entry looked up by
                                // gid is non-null.
                                var cfgGoods = Config.Inst.GoodsHash[_gid];
                                if(cfgGoods != null)
                                {
                                    UIManager.PlainTips(Locale.Text(LocaleKey.Toast_useGoods, cfgGoods.Name), GameTips.TIPSICON.GOODS);
                                }

                                // A batch-use dialog that is current is closed after the items are
                                // spent.
                                var BatchView = GetCurrentView<BatchUseView>();
                                if (BatchView != null)
                                {
                                    CloseCurrent();
                                }
                            }
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            }else{
                // Reached when either buildingId or goodsId is not positive; nothing is sent.
                LogUtils.D("error");
            }
        }
        /// <summary>
        /// Buys the shop entry "sid" and applies it to a building in one request. A non-positive
        /// buildingId only logs.
        /// </summary>
        public void SpeedUpBuildingWithBuyFunc(Params _params)
        {
            int _buildingId = _params.GetInt("buildingId");
            string _sid = _params.GetString("sid");
            if (_buildingId > 0)
            {
                // The price comes from the shop config for sid, and the diamond check runs before
                // the BUY confirmation.
                int _needDiamond = Config.Inst.ShopHash[_sid].Price;
                if (_needDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }

                UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, _needDiamond, () =>
                {

                    SpeedUpBuildingWithBuyReq req = new SpeedUpBuildingWithBuyReq
                    {
                        buildingId = _buildingId,
                        sid = _sid
                    };
                    HandleProcess((short)MsgId.ID_SPEED_UP_BUILDING_WITH_BUY, req.ToArray(), (byte[] pbByteData) =>
                    {
                        var resp = pbByteData.ParseFrom<CommonResp>();
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                {

                                }
                                break;
                            default:
                                this.ReportNetError(resp.code);
                                break;
                        }
                    });


                });



            }else{
                LogUtils.D("error");
            }
        }
        
        /// <summary>
        /// Logs and asks UserProxy to update the user's diamonds; it sends no building request.
        /// </summary>
        public void FastBuild()
        { LogUtils.D("fast build");
            var proxy = GetProxy<UserProxy>(); 
            proxy.UpdateDiamondForTest();
        }
        /// <summary>
        /// Shared gate for instant builds and upgrades; levelIdx defaults to 0 for new buildings,
        /// and Upgrade passes the current level. Checks run in order: prerequisite buildings first,
        /// then diamonds. Each failure reports its code and returns false.
        /// </summary>
        bool FastBuildPreConds(string bid, int levelIdx = 0)
        {
            // 前置建筑
            bool _canFastBuild = BuildingCommon.Inst.BuildingCanFastBuild(bid, levelIdx);
            if (!_canFastBuild)
            {
                ReportNetError(GetBuildUpgradeRetCode("preBuildings"));
                return false;
            }

            // 钻石是否足够
            var _view = GetCurrentView<BuildUpgradeView>();
            // The diamond check depends on the open BuildUpgradeView for the price; with no view
            // it is skipped and only the server decides.
            if (_view != null && Data.Inst.User.diamond < _view.needDiamondNum)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Buys "number" extra building queues. The total price is BuyExtraBuildingQueueDiamond
        /// times number; for example a unit price of 100 and number 3 makes both the check and the
        /// confirmation use 300.
        /// </summary>
        public void ActiveExtraBuildingQueue(Params _params)
        {
            int _number = _params.GetInt("number");
            // For number zero or below the diamond check is skipped, but the confirmation and the
            // request still run.
            if (_number > 0)
            {
                if (Data.Inst.User.diamond < Config.Inst.Constants.BuyExtraBuildingQueueDiamond * _number)
                {
                    UIManager.ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
            }

            Action _reqFunc = () =>
            {
                // number is read again from the params when the request is built.
                ActiveExtraBuildingQueueReq req = new ActiveExtraBuildingQueueReq
                {
                    number = _params.GetInt("number"),
                };
                HandleProcess((short)MsgId.ID_ACTIVE_EXTRA_BUILDING_QUEUE, req.ToArray(), (byte[] pbByteData) =>
                {
                    var resp = pbByteData.ParseFrom<CommonResp>();
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            {
                                // The add-queue dialog is closed only if it is the current view.
                                var _addView = GetCurrentView<ExtraBuildingQueueAddView>();
                                if (_addView != null)
                                {
                                    CloseCurrent();
                                }

                            }
                            break;
                        default:
                            this.ReportNetError(resp.code);
                            break;
                    }
                });
            };

            UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, Config.Inst.Constants.BuyExtraBuildingQueueDiamond * _number, _reqFunc);
        }

        /// <summary>
        /// Maps a failure type from the build checks to a RetCode. "queue", "preBuildings" and
        /// "preGoods" have fixed codes; any other type is treated as a missing resource and
        /// resolved by resId. FastBuildPreConds passes "preBuildings", so the empty default resId
        /// is not used there.
        /// </summary>
        RetCode GetBuildUpgradeRetCode(string type, string resId = "")
        {
            if (type.Equals("queue"))
            {
                return RetCode.BUILDING_QUEUE_FULL;
            }

            if (type.Equals("preBuildings"))
            {
                return RetCode.BUILDING_PRE_COND;
            }

            if(type.Equals("preGoods"))
            {
                return RetCode.GOODS_PRE_COND;
            }

            return UICommon.Inst.GetResRetCodeById(resId);
        }
    }
}
