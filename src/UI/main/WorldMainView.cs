/*
 * Drives the world-map main screen: the player header, stamina bar, troops-out list, city-boost
 * and activity icons, enemy-alert tower, menu red dots, chat strip and a floating overlay that
 * shows the camera's map position and its distance from the home city. Handle binds the button
 * clicks. BeforeData registers notification observers, builds the overlay once, attaches it to
 * GRoot and prepares the level-up spine, and SetData then fills every section. After that,
 * HandleDataChange maps each changed DataType to the one section refresh it needs, and
 * TimeProgress advances the stamina, troop, boost, activity and shop countdowns. The countdown
 * targets and the stamina limit are fields shared by the refresh methods and the ticking, and
 * Dispose undoes the observers and the overlay.
 */
using System.Collections.Generic;
using data;
using nornera.proto;
using UnityEngine;
using buff;
using manager;
using FairyGUI;
using config;
using UI.watchtower;
using UI.role;
using System;

namespace UI.main
{
    public class WorldMainView : BaseView<UIWorldMain>
    {
        /// <summary>
        /// True until the first SetUser call, so RoleCommon.SetUserInfo can tell the first fill of
        /// the header from later refreshes; SetUser clears it right after that call.
        /// </summary>
        private bool initUserInfo = true;
        /// <summary>
        /// Stamina cap taken from OtherBuff by SetStaminaLimit; the bar, the add-stamina check, the
        /// TimeProgress recovery check and the recovery popup all read it, so it must be set before
        /// any of them runs.
        /// </summary>
        private int staminaMaxLimit;
        /// <summary>
        /// UTC second at which the shown city boost ends; 0 means no boost countdown, and
        /// TimeProgress ticks the boost icon only while this is above 0.
        /// </summary>
        private int cityBoostEndTime;
        /// <summary>
        /// Passed by ref to RoleCommon.RedDot4CdTask, so that call can both read and change it
        /// between task refreshes.
        /// </summary>
        private bool lordTaskFinish;

        /// <summary>
        /// UTC target of the activity icon's countdown, either the event's start or its end; 0
        /// stops TimeProgress from ticking the activity icon.
        /// </summary>
        private int activityEndTime;

        /// <summary>
        /// Last map position received through SET_CENTER_POS; it is kept so a SetCurrentPosition
        /// call without params redraws from the stored value.
        /// </summary>
        private int centerXy;

        /// <summary>
        /// Overlay with the coordinate label, bookmark button and distance arrow; it is created
        /// once in BeforeData, re-added to GRoot on each BeforeData, and removed and disposed in
        /// Dispose.
        /// </summary>
        private UILocationDistance uiLocationDistance;

        /// <summary>
        /// Spine wrapper for the header's level-up effect; it may stay null if the spine cannot be
        /// added, and it is handed to SetUserInfo on every SetUser.
        /// </summary>
        private GoWrapper userUpgradeWrapper;

        /// <summary>
        /// Takes the FairyGUI UIPanel on the scene object named "UIPanel" and casts its root to
        /// UIWorldMain, so the scene must contain that object with that component.
        /// </summary>
        protected override UIWorldMain InitUI()
        {
            GameObject go = GameObject.Find("UIPanel");
            var uiPanel = go.GetComponent<UIPanel>();
            return (UIWorldMain)uiPanel.ui;
        }

        protected override void Handle()
        {
            // Each click handler first asks MultiTouchCheck about the input event and returns
            // early when it flags it, so a second finger cannot trigger views on top of the first.
            UI.boostButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<CityBuffView>(new Params());
                
            });
            UI.sceneSwitchButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UICommon.Inst.GotoCity();
            });
            UI.troopsButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<TroopsInfoView>();
            });
            UI.staminaIcon.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                CheckStaminaRecover();
            });
            UI.addStaminaButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                // At or above the cap only a tip is shown; otherwise the quick-buy view opens for
                // the stamina resource, with the cap as its amount and the diamond background.
                if (WorldCommon.Inst.CurrentStamina() >= staminaMaxLimit)
                {
                    UIManager.PlainTips(LocaleText(LocaleKey.WorldMain_staminaMax), GameTips.TIPSICON.ALERT);
                    return;
                }

                UICommon.Inst.OpenQuickBuyView(Config.Inst.ResourceIds.StaminaId, staminaMaxLimit, BackgroundOption.DIAMOND);
            });
            RegisterOpenFull<EnemyAlertView>(UI.towerBtn);
            RoleCommon.Inst.SetBottomMenuHandle(UI.menu);
            UI.headInfo.vipButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<vip.MainVipView>();
            });
            UI.headInfo.userIcon.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                MusicUtils.PlayDefaultSound();
                UIManager.OpenFull<role.MainRoleView>();
            });
            UI.headInfo.nobilityButton.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<nobility.MainNobilityView>();
            });
            RegisterOpenFull<union.UnionHelpView>(UI.unionHelpBtn);
            UI.challengeBtn.onClick.Set(delegate(EventContext context) {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UICommon.Inst.GotoChallenge(true); });
            UI.thumbnailMap.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<UI.world.ThumbnailView>();
            });
            UI.activityBtn.onClick.Set(delegate(EventContext context)
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                UIManager.OpenFull<activity.ActivityView>();
            });
        }

        /// <summary>
        /// Digs into the diamond label's "number" child and then that child's "title" text field,
        /// and makes it bold with a 2-pixel black outline; the child names must match the UI
        /// package or GetChild finds nothing.
        /// </summary>
        private void SetStrokColor()
        {
            var c = ((GComponent) UI.diamondLabel).GetChild("number").asCom.GetChild("title").asTextField;
            c.textFormat.bold = true;
            c.stroke = 2;
            c.strokeColor = new UnityEngine.Color(0, 0, 0);
        }

        /// <summary>
        /// Full refresh of every section. SetStaminaLimit comes before anything that reads
        /// staminaMaxLimit, and ResetShopIcon(null) redraws the shop icon from the current shop
        /// list without replacing it.
        /// </summary>
        protected override void SetData()
        {
            SetUser();
            SetUserRole();
            SetUserPower();
            SetStaminaLimit();
            SetTroops();
            CheckCityBoost();
            RedDot4Hero();
            RedDot4Alliance();
            RedDot4Task();
            RedDot4Mail();
            SetUnionHelps();
            CheckGameNotice();
            RefreshActivityBtn();
            ResetShopIcon(null);

            // The flag is set to 1 before the dialog opens, so the map introduction is shown only
            // once even if SetData runs again while the dialog is up.
            if (LocalData.Inst.HasMapIntroduced == 0)
            {
                LocalData.Inst.HasMapIntroduced = 1;
                Params dialogParams = new Params();
                dialogParams.Add("dialog", Locale.Text(LocaleKey.DefaultNpcDialog_mapIntroduce));
                UI.guide.DefaultNpcDialogView view = manager.UIManager.Inst.OpenFull<UI.guide.DefaultNpcDialogView>(dialogParams);
                // When the dialog's next action fires, a one-shot FairyGUI timer (8-second
                // interval, 1 repeat) shows the back-to-city finger tip.
                view.SetNextAction(() =>
                    {
                        FairyGUI.Timers.inst.Add(8, 1, (_x) =>
                        {
                            FingerTip();
                        });
                    });
            }
        }

        /// <summary>
        /// A non-null list replaces RoleCommon.ShopDataList with one ShopData per store, and an
        /// empty list clears it; null keeps the current list. The shop icon is redrawn in every
        /// case.
        /// </summary>
        public void ResetShopIcon(List<Store> stores)
        {
            if (stores != null)
            {
                List<role.ShopData> shopDataList = new List<role.ShopData>();
                foreach (Store store in stores)
                {
                    shopDataList.Add(new role.ShopData(store));
                }
                RoleCommon.Inst.ShopDataList = shopDataList;
            }
            RoleCommon.Inst.ResetShopIcon((UIActivityIcon) UI.shopBtn);
        }
        
        /// <summary>
        /// Rebuilds the marquee notice text in RoleCommon and restarts the scrolling strip so it
        /// shows the new content.
        /// </summary>
        private void CheckGameNotice()
        {
            RoleCommon.Inst.ConstructGameNotice();
            UI.gameNotice.StartScroll();
        }

        /// <summary>
        /// The help button is visible only when the player has a union, a positive unionId and at
        /// least one pending help. The badge page is set from the count alone: 3 helps select the
        /// "number" page with "3", and 0 selects "no".
        /// </summary>
        private void SetUnionHelps()
        {
            List<nornera.proto.UnionHelp> unionHelps = UnionCommon.Inst.GetAllyUnionHelps();
            bool visible = Data.Inst.Union != null && Data.Inst.User.unionId > 0 && unionHelps.Count > 0;
            UI.unionHelpBtn.visible = visible;
            if (unionHelps.Count > 0) {
                UI.unionHelpBtn.tipControl.SetSelectedPage("number");
                UI.unionHelpBtn.numberTip.text = unionHelps.Count.ToString();
            }
            else {
                UI.unionHelpBtn.tipControl.SetSelectedPage("no");
            }
        }

        private void RedDot4Hero()
        {
            RoleCommon.Inst.RedDot4Hero(UI.menu);
        }

        public void RedDot4Alliance()
        {
            RoleCommon.Inst.RedDot4Alliance(UI.menu);
        }

        /// <summary>
        /// Recomputes whether any lord quest is finished before RedDot4CdTask uses the flag to draw
        /// the task red dot.
        /// </summary>
        private void RedDot4Task()
        {
            lordTaskFinish = quest.QuestCommon.Inst.IsContainFinished();
            RedDot4CdTask();
        }

        private void RedDot4CdTask()
        {
            RoleCommon.Inst.RedDot4CdTask(UI.menu, ref lordTaskFinish);
        }

        /// <summary>
        /// Only the first boost in the list sets the icon and the countdown, while the tip gets the
        /// total count. With 2 boosts whose first ends at now+600, the tip shows 2 and 600 seconds
        /// left. An empty list restores the default icon and sets the end time to 0, which stops
        /// the ticking in TimeProgress.
        /// </summary>
        private void CheckCityBoost()
        {
            List<CustomCityBoost> cityBoostDic = MainCommon.Inst.GetCityBoostEffectDic();
            if (cityBoostDic.Count > 0)
            {
                CustomCityBoost boost = cityBoostDic[0];
                ((UICityBufIcon) UI.boostButton).InitIcon(boost.icon);
                cityBoostEndTime = boost.endtime;
                ((UICityBufIcon) UI.boostButton).SetTip(cityBoostDic.Count, cityBoostEndTime - GameUtils.NowUTC());
            }
            else
            {
                ((UICityBufIcon) UI.boostButton).SetCityBufDefaultIcon();
                cityBoostEndTime = 0;
            }
        }

        /// <summary>
        /// Called through the SET_CENTER_POS notification with an "xy" param, or with null to
        /// redraw the stored position. In another kingdom the arrow is hidden and the kingdom name
        /// is shown; in the home kingdom the arrow points back to the city.
        /// </summary>
        private void SetCurrentPosition(Params _params = null)
        {
            if (_params != null)
            {
                centerXy = _params.GetInt("xy");
            }

            uiLocationDistance.distanceXy.title = GameUtils.xy2String(centerXy);
            {
                WorldSceneLogic wsl = ObjectUtils.WorldSceneLogic();
                if (!wsl.kingdom.Equals(Data.Inst.City.kingdom))
                {
                    uiLocationDistance.distanceArrow.visible = false;
                    uiLocationDistance.kingdomGroup.visible = true;
                    UIUitls.Set(uiLocationDistance.kingdomLabel, LocaleText(LocaleKey.WorldMain_currentKingdom, wsl.kingdom));
                }
                else
                {
                    uiLocationDistance.kingdomGroup.visible = false;
                    // Distance is truncated to whole units, and under 5 the arrow is hidden; its
                    // rotation is still updated so it is already aimed the next time it appears.
                    int d = (int)GameUtils.CalcLineLength(centerXy, Data.Inst.City.xy);
                    if (d >= 5)
                    {
                        uiLocationDistance.distanceArrow.visible = true;
                        uiLocationDistance.distanceArrow.title = d.ToString() + " KM";
                        float toRotation = GetArrowAngle(centerXy + 2001);
                        // A turn of more than 60 degrees snaps; smaller turns move 30% of the way
                        // on each call, so small changes animate smoothly. From 10 to 40 degrees,
                        // LerpAngle gives 19. The raw difference is used, so 350 against 10 counts
                        // as 340 and snaps.
                        if(Mathf.Abs(uiLocationDistance.distanceArrow.arrow.rotation - toRotation) > 60f)
                        {
                            uiLocationDistance.distanceArrow.arrow.rotation = toRotation;
                        }
                        else
                        {
                            uiLocationDistance.distanceArrow.arrow.rotation = Mathf.LerpAngle(uiLocationDistance.distanceArrow.arrow.rotation, toRotation, 0.3f);
                        }
                        var labelTitle = ((GComponent)uiLocationDistance.distanceArrow).GetChild("title").asTextField;
                        var initPosition = new Vector2(20, 40);
                        // The hidden title gets the same text only to measure its width. When that
                        // width exceeds the visible title's initial width, the title moves by half
                        // of initWidth minus textWidth: with initWidth 80 and textWidth 100 it
                        // sits at 20 - 10 = 10; otherwise it stays at x 20.
                        uiLocationDistance.distanceArrow.hideTitle.text = d.ToString() + " KM";
                        if(uiLocationDistance.distanceArrow.hideTitle.textWidth > labelTitle.initWidth)
                        {
                            labelTitle.x = initPosition.x + (labelTitle.initWidth - labelTitle.textWidth) / 2f;
                        }
                        else
                        {
                            labelTitle.x = initPosition.x;
                        }
                        
                    }
                    else
                    {
                        uiLocationDistance.distanceArrow.arrow.rotation = GetArrowAngle(centerXy + 2001);
                        uiLocationDistance.distanceArrow.visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the screen angle in degrees (57.29578 is 180/π) of the vector from the map
        /// center toward the city. The parameter shadows the centerXy field, and only the argument
        /// is used here.
        /// </summary>
        private float GetArrowAngle(int centerXy)
        {
            Vector3 city = GameUtils.Location2Point(Data.Inst.City.xy, true);
            Vector3 center = GameUtils.Location2Point(centerXy, false);

            // k is the slope of the city-to-center line on the x-z plane, kept at 1 when the x
            // offset is zero so the division never happens.
            float k = 1f;
            Vector3 v = new Vector3(center.x - city.x, 0, center.z - city.z);

            if (center.x - city.x != 0)
            {
                k = (center.z - city.z) / (center.x - city.x);
            }

            // Takes a point 0.5 units short of the center along x on that line. With the city at
            // (0,0) and the center at (10,5), k is 0.5 and the point is (9.5, 4.75), which lies
            // toward the city from the center.
            float x;
            if (center.x > city.x)
            {
                x = v.x - 0.5f;
            }
            else
            {
                x = v.x + 0.5f;
            }
            float z = x * k;

            Vector3 pos = new Vector3(city.x + x, 0, city.z + z);

            // Both world points go into this view's local coordinates before Atan2, so the angle
            // matches the on-screen arrow and not the world axes.
            Vector2 arrorPoint = UI.WorldToLocal(pos);
            Vector2 centerPoint = UI.WorldToLocal(center);
            float angle = 57.29578f * Mathf.Atan2(arrorPoint.y - centerPoint.y, arrorPoint.x - centerPoint.x);
            return angle;
        }

        /// <summary>
        /// The troops button and the expanded list show only while troops are outside the city, and
        /// the button's tip shows how many.
        /// </summary>
        private void SetTroops()
        {
            List<Troops> troopsOutCity = TroopsCommon.Inst.GetOutCityTroops();
            bool showTip = troopsOutCity.Count > 0;
            UI.troopsButton.visible = showTip;
            UI.troopsButton.tip.title = troopsOutCity.Count.ToString();

            UI.troopsExtendCom.visible = showTip;
            List<Troops> troopss = TroopsCommon.Inst.GetOutCityTroops();
            foreach (Troops m_troops in troopss)
            {
                // Troops on union-castle occupation, temple occupation or commander replacement
                // have their current task saved by troop id in LocalData; when no troops are out
                // at all, every saved task is cleared.
                if (m_troops.task == Troops.TroopTask.TASK_OCCUPY_UNION_CASTLE ||
                    m_troops.task == Troops.TroopTask.TASK_OCCUPY_TEMPLE ||
                    m_troops.task == Troops.TroopTask.TASK_REPLACE_COMMANDER)
                {
                    LocalData.Inst.SaveTroopsInitTask(m_troops.id,m_troops.task.ToString());
                }
            }
            if (troopss.Count == 0)
            {
                LocalData.Inst.ClearTroopsInitTask();
            }
            if (showTip)
            {
                UI.troopsExtendCom.InitTroops(troopss);

                // Map positions that the troop list could not resolve on its own are batched into
                // a single pure-map-elements request for the city's kingdom. A response code of 0
                // hands the result back to the list, and any other code is reported as a network
                // error.
                if (UI.troopsExtendCom.xyRequests != null && UI.troopsExtendCom.xyRequests.Count > 0)
                {
                    GetPureMapElementsReq request = new GetPureMapElementsReq()
                    {
                        kingdom = Data.Inst.City.kingdom
                    };
                    foreach (int xy in UI.troopsExtendCom.xyRequests)
                    {
                        request.xys.Add(xy);
                    }
                    HandleProcess(MsgId.ID_GET_PURE_MAP_ELEMENTS, ProtoUtils.ToArray(request),
                        delegate(byte[] pbByteArray)
                        {
                            GetPureMapElementsResp response = ProtoUtils.ParseFrom<GetPureMapElementsResp>(pbByteArray);
                            if (response.code == 0)
                            {
                                UI.troopsExtendCom.AfterElementRequest(response);
                            }
                            else
                            {
                                ReportNetError(response.code);
                            }
                        });
                }
            }
        }

        /// <summary>
        /// The limit comes from leader buffs, so this runs on USER_LEADER_BUFFS changes and then
        /// redraws the bar with the new cap.
        /// </summary>
        private void SetStaminaLimit()
        {
            staminaMaxLimit = OtherBuff.Inst.StaminaLimit();
            SetStamina();
        }

        /// <summary>
        /// Sets the bar's value and max, and writes its title as current/max with both numbers
        /// thousand-formatted.
        /// </summary>
        private void SetStamina()
        {
            int stamina = WorldCommon.Inst.CurrentStamina();
            UI.staminaPb.value = stamina;
            UI.staminaPb.max = staminaMaxLimit;
            var myTitle = ((GComponent) UI.staminaPb).GetChild("title").asTextField;
            UIUitls.Set(myTitle, GameUtils.FormatThousandNumber(stamina) + "/" + GameUtils.FormatThousandNumber(staminaMaxLimit));
        }

        public void SetUser()
        {
            RoleCommon.Inst.SetUserInfo(UI.headInfo, UI.diamondLabel, userUpgradeWrapper, initUserInfo);
            initUserInfo = false;
        }

        /// <summary>
        /// Four leader states (kill wait, could kill, escape wait, poisoning) show the prisoner
        /// frame, killed shows the dead frame, and any other state shows normal.
        /// </summary>
        private void SetUserRole()
        {
            var icon = ((UIPlayerIcon) UI.headInfo.userIcon);
            icon.InitSelf();
            var leaderState = Data.Inst.UserRole.leaderState;
            if (leaderState == UserRole.LeaderState.LEADER_STATE_KILL_WAIT || leaderState == UserRole.LeaderState.LEADER_STATE_COULD_KILL || leaderState == UserRole.LeaderState.LEADER_STATE_ESCAPE_WAIT || leaderState == UserRole.LeaderState.LEADER_STATE_POISONING)
            {
                //监禁
                icon.RoleState = "prisoner";
            }
            else if (leaderState == UserRole.LeaderState.LEADER_STATE_KILLED)
            {
                //死亡
                icon.RoleState = "die";
            }
            else
            {
                //正常
                icon.RoleState = "normal";
            }
        }

        /// <summary>
        /// When the union id differs from the one cached, the union chat channel is reset and the
        /// new id is cached, so a change of union reloads that channel once.
        /// </summary>
        private void SetUnion()
        {
            if (LocalCache.Inst.CacheUnionId != Data.Inst.Union.unionId)
            {
                UI.chatCom.ResetChatData(ChatChannel.UNION);
                LocalCache.Inst.CacheUnionId = Data.Inst.Union.unionId;
            }
        }

        private void SetUserPower()
        {
            UserPower userPower = Data.Inst.UserPower;
            UI.headInfo.powerValue.text = GameUtils.FormatThousandNumber(userPower.power);
        }

        /// <summary>
        /// Stamina is redrawn only while below the cap and after the stored recover time has
        /// passed; an open stamina popup then gets fresh text.
        /// </summary>
        public override void TimeProgress()
        {
            UI.chatCom.SetServerTime();
            int stamina = WorldCommon.Inst.CurrentStamina();
            int now = GameUtils.NowUTC();
            if (stamina < staminaMaxLimit && now > Data.Inst.UserResource.staminaRecoverTime)
            {
                SetStamina();
                if (UIManager.HasPopup(UI.staminaIcon))
                {
                    CheckStaminaRecover();
                }
            }
            if (UI.troopsExtendCom.visible)
            {
                UI.troopsExtendCom.TimeProgress();
            }
            // When a countdown reaches zero, the boost and activity icons call their full refresh,
            // which either picks the next target or sets the end time to 0 to stop ticking.
            if (cityBoostEndTime > 0)
            {
                int diff = cityBoostEndTime - now;
                if (diff > 0)
                {
                    ((UICityBufIcon) UI.boostButton).TimeTick(diff);
                }
                else
                {
                    CheckCityBoost();
                }
            }

            if (activityEndTime > 0)
            {
                int diff = activityEndTime - GameUtils.NowUTC();
                if (diff > 0)
                {
                    (UI.activityBtn as UIActivityIcon).SetLeftTime(GameUtils.FormatLeftTime(diff));
                }
                else
                {
                    RefreshActivityBtn();
                }
            }

            RoleCommon.Inst.CheckRecommendShopIconTimeTick((UIActivityIcon) UI.shopBtn);
            RoleCommon.Inst.ShopDataListTimeTick();
        }

        /// <summary>
        /// Below the castle level that unlocks events, the button is hidden and its countdown is
        /// stopped.
        /// </summary>
        private void RefreshActivityBtn()
        {
            int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(
                Config.Inst.BuildingIds.CastleId
            );
            int hashLevel = Config.Inst.CastleUnlockHash[Config.Inst.CastleUnlockIds.OpenEventsId].UnlockLevel;
            if (castleLevel < hashLevel)
            {
                UI.activityBtn.visible = false;
                activityEndTime = 0;
                return;
            }

            var cEvent = ActivityCommon.Inst.GetMainShortestValidEvent();
            var validSpecialEvents = ActivityCommon.Inst.GetValidSpecialEvents();
            // The button shows if there is a main event or any valid special event, and the main
            // event takes priority.
            UI.activityBtn.visible = cEvent != null || validSpecialEvents.Count > 0;
            if (!UI.activityBtn.visible)
            {
                activityEndTime = 0;
                return;
            }
            var activityIcon = (UI.activityBtn as UIActivityIcon);
            if (cEvent != null)
            {
                activityIcon.InitWithActivityId(cEvent.eid);
                    
                // An upcoming event counts down to its start on the "prepare" state, and a running
                // one counts down to its end on the "start" state. For an event starting at
                // now+3600, the icon shows "prepare" with 3600 seconds left.
                if (cEvent.state == CommonEvent.EventState.STATE_UPCOMING)
                {
                    activityEndTime = cEvent.startTime;
                    activityIcon.SetTimeState("prepare");
                }
                else
                {
                    activityEndTime = cEvent.endTime;
                    activityIcon.SetTimeState("start");
                }
                var diff = activityEndTime - GameUtils.NowUTC();
                if (diff > 0)
                {
                    activityIcon.SetLeftTime(GameUtils.FormatLeftTime(diff));
                }
                else
                {
                    // A target already in the past hides the timer and sets the end time to 0, so
                    // TimeProgress does not call this method again every tick.
                    activityEndTime = 0;
                    activityIcon.HideTimeGroup();
                }
            }

            else
            {
                // Only the first special event is shown, and it has no timer.
                activityEndTime = 0;
                if (validSpecialEvents.Count > 0)
                {
                    activityIcon.InitWithActivityId(validSpecialEvents[0]);
                    activityIcon.HideTimeGroup();
                }
            }
        }

        public void ChatMsgNotify(ChatChannel channel, ChatMessage chatData)
        {
            UI.chatCom.AddMessageNotify(channel, chatData);
        }

        /// <summary>
        /// limit is the number of points missing from the cap. The popup gives the time per point
        /// and the time left until the bar is full.
        /// </summary>
        private void CheckStaminaRecover()
        {
            int limit = staminaMaxLimit - WorldCommon.Inst.CurrentStamina();
            if (limit > 0)
            {
                // The rate is per hour, so it becomes points per second. recoverTime counts from
                // the stored stamina, and the seconds already passed since staminaRecoverTime are
                // subtracted. With a cap of 100, stored stamina 90, a rate of 360 per hour and 30
                // seconds passed: 0.1/s, 100 s, so 70 s left, and ceil(3600/360) = 10 s per point.
                int recoverTimed = GameUtils.NowUTC() - Data.Inst.UserResource.staminaRecoverTime;
                var recover = (float) OtherBuff.Inst.StaminaRecover() / 3600;
                var recoverTime = (staminaMaxLimit - Data.Inst.UserResource.stamina) / recover;
                int restTime = Mathf.CeilToInt(recoverTime - recoverTimed);
                String recoverStr = LocaleText(
                    LocaleKey.WorldMain_recover,
                    GameUtils.FormatTimeStr(Mathf.CeilToInt(3600f / OtherBuff.Inst.StaminaRecover())),
                    GameUtils.FormatLeftTime(restTime)
                );
                // An open popup has its text updated in place instead of getting a second popup.
                if (!UIManager.HasPopup(UI.staminaIcon))
                {
                    UIManager.PlainPopupV(recoverStr, UI.staminaIcon);
                }
                else
                {
                    UIManager.SetPopupText(recoverStr, UI.staminaIcon);
                }
            }
            else
            {
                UIManager.PlainPopupV(LocaleText(LocaleKey.WorldMain_staminaMax), UI.staminaIcon);
            }
        }

        public void ShowDiamondLabel(bool visible)
        {
            UI.diamondLabel.visible = visible;
        }

        /// <summary>
        /// Data types this view listens to. Each one has its own case in HandleDataChange except
        /// UNION_CASTLE, which reaches the default full SetData.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new[]
            {
                DataType.TROOPSS,
                DataType.RALLY_TASKS,
                DataType.USER_RESOURCE,
                DataType.ALERT_FILTER,
                DataType.UNION_CASTLE,
                DataType.GOODSS,
                DataType.ARMORS,
                DataType.TALENTS,
                DataType.UNION,
                DataType.REINFORCE_TASKS,
                DataType.UNION_APPLYS,
                DataType.HEROS,
                DataType.HERO_FRAGMENTS,
                DataType.TASKS,
                DataType.TIME_TASKS,
                DataType.USER,
                DataType.USER_PERSONAL_DATA,
                DataType.USER_ROLE,
                DataType.USER_POWER,
                DataType.USER_BUFF_TEMPORARYS,
                DataType.USER_UNION_GIFTS,
                DataType.USER_LEADER_BUFFS,
                DataType.WALL_STATE,
                DataType.CITY,

                DataType.COMMON_EVENTS,
                DataType.EVENT_AWARD_LOGS,

                DataType.UNION_HELPS,
                DataType.MARQUEES
            };
        }

        /// <summary>
        /// Each changed data type queues only the refresh it affects. Several types share one
        /// handler, and some queue two, such as UNION_HELPS, which queues both the help button and
        /// the alliance red dot.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TROOPSS:
                    RegisterDataHandler(SetTroops);
                    break;
                case DataType.USER_RESOURCE:
                    RegisterDataHandler(SetStamina);
                    break;
                case DataType.ALERT_FILTER:
                    RegisterDataHandler(CheckAlert);
                    break;

                case DataType.USER:
                case DataType.ARMORS:
                case DataType.TALENTS:
                    RegisterDataHandler(SetUser);
                    break;
                case DataType.USER_PERSONAL_DATA:
                case DataType.GOODSS:
                    RegisterDataHandler(SetUser);
                    break;

                case DataType.USER_ROLE:
                    RegisterDataHandler(SetUserRole);
                    break;
                case DataType.USER_POWER:
                    RegisterDataHandler(SetUserPower);
                    break;
                case DataType.USER_BUFF_TEMPORARYS:
                case DataType.CITY:
                    RegisterDataHandler(CheckCityBoost);
                    break;
                case DataType.TASKS:
                case DataType.TIME_TASKS:
                    RegisterDataHandler(RedDot4Task);
                    break;
                case DataType.HEROS:
                case DataType.HERO_FRAGMENTS:
                    RegisterDataHandler(RedDot4Hero);
                    break;

                case DataType.RALLY_TASKS:
                    RegisterDataHandler(SetTroops);
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.UNION:
                    RegisterDataHandler(SetUnion);
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.UNION_APPLYS:
                case DataType.REINFORCE_TASKS:
                case DataType.USER_UNION_GIFTS:
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.UNION_HELPS:
                    RegisterDataHandler(SetUnionHelps);
                    RegisterDataHandler(RedDot4Alliance);
                    break;

                case DataType.MARQUEES:
                    RegisterDataHandler(CheckGameNotice);
                    break;
                case DataType.USER_LEADER_BUFFS:
                    RegisterDataHandler(SetStaminaLimit);
                    break;
                case DataType.WALL_STATE:
                    // Unlike the other cases, this calls RoleCommon directly instead of going
                    // through RegisterDataHandler.
                    RoleCommon.Inst.CheckBeatedToFlyInUIView();
                    break;
                case DataType.COMMON_EVENTS:
                case DataType.EVENT_AWARD_LOGS:
                    RegisterDataHandler(RefreshActivityBtn);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }   
        }

        /// <summary>
        /// Parameterless form for RegisterDataHandler and BeforeData; the Params form matches the
        /// ALERT_CHANGE notification signature.
        /// </summary>
        private void CheckAlert()
        {
            CheckAlert((Params) null);
        }

        private void CheckAlert(Params _params)
        {
            AlertData alertData = RoleCommon.Inst.CheckAlert();
            List<AlertInfo> alertInfos = UICommon.Inst.GetAlertInfos();
            // An enemy alert selects the "negative" alert page. The tower button is visible only
            // when alertCount is above 0, and its badge reads the count through a closure over
            // this alertData.
            if (alertData.alertCount > 0 || alertData.hasEnemyAlert)
            {
                if (alertData.hasEnemyAlert)
                {
                    UI.alert.selectedPage = "negative";
                }
                else
                {
                    UI.alert.selectedPage = "none";
                }
                if (alertData.alertCount > 0)
                {
                    UI.towerBtn.visible = true;
                    UIManager.Badge(UI.towerBtn, () => alertData.alertCount);
                }
                else
                {
                    UI.towerBtn.visible = false;
                }
            }
            else
            {
                UI.alert.selectedPage = "none";
                UI.towerBtn.visible = false;
            }
        }

        /// <summary>
        /// Runs on LAZY_LOGIN_COMPLETE to redraw the chat and the alert, mail and alliance
        /// indicators from data that arrives after login.
        /// </summary>
        private void RefreshLazyLoginData(Params _params = null)
        {
            UI.chatCom.RefreshUI();
            CheckAlert();
            RedDot4Mail();
            RedDot4Alliance();
        }

        public void UpdateLazyNotifyData()
        {
            RedDot4Mail();
            RedDot4Alliance();
        }

        /// <summary>
        /// Counts of 100 or more show "99+": 99 unread shows "99", 100 shows "99+", and 0 switches
        /// to the no-tip page.
        /// </summary>
        private void RedDot4Mail()
        {
            int unread = LocalCache.Inst.TotalUnreadMails();
            if (unread > 0)
            {
                UI.menu.mailBtn.tipControl.SetSelectedPage("number");
                UI.menu.mailBtn.numberTip.title = unread >= 100 ? "99+" : unread.ToString();
            }
            else
            {
                UI.menu.mailBtn.tipControl.SetSelectedPage("noTip");
            }
        }

        /// <summary>
        /// Maps the notification's backgroundOption to the controller page of the same name; any
        /// other value leaves the current page unchanged.
        /// </summary>
        private void SetBackground(Params _params)
        {
            BackgroundOption option = (BackgroundOption) _params.GetObject("backgroundOption");
            switch (option)
            {
                case BackgroundOption.NORMAL:
                    UI.background.selectedPage = "normal";
                    break;
                case BackgroundOption.DIAMOND:
                    UI.background.selectedPage = "diamond";
                    break;
                case BackgroundOption.WINDOW:
                    UI.background.selectedPage = "window";
                    break;
                case BackgroundOption.RESOURCE:
                    UI.background.selectedPage = "resource";
                    break;
                case BackgroundOption.NONE:
                    UI.background.selectedPage = "none";
                    break;
                case BackgroundOption.MOVING:
                    UI.background.selectedPage = "moving";
                    break;
            }
        }

        /// <summary>
        /// Does nothing when no rally task owns the troop. Otherwise it fetches the rally's troops
        /// and, on a 0 code with data, has them jump onto the map from initiateXy.
        /// </summary>
        public void CreateRllayMarchingTroop(int troopsId, int initiateXy)
        {
            nornera.proto.RallyTask task = Data.Inst.RallyTaskByTroopsId(troopsId);
            if (task != null)
            {
                GetRallyTroopsReq request = new GetRallyTroopsReq
                {
                    rallyId = task.id
                };
                HandleProcess(MsgId.ID_GET_RALLY_TROOPS, ProtoUtils.ToArray(request),
                    delegate (byte[] pbByteArray)
                {
                    GetRallyTroopsResp response = ProtoUtils.ParseFrom<GetRallyTroopsResp>(pbByteArray);
                    if (response.code == 0)
                    {
                        if (response.troopsDatas != null)
                        {
                            WorldCommon.Inst.TroopsJumpToMap(troopsId, initiateXy, response.troopsDatas, true);
                        }
                    }
                    else
                    {
                        ReportNetError(response.code);
                    }
                });
            }
        }

        /// <summary>
        /// base.BeforeData runs first, then the observers are registered and CheckAlert runs once
        /// so the alert tower is correct before any notification arrives.
        /// </summary>
        protected override void BeforeData()
        {
            base.BeforeData();

            MusicUtils.SetButtonSound(UI.challengeBtn, "start_march", false);
            SetStrokColor();
            GameNotification.Inst.AddObserver(NotificationType.LONG_TIME_IDLE, FingerTip);
            (UI.staminaIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.StaminaId);
            GameNotification.Inst.AddObserver(NotificationType.MAIN_BACKGROUND, SetBackground);
            GameNotification.Inst.AddObserver(NotificationType.ALERT_CHANGE, CheckAlert);
            GameNotification.Inst.AddObserver(NotificationType.LAZY_LOGIN_COMPLETE, RefreshLazyLoginData);
            GameNotification.Inst.AddObserver(NotificationType.SET_CENTER_POS, SetCurrentPosition);
            CheckAlert();
            UI.sceneSwitchButton.placeControl.SetSelectedPage("cityOut");

            UI.chatCom.Init();

            // The overlay and its click handlers are built only on the first call, but it is added
            // to GRoot and made full screen on every call.
            if (uiLocationDistance == null)
            {
                uiLocationDistance = UILocationDistance.CreateInstance();

                uiLocationDistance.distanceXy.onClick.Set(delegate (EventContext context)
                {
                    if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                    UIManager.OpenWindow<world.SearchView>();
                });
                RegisterOpenWindow<world.BookmarkDetailView>(uiLocationDistance.favouriteMark);
                uiLocationDistance.distanceArrow.onClick.Set(delegate (EventContext context)
                {
                    if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) return;
                    ObjectUtils.WorldSceneLogic().CameraPosition(Data.Inst.City.xy, true);
                });
            }
            GRoot.inst.AddChild(uiLocationDistance);
            uiLocationDistance.MakeFullScreen();

            // The level-up spine is created hidden, and the null check covers the case where
            // AddSpine2UI returns nothing.
            userUpgradeWrapper = SpineManager.Inst.AddSpine2UI(UI.headInfo.upgradeEffect, "Spines/LevelUpgrade/Talent", 70 * Vector3.one, new Vector3(54, -54, 1000));
            if (userUpgradeWrapper != null) userUpgradeWrapper.wrapTarget.SetActive(false);
        }

        /// <summary>
        /// Lets other code stop the overlay from taking touches, for example while something covers
        /// the map.
        /// </summary>
        public void LDTouchabel(bool touchable)
        {
            uiLocationDistance.touchable = touchable;
        }

        /// <summary>
        /// Shows the back-to-city finger tip only when no other view is open. The param exists so
        /// the method fits the LONG_TIME_IDLE observer signature.
        /// </summary>
        private void FingerTip(Params param=null)
        {
            if (manager.UIManager.Inst.HasOpenedView()) return;
            UICommon.Inst.FingerTipShow(UI, UI.sceneSwitchButton, LocaleText(LocaleKey.IdleTip_backCity),
                Direct.UP);
        }

        /// <summary>
        /// Removes each observer added in BeforeData and clears any idle finger tip still showing.
        /// The overlay lives under GRoot and not under this view, so it is removed and disposed
        /// here.
        /// </summary>
        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(SetBackground);
            GameNotification.Inst.RemoveObserver(CheckAlert);
            GameNotification.Inst.RemoveObserver(RefreshLazyLoginData);
            GameNotification.Inst.RemoveObserver(SetCurrentPosition);
            GameNotification.Inst.RemoveObserver(FingerTip);
            UICommon.Inst.ClearIdleFingerTip();
            RemoveObserver();
            if (uiLocationDistance != null)
            {
                GRoot.inst.RemoveChild(uiLocationDistance);
                uiLocationDistance.Dispose();
            }
        }
    }
}
