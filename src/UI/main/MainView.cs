/*
 * Runs the main HUD, which shows the player header, resource counters, build queues, the
 * recommended task, the alert, activity, shop and boost icons, the NPC helper and chat. Handle
 * wires the button clicks. BeforeData does the one-time setup and subscribes to game
 * notifications. SetData fills every widget from the shared Data and Config singletons.
 * HandleDataChange sends each changed data type to a narrower refresher, and TimeProgress advances
 * the countdowns held in the end-time fields. BeforeData must run before SetData and the clicks,
 * because it creates userUpgradeWrapper and _taskClaimPos, which those later read.
 */
using UnityEngine;
using nornera.proto;
using FairyGUI;
using config;
using data;
using System;
using FairyGUI.Utils;
using System.Collections.Generic;
using DG.Tweening;

namespace UI.main
{
    /// <summary>
    /// Each UI member comes from the UIMain component that InitUI casts out of the scene's UIPanel.
    /// The fields below carry state between the data refreshers and the per-tick TimeProgress.
    /// </summary>
    public class MainView : BaseView<UIMain>
    {
        /// <summary>
        /// Config entry of the task shown in the recommend panel. It is refreshed by
        /// findRecommendTask and is null when nothing is recommended, which hides the panel.
        /// </summary>
        private config.Task recommendTask;
        /// <summary>
        /// UTC seconds when the first active city boost ends, or 0 when none is active. While it is
        /// above 0, TimeProgress counts it down.
        /// </summary>
        private int cityBoostEndTime;
        /// <summary>
        /// UTC seconds at which the shown event starts (if upcoming) or ends (if running). 0 stops
        /// the countdown in TimeProgress.
        /// </summary>
        private int activityEndTime;
        /// <summary>
        /// Passed by ref to RoleCommon.RedDot4CdTask, so the task red dot can both read and update
        /// it across ticks. RedDot4Task recomputes it from QuestCommon.
        /// </summary>
        private bool lordTaskFinish = false;
        /// <summary>
        /// Root-space centre of the recommend panel's rightFlag, set once in BeforeData. It is sent
        /// as the "flyPos" of a task award claim.
        /// </summary>
        private Vector2 _taskClaimPos = Vector2.zero;
        /// <summary>
        /// Level-up spine effect created in BeforeData and started hidden. It is handed to
        /// RoleCommon.SetUserInfo on every SetUser.
        /// </summary>
        private GoWrapper userUpgradeWrapper;
        /// <summary>
        /// True only until the first SetUser call, which lets SetUserInfo tell the first fill apart
        /// from later updates.
        /// </summary>
        private bool initUserInfo = true;
        /// <summary>
        /// Id of the NPC tip the helper is currently pointing at. An empty string means no pending
        /// tip. It decides whether the helper's tip page is "true" or "false".
        /// </summary>
        private String npcTipIdTodo = String.Empty;
        /// <summary>
        /// Tip ids to recheck, written by HandleDataChange just before it registers
        /// CheckNpcGuiderChange, which reads them when it runs.
        /// </summary>
        private string[] changeNpcTipArr;

        public MainView() { }

        /// <summary>
        /// Looks up the scene object named "UIPanel" and casts its FairyGUI component to UIMain.
        /// The scene must contain that object, or GetComponent is called on null.
        /// </summary>
        protected override UIMain InitUI()
        {
            var go = GameObject.Find("UIPanel");
            UIPanel panel = go.GetComponent<UIPanel>();
            return (UIMain)(object)panel.ui;
        }

        /// <summary>
        /// Every click handler below first asks MultiTouchCheck about the input event and does
        /// nothing when it reports true, so one tap cannot fire two buttons.
        /// </summary>
        protected override void Handle()
        {
            this.RegisterOpenWindow<TestWinView>(this.UI.testButton);
            global::UI.role.RoleCommon.Inst.SetBottomMenuHandle(this.UI.menu);
            this.UI.sceneSwitchButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UICommon.Inst.GotoMap(-1);
            });
            this.UI.headInfo.userIcon.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                MusicUtils.PlayDefaultSound();

                UIManager.OpenFull<role.MainRoleView>();
            });

            this.UI.headInfo.nobilityButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenFull<nobility.MainNobilityView>();
            });

            this.UI.boostButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenFull<CityBuffView>(new Params());
            });

            this.RegisterOpenFull<union.UnionHelpView>(this.UI.unionHelpBtn);

            // All five resource buttons open ResourceView. Each passes its own resource id under
            // "resId", which lets the view tell which resource was tapped.
            Params foodParams = new Params();
            foodParams.Add("resId", Config.Inst.ResourceIds.FoodId);
            this.RegisterOpenFull<ResourceView>(this.UI.foodButton, foodParams);
            Params woodParams = new Params();
            woodParams.Add("resId", Config.Inst.ResourceIds.WoodId);
            this.RegisterOpenFull<ResourceView>(this.UI.woodButton, woodParams);
            Params rockParams = new Params();
            rockParams.Add("resId", Config.Inst.ResourceIds.RockId);
            this.RegisterOpenFull<ResourceView>(this.UI.rockButton, rockParams);
            Params ironParams = new Params();
            ironParams.Add("resId", Config.Inst.ResourceIds.IronId);
            this.RegisterOpenFull<ResourceView>(this.UI.ironButton, ironParams);
            Params crystalParams = new Params();
            crystalParams.Add("resId", Config.Inst.ResourceIds.CrystalId);
            this.RegisterOpenFull<ResourceView>(this.UI.crystalButton, crystalParams);

            // Styles the resource and diamond text once the buttons exist.
            SetStrokColor();

            // When the recommended task already has a claimable server task, the tap claims its
            // award. Otherwise it jumps to wherever the task is done. The idle finger tip is
            // cleared either way.
            this.UI.recommendTask.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                nornera.proto.Task tempTask = quest.QuestCommon.Inst.GetClaimTask(recommendTask);
                if (tempTask == null)
                {
                    quest.JumpAssist.Inst.TaskJump(recommendTask);
                } else
                {
                    // The award request carries the claimed task together with _taskClaimPos, the
                    // precomputed root position of the rightFlag, as "flyPos".
                    CommandType cmd = CommandType.GET_TASK_AWARD;

                    Params param = new Params();
                    param.Add("task", tempTask);
                    param.Add("flyPos", _taskClaimPos);
                    SendCommand(cmd, param);

                    Vector2 defPos = this.UI.recommendTask.LocalToRoot(Vector2.zero, GRoot.inst);
                    defPos.x += 40;
                    defPos.y += 40;
                }
                UICommon.Inst.ClearIdleFingerTip();
            });

            this.UI.npcGuider.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenFull<NpcGuilderView>();
            });

            this.RegisterOpenFull<watchtower.EnemyAlertView>(this.UI.towerBtn);

            // Opens the rescue window and plays the reward sound straight away, then asks the
            // server to collect the relief resources.
            this.UI.reliefSupply.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenWindow<components.RescueThingView>();
                MusicUtils.PlaySound("get_reward");
                CollectReliefResourceReq req = new CollectReliefResourceReq();
                this.HandleProcess((short)MsgId.ID_COLLECT_RELIEF_RESOURCE, req.ToArray<CollectReliefResourceReq>(), (byte[] pbByteArray) =>
                {
                    GetPrisonerATKRateResp resp = ProtoUtils.ParseFrom<GetPrisonerATKRateResp>(pbByteArray);
                    // A response code of 0 hides the relief button. Any other code is passed to
                    // ReportNetError and the button stays visible.
                    if (resp.code == 0)
                    {
                        UI.reliefSupply.visible = false;
                    }  else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });

            this.UI.activityBtn.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenFull<activity.ActivityView>();
            });

            this.UI.headInfo.vipButton.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UIManager.OpenFull<vip.MainVipView>();
            });

            // Closing the game notice only hides it. CheckGameNotice can rebuild and scroll it
            // again on a later refresh.
            this.UI.gameNotice.closeBtn.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                this.UI.gameNotice.visible = false;
            });

            this.UI.challengeBtn.onClick.Set((context) =>
            {
                if (UICommon.Inst.MultiTouchCheck(context.inputEvent))
                    return;
                UICommon.Inst.GotoChallenge(true);
            });
        }

        /// <summary>
        /// Applies a bold, 2-pixel black outline to the resource counters and the diamond count, so
        /// they read on any background. It also halves the opacity of the relief label's existing
        /// stroke colour.
        /// </summary>
        private void SetStrokColor()
        {
            string[] resIds = new string[]{
                Config.Inst.ResourceIds.FoodId,
                Config.Inst.ResourceIds.WoodId,
                Config.Inst.ResourceIds.RockId,
                Config.Inst.ResourceIds.IronId,
                Config.Inst.ResourceIds.CrystalId,
            };
            int index = 0;
            foreach (GComponent resButton in new GComponent[]{
                this.UI.foodButton,
                this.UI.woodButton,
                this.UI.rockButton,
                this.UI.ironButton,
                this.UI.crystalButton,
            })
            {
                // Each resource button nests its text two levels deep: child "title" is a
                // component whose own child "title" is the text field.
                GTextField lable = resButton.GetChild("title").asCom.GetChild("title").asTextField;
                lable.textFormat.bold = true;
                lable.stroke = 2;
                lable.strokeColor = new Color(0, 0, 0);

                index++;
            }
            // The diamond counter's text sits under child "number" rather than "title".
            GTextField goldLabel = UI.diamondLabel.GetChild("number").asCom.GetChild("title").asTextField;
            goldLabel.textFormat.bold = true;
            goldLabel.stroke = 2;
            goldLabel.strokeColor = new Color(0, 0, 0);

            GTextField reliefLabel = UI.reliefSupply.GetChild("title").asTextField;
            // Only the alpha of the relief label's current stroke colour changes. Its RGB is kept
            // and set to 0.5 alpha.
            if (reliefLabel != null)
            {
                Color c = reliefLabel.strokeColor;
                c.a = 0.5f;
                reliefLabel.strokeColor = c;
            }
        }

        /// <summary>
        /// Notification handler that switches the background controller to the page named after the
        /// "backgroundOption" value in the params. An option with no case leaves the current page
        /// as it is.
        /// </summary>
        private void SetBackground(Params _params)
        {
            switch ((BackgroundOption)_params.GetObject("backgroundOption"))
            {
                case BackgroundOption.NORMAL:
                    UI.background.selectedPage = "normal";
                    break;
                case BackgroundOption.BUILD:
                    UI.background.selectedPage = "build";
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
        /// One-time setup that runs before the first data fill. It subscribes to five
        /// notifications, which Dispose removes again. It attaches the spine animations and
        /// computes _taskClaimPos.
        /// </summary>
        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.challengeBtn, "start_march", false);
            this.UI.testButton.visible = false;
            this.UI.background.selectedPage = "normal";
            GameNotification.Inst.AddObserver(NotificationType.MAIN_BACKGROUND, SetBackground);
            GameNotification.Inst.AddObserver(NotificationType.ALERT_CHANGE, CheckAlert);
            GameNotification.Inst.AddObserver(NotificationType.LAZY_LOGIN_COMPLETE, RefreshLazyLoginData);
            GameNotification.Inst.AddObserver(NotificationType.ACTION_RES_FLY, ResFly);
            GameNotification.Inst.AddObserver(NotificationType.LONG_TIME_IDLE, FingerTip);
            // Sets the alert controller and tower button before any data change arrives.
            CheckAlert();
            UI.extraBuildingQueue.isExtraQueue = true;
            UI.extraBuildingQueue.SetExtraQueue();

            SpineManager.Inst.AddSpine2UI(this.UI.npcGuider.holder, "Spines/Npc/NpcHelper", 99 * Vector3.one, new Vector3(54.3f, -54.5f, 1000));
            // A first full pass over every NPC tip, since checkAll is true.
            CheckNpcGuiderVisiable(true);
            this.UI.reliefSupply.visible = HasReliefResource();
            GGraph node3 = this.UI.reliefSupply.GetChild("n3").asGraph;
            SpineManager.Inst.AddSpine2UI(node3, "Spines/ReliefGoods", new Vector3(40f, 40f, 40), new Vector3(39f, -35f, 1000f));

            // The level-up effect is hidden right after creation, and nothing here shows it. It is
            // only passed on to SetUserInfo. The null check covers the case where AddSpine2UI
            // returns no wrapper.
            this.userUpgradeWrapper = SpineManager.Inst.AddSpine2UI(this.UI.headInfo.upgradeEffect, "Spines/LevelUpgrade/Talent", 70 * Vector3.one, new Vector3(54, -54, 1000));
            if (userUpgradeWrapper != null)
            {
                userUpgradeWrapper.wrapTarget.SetActive(false);
            }
            this.UI.chatCom.Init();
            // Converts the rightFlag's position inside the recommend panel to root coordinates and
            // then adds half its size to reach its centre. For example, a flag at local (200,10)
            // of size 40x40 in a panel whose origin sits at root (100,300) gives
            // (300,310)+(20,20)=(320,330).
            _taskClaimPos = this.UI.recommendTask.LocalToRoot(this.UI.recommendTask.rightFlag.xy, null);
            _taskClaimPos.x += this.UI.recommendTask.rightFlag.width / 2;
            _taskClaimPos.y += this.UI.recommendTask.rightFlag.height / 2;
        }
        /// <summary>
        /// Idle-timeout handler. It points a finger at the recommend task's go button, but only
        /// when no other view is open and the panel sits more than 20 units from the left edge.
        /// </summary>
        public void FingerTip(Params param = null)
        {
            if(!manager.UIManager.Inst.HasOpenedView() && this.UI.recommendTask.x > 20)
                UICommon.Inst.FingerTipShow(this.UI, this.UI.recommendTask.goBtn, LocaleText(LocaleKey.IdleTip_task), Direct.RIGHT);
        }
        /// <summary>
        /// True when relief data exists and at least one of its five resources or two speedup
        /// counts is positive. Missing data counts as nothing to collect.
        /// </summary>
        private bool HasReliefResource()
        {
            ReliefResource res = Data.Inst.ReliefResource;
            if (res == null)
            {
                return false;
            }
            return res.crystal > 0 ||
                res.food > 0 ||
                res.wood > 0 ||
                res.rock > 0 ||
                res.iron > 0 ||
                res.healSpeedupNumber > 0 ||
                res.trainSpeedupNumber > 0;
        }

        private void ResFly(Params _param = null)
        {
        }

        /// <summary>
        /// Reads alert state from RoleCommon. The "negative" alert page shows only for an enemy
        /// alert. The tower button shows, with a badge, only when alertCount is above 0. Both are
        /// reset when neither condition holds.
        /// </summary>
        private void CheckAlert(Params _params = null)
        {
            UI.role.AlertData alertData = global::UI.role.RoleCommon.Inst.CheckAlert();
            List<AlertInfo> _alertInfos = UICommon.Inst.GetAlertInfos();

            if ((alertData.alertCount > 0 || alertData.hasEnemyAlert))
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
                    // The badge is given a lambda over alertData, which captures the count read in
                    // this call.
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
        /// Pushes header and diamond data through RoleCommon. It then clears initUserInfo, so only
        /// the very first call passes true.
        /// </summary>
        public void SetUser()
        {
            global::UI.role.RoleCommon.Inst.SetUserInfo(UI.headInfo, UI.diamondLabel, userUpgradeWrapper, initUserInfo);
            initUserInfo = false;
        }
        /// <summary>
        /// Handler for RELIEF_RESOURCE changes. It shows the relief button exactly when
        /// HasReliefResource finds something to collect.
        /// </summary>
        private void ReliefResChange()
        {
            this.UI.reliefSupply.visible = HasReliefResource();
        }
        /// <summary>
        /// Maps the leader state to the icon's role page. The two wait states, COULD_KILL and
        /// POISONING, show "prisoner". KILLED shows "die". Every other state shows "normal".
        /// </summary>
        private void SetUserRole()
        {
            var userIcon = this.UI.headInfo.userIcon as UIPlayerIcon;
            userIcon.InitSelf();
            UserRole.LeaderState state = Data.Inst.UserRole.leaderState;
            if (state == UserRole.LeaderState.LEADER_STATE_KILL_WAIT || state == UserRole.LeaderState.LEADER_STATE_COULD_KILL
                || state == UserRole.LeaderState.LEADER_STATE_ESCAPE_WAIT || state == UserRole.LeaderState.LEADER_STATE_POISONING)
            {
                userIcon.RoleState = "prisoner";
            }
            else if (state == UserRole.LeaderState.LEADER_STATE_KILLED)
            {
                userIcon.RoleState = "die";
            }
            else
            {
                userIcon.RoleState = "normal";
            }
        }

        /// <summary>
        /// Shows the total power formatted by GameUtils.FormatThousandNumber.
        /// </summary>
        private void SetUserPower()
        {
            UserPower userPower = Data.Inst.UserPower;
            this.UI.headInfo.powerValue.text = GameUtils.FormatThousandNumber(userPower.power);
        }

        /// <summary>
        /// Writes the five city resource amounts into the button labels, then rechecks city boosts,
        /// since CITY changes route here.
        /// </summary>
        private void SetCity()
        {
            City city = Data.Inst.City;
            UIUitls.Set(this.UI.foodButton.GetChild("title").asLabel, city.food);
            UIUitls.Set(this.UI.woodButton.GetChild("title").asLabel, city.wood);
            UIUitls.Set(this.UI.rockButton.GetChild("title").asLabel, city.rock);
            UIUitls.Set(this.UI.ironButton.GetChild("title").asLabel, city.iron);
            UIUitls.Set(this.UI.crystalButton.GetChild("title").asLabel, city.crystal);

            CheckCityBoost();
        }

        /// <summary>
        /// When the player's union id differs from the cached one, the union chat channel is reset
        /// and the new id is cached. This means the reset happens once per union change, not on
        /// every union update.
        /// </summary>
        private void SetUnion()
        {
            if (data.LocalCache.Inst.CacheUnionId != Data.Inst.Union.unionId)
            {
                UI.chatCom.ResetChatData(ChatChannel.UNION);
                data.LocalCache.Inst.CacheUnionId = Data.Inst.Union.unionId;

            }
        }

        /// <summary>
        /// The help button shows only when the player has a union (Union data present and unionId
        /// above 0) and at least one ally help is listed.
        /// </summary>
        private void SetUnionHelps()
        {
            List<UnionHelp> helps = UnionCommon.Inst.GetAllyUnionHelps();
            bool flag = Data.Inst.Union != null && Data.Inst.User.unionId > 0 && helps.Count > 0;
            UI.unionHelpBtn.visible = flag;
            // The relief button is placed left of the help button. The gap is 104 units (96+8)
            // when the help button is visible and 2 units otherwise. For example, with
            // unionHelpBtn.x = 600 it lands at 496 or 598.
            UI.reliefSupply.x = flag ? (UI.unionHelpBtn.x - 96 - 8) : (UI.unionHelpBtn.x - Math.Abs(2));
            // The number tip follows the help count alone, so it is set even while the button is
            // hidden.
            if (helps.Count > 0)
            {
                UI.unionHelpBtn.tipControl.SetSelectedPage("number");
                UI.unionHelpBtn.numberTip.text = helps.Count.ToString();
            }
            else
            {
                UI.unionHelpBtn.tipControl.SetSelectedPage("no");
            }
        }

        /// <summary>
        /// Runs every tick from TimeProgress. It marks the challenge button when the idle hero-soul
        /// reward is worth more than one hour of the current stage's hourly rate. It can also
        /// switch the NPC helper to the full-idle-reward tip.
        /// </summary>
        private void RedDot4Challenge()
        {
            bool mark = false;
            // Nothing is computed when idle collection has not started (start time 0) or its start
            // lies in the future.
            if (Data.Inst.UserChallengeLog.afkStartTime > 0 && GameUtils.NowUTC() >= Data.Inst.UserChallengeLog.afkStartTime)
            {
                int seconds = GameUtils.NowUTC() - Data.Inst.UserChallengeLog.afkStartTime;
                ChallengeStage currStage = Config.Inst.ChallengeStageHash[Data.Inst.UserChallengeLog.stage];
                // Soul gained since the start is the hourly stage rate prorated by elapsed
                // seconds, rounded, then passed through OtherBuff.AfkHeroSoul. For example, a rate
                // of 120 over 1800 s gives 60 before the buff.
                int afkHeroSoul = buff.OtherBuff.Inst.AfkHeroSoul(Mathf.RoundToInt(currStage.AfkHeroSoul * 1.0f / 3600 * seconds));
                // The stored soul plus the new soul is turned back into seconds of production at
                // the stage rate. For example, (80+60)/120*3600 = 4200, which is above 3600, so
                // the mark shows.
                float heroDuration = (Data.Inst.UserChallengeLog.afkHeroSoul + afkHeroSoul) * 1f / currStage.AfkHeroSoul * 3600;
                if (heroDuration > 3600)
                {
                    UI.challengeBtn.tipControl.SetSelectedPage("mark");
                    mark = true;
                }

                // Only when the helper is visible and shows no tip: the stored exp is turned into
                // seconds at the stage exp rate, and the elapsed seconds are added. If the total
                // reaches AfkAwardFullTime hours, the idle-award tip becomes the pending tip.
                if(this.UI.npcGuider.visible && this.UI.npcGuider.tipControl.selectedPage.Equals("false")){
                    float expDuration = Data.Inst.UserChallengeLog.afkExp / currStage.AfkExp * 3600f;
                    if (seconds + expDuration >= Config.Inst.Constants.AfkAwardFullTime * 3600)
                    {
                        npcTipIdTodo = Config.Inst.NPCTipIds.GetAFKAwardId;
                        this.UI.npcGuider.tipControl.selectedPage = "true";
                    }
                }
            }
            // Without a mark this call, the challenge tip is reset to "no", so a stale mark never
            // outlives its condition.
            if (!mark)
            {
                UI.challengeBtn.tipControl.SetSelectedPage("no");
            }
        }

        /// <summary>
        /// Runs on the LAZY_LOGIN_COMPLETE notification. It always refreshes chat, alerts, mail and
        /// alliance dots. Only when params are given does it read the "response" object, rebuild
        /// the shop list and maybe open the shop offer view.
        /// </summary>
        private void RefreshLazyLoginData(Params param = null)
        {
            this.UI.chatCom.RefreshUI();
            this.CheckAlert();
            this.RedDot4Mail();
            this.RedDot4Alliance();
            if (param != null)
            {
                nornera.proto.LazyLoginDataResp lazyLoginDataResp = param.GetObject("response") as nornera.proto.LazyLoginDataResp;
                ResetShopIcon(lazyLoginDataResp.stores);
                // Only the first shop entry, if one exists, is offered for automatic opening.
                UI.role.ShopData todoShopData = null;
                if (global::UI.role.RoleCommon.Inst.ShopDataList != null && global::UI.role.RoleCommon.Inst.ShopDataList.Count > 0)
                {
                    todoShopData = global::UI.role.RoleCommon.Inst.ShopDataList[0];
                }
                _checkOpenUIActively(lazyLoginDataResp.nobilityAwards, todoShopData);
            }
        }

        /// <summary>
        /// A non-null store list replaces RoleCommon's shop list with one ShopData per store. A
        /// null list keeps the current list. Either way the shop icon is redrawn, and SetData uses
        /// the null form just to redraw.
        /// </summary>
        public void ResetShopIcon(List<Store> stores)
        {
            if (stores != null)
            {
                List<UI.role.ShopData> list = new List<UI.role.ShopData>();
                foreach (Store store in stores)
                {
                    list.Add(new UI.role.ShopData(store));
                }
                global::UI.role.RoleCommon.Inst.ShopDataList = list;
            }
            global::UI.role.RoleCommon.Inst.ResetShopIcon((UIActivityIcon)(object)UI.shopBtn);
        }

        /// <summary>
        /// Opens the single-item shop view with the nobility awards attached, unless the castle's
        /// first building is below level 3, a guide is running, or the wall is destroyed. It
        /// indexes the first castle entry, so at least one castle building is expected.
        /// </summary>
        private void _checkOpenUIActively(List<ThingInfo> nobilityAwards, UI.role.ShopData shopData)
        {
            nornera.proto.Building building = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId)[0];
            if (building.level < 3) return;
            if (Guide.Inst.IsOpen) return;
            if (Data.Inst.WallState.state == WallState.StateType.STATE_DESTROYED) return;
            if (shopData != null)
            {
                Params _params = new Params();
                _params.Add("shopData", shopData);
                _params.Add("nobilityAwards", nobilityAwards);
                manager.UIManager.Inst.OpenFull<shop.ShopOneItemView>(_params);
            }
        }

        /// <summary>
        /// Refreshes just the mail and alliance dots, without the chat and alert work done by
        /// RefreshLazyLoginData.
        /// </summary>
        public void UpdateLazyNotifyData()
        {
            this.RedDot4Mail();
            this.RedDot4Alliance();
        }

        public void ShowFingerTip2Hero()
        {
            this.Finger(this.UI, UI.menu.heroBtn, Direct.LEFT);
        }

        /// <summary>
        /// Per-tick update. It advances chat time and both build queues. While an end time is set,
        /// it counts it down, and once it is reached it rebuilds the boost or activity icon, which
        /// resets or replaces that end time. It then reruns the task, challenge and shop checks.
        /// </summary>
        public override void TimeProgress()
        {
            this.UI.chatCom.SetServerTime();
            this.UI.defaultBuildingQueue.QueueProgress();
            this.UI.extraBuildingQueue.QueueProgress();
            if (this.cityBoostEndTime > 0)
            {
                // The remaining seconds are the end time minus the current UTC seconds. Zero or
                // less means the boost expired, so CheckCityBoost picks the next boost or clears
                // the end time to 0.
                int timeleft = cityBoostEndTime - GameUtils.NowUTC();
                if (timeleft > 0)
                {
                    (this.UI.boostButton as UICityBufIcon).TimeTick(timeleft);
                }
                else
                {
                    CheckCityBoost();
                }
            }
            if (this.activityEndTime > 0)
            {
                int timeleft = activityEndTime - GameUtils.NowUTC();
                if (timeleft > 0)
                {
                    (this.UI.activityBtn as UIActivityIcon).SetLeftTime(GameUtils.FormatLeftTime(timeleft));
                }
                else
                {
                    RefreshActivityBtn();
                }
            }
            RedDot4CdTask();
            RedDot4Challenge();
            global::UI.role.RoleCommon.Inst.CheckRecommendShopIconTimeTick((UIActivityIcon)(object)UI.shopBtn);
            global::UI.role.RoleCommon.Inst.ShopDataListTimeTick();
        }

        /// <summary>
        /// The red dot logic lives in RoleCommon. This view only supplies the menu and the shared
        /// lordTaskFinish flag.
        /// </summary>
        private void RedDot4CdTask()
        {
            global::UI.role.RoleCommon.Inst.RedDot4CdTask(this.UI.menu, ref lordTaskFinish);
        }

        private void RedDot4Hero()
        {
            global::UI.role.RoleCommon.Inst.RedDot4Hero(this.UI.menu);

        }

        private void RedDot4Mail()
        {
            // More than 99 unread mails show as "99+". For example, 100 shows "99+" and 99 shows
            // "99". With no unread mail the tip page is "noTip".
            int count = LocalCache.Inst.TotalUnreadMails();
            if (count > 0)
            {
                UI.menu.mailBtn.tipControl.SetSelectedPage("number");
                UI.menu.mailBtn.numberTip.title = count >= 100 ? "99+" : count.ToString() ;
            }
            else
            {
                UI.menu.mailBtn.tipControl.SetSelectedPage("noTip");
            }
        }


        /// <summary>
        /// Recomputes whether any lord task is finished before refreshing the dot, unlike the
        /// per-tick RedDot4CdTask, which reuses the stored flag.
        /// </summary>
        public void RedDot4Task()
        {
            lordTaskFinish = quest.QuestCommon.Inst.IsContainFinished();
            RedDot4CdTask();
        }


        public void RedDot4Alliance()
        {
            global::UI.role.RoleCommon.Inst.RedDot4Alliance(this.UI.menu);
        }

        private void findRecommendTask()
        {
            recommendTask = quest.QuestCommon.Inst.GetRecommendTask();
        }

        /// <summary>
        /// Rebuilds the recommend panel. change records whether it was already showing "claim"
        /// before it is reset to "go". This way the fill animation plays only when a task newly
        /// becomes claimable.
        /// </summary>
        public void SetRecommendTask()
        {
            bool change = UI.recommendTask.stateControl.selectedPage == "claim";
            UI.recommendTask.stateControl.SetSelectedPage("go");
            findRecommendTask();
            if (recommendTask != null)
            {
                UI.recommendTask.visible = true;
                nornera.proto.Task tempTask = quest.QuestCommon.Inst.GetClaimTask(recommendTask);
                if (tempTask != null)
                {
                    UI.recommendTask.stateControl.SetSelectedPage("claim");
                    // The animation starts only from a full flag. It drops the fill to 0.1 and
                    // tweens it linearly back to 1 over 0.3 s, copying each tweened value into
                    // fillAmount.
                    if (!change && UI.recommendTask.rightFlag.fillAmount == 1)
                    {
                        float amount = 0.1f;
                        UI.recommendTask.rightFlag.fillAmount = 0.1f;
                        DOTween.To(() => { return amount; }, (x) => { amount = x; }, 1, 0.3f).SetEase(Ease.Linear).OnUpdate(() =>
                         {
                             UI.recommendTask.rightFlag.fillAmount = amount;
                         });
                    }
                }
                UIUitls.Set(UI.recommendTask.taskTxt, quest.QuestCommon.Inst.GetTaskTitle(recommendTask));
            }
            else
            {
                // With no recommended task the panel is hidden until a later refresh finds one.
                UI.recommendTask.visible = false;
            }
        }

        /// <summary>
        /// Full refresh of every widget from current data. It is also the fallback in
        /// HandleDataChange for any type without its own case.
        /// </summary>
        protected override void SetData()
        {
            SetUser();
            SetUserRole();
            SetUserPower();
            SetCity();
            SetUnionHelps();
            SetBuildingQueue();
            SetRecommendTask();
            RedDot4Task();
            RedDot4Hero();
            RedDot4Alliance();
            RedDot4Mail();
            RefreshActivityBtn();
            CheckGameNotice();
            // Null keeps the cached shop list and only redraws the shop icon.
            ResetShopIcon(null);
            global::UI.role.RoleCommon.Inst.CheckBeatedToFlyInUIView();
        }

        private void CheckGameNotice()
        {
            global::UI.role.RoleCommon.Inst.ConstructGameNotice();
            UI.gameNotice.StartScroll();
        }

        /// <summary>
        /// Picks the upgrading building for each queue and hands it to that queue widget. If
        /// several buildings match one queue, the last one in the list wins. A queue with no match
        /// gets null.
        /// </summary>
        private void SetBuildingQueue()
        {
            List<nornera.proto.Building> building = data.Data.Inst.Buildings.FindAll((dataBuilding) =>
            {
                return dataBuilding.state == nornera.proto.Building.BuildingState.STATE_UPGRADING;
            });

            nornera.proto.Building building0 = null;
            nornera.proto.Building building1 = null;
            for (int i = 0; i < building.Count; i++)
            {
                if (building[i].queue == nornera.proto.Building.BuildingQueue.QUEUE_DEFAULT)
                {
                    building0 = building[i];
                }
                else if (building[i].queue == nornera.proto.Building.BuildingQueue.QUEUE_EXTRA)
                {
                    building1 = building[i];
                }
            }
            this.UI.defaultBuildingQueue.InitWithBuilding(building0);
            this.UI.extraBuildingQueue.InitWithBuilding(building1);
            RefreshActivityBtn();
        }

        /// <summary>
        /// Rechecks only the tips named in changeNpcTipArr, and does nothing when the array is
        /// unset or empty.
        /// </summary>
        private void CheckNpcGuiderChange()
        {
            if (changeNpcTipArr == null || changeNpcTipArr.Length <= 0) return;
            CheckNpcGuiderVisiable(false, changeNpcTipArr);
        }

        /// <summary>
        /// Shows the NPC helper once the castle reaches ShowNPCTipCastleLevel and chooses the
        /// pending tip. A full check, or having no pending tip, asks RoleCommon afresh. Otherwise
        /// the pending tip is re-evaluated only if its id is among npcTipIds. In that case it asks
        /// again with the third argument true if the first answer is empty, and keeps it unchanged
        /// when its id is not listed.
        /// </summary>
        public void CheckNpcGuiderVisiable(bool checkAll = false, params String[] npcTipIds)
        {
            int maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            UI.npcGuider.visible = maxLevel >= Config.Inst.Constants.ShowNPCTipCastleLevel;
            if (UI.npcGuider.visible)
            {
                if (checkAll)
                {
                    npcTipIdTodo = global::UI.role.RoleCommon.Inst.NpcTipWaitToDo(checkAll, false, npcTipIds);
                }
                else if (String.IsNullOrEmpty(npcTipIdTodo))
                {
                    npcTipIdTodo = global::UI.role.RoleCommon.Inst.NpcTipWaitToDo(checkAll, false, npcTipIds);
                }
                else
                {
                    bool flag = false;
                    for (int i = 0; i < npcTipIds.Length; i++)
                    {
                        if (npcTipIds[i].Equals(npcTipIdTodo))
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        string temp = global::UI.role.RoleCommon.Inst.NpcTipWaitToDo(checkAll, false, npcTipIds);
                        if (String.IsNullOrEmpty(temp))
                        {
                            npcTipIdTodo = global::UI.role.RoleCommon.Inst.NpcTipWaitToDo(checkAll, true, npcTipIds);
                        }
                        else
                        {
                            npcTipIdTodo = temp;
                        }
                    }
                }
                // bool.ToString gives "True" or "False". Lowercasing it turns that into the
                // controller's "true" and "false" page names.
                this.UI.npcGuider.tipControl.selectedPage = (!String.IsNullOrEmpty(npcTipIdTodo)).ToString().ToLower();
            }
            else
            {
                // A hidden helper has no pending tip, so the next visible check starts fresh.
                npcTipIdTodo = String.Empty;
            }
        }

        /// <summary>
        /// The activity button stays hidden below the castle level that unlocks events. Otherwise
        /// it shows the event with the shortest valid timer, falling back to the first valid
        /// special event. In the fallback case it hides the time group, because there is no
        /// deadline to count.
        /// </summary>
        private void RefreshActivityBtn()
        {
            int maxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            int miniLevel = config.Config.Inst.CastleUnlockHash[config.Config.Inst.CastleUnlockIds.OpenEventsId].UnlockLevel;
            if (maxLevel < miniLevel)
            {
                UI.activityBtn.visible = false;
                activityEndTime = 0;
                return;
            }
            CommonEvent commonEvent = ActivityCommon.Inst.GetMainShortestValidEvent();
            List<string> commonIds = ActivityCommon.Inst.GetValidSpecialEvents();

            UI.activityBtn.visible = commonEvent != null || commonIds.Count > 0;
            if (!UI.activityBtn.visible)
            {
                activityEndTime = 0;
                return;
            }
            var eventIcon = UI.activityBtn as UIActivityIcon;
            if (commonEvent != null)
            {
                eventIcon.InitWithActivityId(commonEvent.eid);
                // An upcoming event counts down to its start and is shown as "prepare". A running
                // one counts down to its end and is shown as "start".
                if (commonEvent.state == CommonEvent.EventState.STATE_UPCOMING)
                {
                    activityEndTime = commonEvent.startTime;
                    eventIcon.SetTimeState("prepare");
                }
                else
                {
                    activityEndTime = commonEvent.endTime;
                    eventIcon.SetTimeState("start");
                }
                // If the deadline has already passed, the countdown is cleared to 0 so
                // TimeProgress stops ticking it.
                int time = activityEndTime - GameUtils.NowUTC();
                if (time > 0)
                {
                    eventIcon.SetLeftTime(GameUtils.FormatLeftTime(time));
                }
                else
                {
                    activityEndTime = 0;
                    eventIcon.HideTimeGroup();
                }
            }
            else
            {
                activityEndTime = 0;
                if (commonIds.Count > 0)
                {
                    eventIcon.InitWithActivityId(commonIds[0]);
                    eventIcon.HideTimeGroup();
                }
            }
        }

        /// <summary>
        /// Shows the first entry from the city boost list. Its end time drives the countdown, and
        /// the tip gets the number of boosts plus the seconds left. An empty list restores the
        /// default icon and clears the end time to 0.
        /// </summary>
        private void CheckCityBoost()
        {
            List<CustomCityBoost> _temp = MainCommon.Inst.GetCityBoostEffectDic();
            if (_temp.Count > 0)
            {
                CustomCityBoost temp = _temp[0];
                (this.UI.boostButton as UICityBufIcon).InitIcon(temp.icon);
                cityBoostEndTime = temp.endtime;
                (this.UI.boostButton as UICityBufIcon).SetTip(_temp.Count, cityBoostEndTime - GameUtils.NowUTC());
            }
            else
            {
                (this.UI.boostButton as UICityBufIcon).SetCityBufDefaultIcon();
                cityBoostEndTime = 0;
            }
        }

        void ActiveExtraBuildingQueue()
        {
        }
        public void SetExtraBuildingQueue()
        {
            this.UI.extraBuildingQueue.SetExtraQueue();
        }

        public void ChatMsgNotify(ChatChannel channel, ChatMessage chatData)
        {
            UI.chatCom.AddMessageNotify(channel, chatData);
        }

        public void ShowDiamondLabel(bool visible)
        {
            this.UI.diamondLabel.visible = visible;
        }

        /// <summary>
        /// Data types whose changes reach HandleDataChange for this view.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.USER, DataType.USER_ROLE, DataType.USER_POWER, DataType.CITY,
                DataType.BUILDINGS, DataType.USER_PERSONAL_DATA, DataType.UNION, DataType.UNION_HELPS, DataType.TASKS,
                DataType.TIME_TASKS,DataType.TROOPSS, DataType.RALLY_TASKS, DataType.RELIEF_RESOURCE,
                DataType.USER_BUFF_TEMPORARYS,DataType.HEROS,DataType.HERO_FRAGMENTS, DataType.UNION_APPLYS, DataType.REINFORCE_TASKS,
                DataType.USER_PERSONAL_DATA, DataType.MARQUEES, DataType.TECHNOLOGYS,DataType.SOLDIER_RECRUITS,DataType.GOODSS,
                DataType.USER_TASK_STATISTICSS, DataType.USER_UNION_GIFTS,DataType.WALL_STATE, DataType.ARMORS,DataType.TALENTS,
                DataType.COMMON_EVENTS, DataType.EVENT_AWARD_LOGS, DataType.SOLDIERS, DataType.SOLDIER_HEALS, DataType.RESOURCE_PRODUCES,
                DataType.CITY_OFFICERS, DataType.USER_RESOURCE, DataType.HERO_CALL_LOG,DataType.USER_DONATION_LOG, DataType.MATERIALS
            };
        }

        /// <summary>
        /// Maps each changed data type to the refreshers it affects, which avoids a full SetData.
        /// Cases that recheck NPC tips first store the relevant tip ids in changeNpcTipArr, which
        /// CheckNpcGuiderChange reads when it runs.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.RELIEF_RESOURCE:
                    RegisterDataHandler(ReliefResChange);
                    break;
                case DataType.USER:
                    RegisterDataHandler(SetUser);
                    RegisterDataHandler(SetExtraBuildingQueue);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.TroopsQueueId,
                        Config.Inst.NPCTipIds.DonateUnionTechnologyId};
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.MATERIALS:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.ArmorUpgradeId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.ARMORS:
                    RegisterDataHandler(SetUser);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.ArmorUpgradeId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.USER_PERSONAL_DATA:
                case DataType.GOODSS:
                case DataType.TALENTS:
                    RegisterDataHandler(SetUser);
                    break;
                case DataType.USER_ROLE:
                    RegisterDataHandler(SetUserRole);
                    break;
                case DataType.USER_POWER:
                    RegisterDataHandler(SetUserPower);
                    break;
                case DataType.CITY:
                    RegisterDataHandler(SetCity);
                    RegisterDataHandler(SetExtraBuildingQueue);
                    break;
                case DataType.UNION:
                    RegisterDataHandler(SetUnion);
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.UNION_HELPS:
                    RegisterDataHandler(SetUnionHelps);
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.REINFORCE_TASKS:
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.RALLY_TASKS:
                    RegisterDataHandler(RedDot4Alliance);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.TroopsQueueId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.UNION_APPLYS:
                case DataType.USER_UNION_GIFTS:
                    RegisterDataHandler(RedDot4Alliance);
                    break;
                case DataType.TASKS:
                    RegisterDataHandler(SetRecommendTask);
                    RegisterDataHandler(ActiveExtraBuildingQueue);
                    RegisterDataHandler(RedDot4Task);
                    break;
                case DataType.TIME_TASKS:
                    RegisterDataHandler(RedDot4Task);
                    break;
                case DataType.BUILDINGS:
                    RegisterDataHandler(SetBuildingQueue);
                    RegisterDataHandler(SetRecommendTask);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.BuildingQueueId, Config.Inst.NPCTipIds.TechnologyQueueId,
                        Config.Inst.NPCTipIds.RecruitSoldierId, Config.Inst.NPCTipIds.ArmorUpgradeId, Config.Inst.NPCTipIds.GetSoldierId, Config.Inst.NPCTipIds.AppointHeroId, 
                    Config.Inst.NPCTipIds.HealWoundedSoldierId, Config.Inst.NPCTipIds.GetWoundedSoldierId};
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.TROOPSS:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.TroopsQueueId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.USER_BUFF_TEMPORARYS:
                    RegisterDataHandler(CheckCityBoost);
                    break;
                case DataType.HEROS:
                    RegisterDataHandler(RedDot4Hero);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.AppointHeroId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.HERO_FRAGMENTS:
                    RegisterDataHandler(RedDot4Hero);
                    break;
                case DataType.MARQUEES:
                    RegisterDataHandler(CheckGameNotice);
                    break;
                case DataType.SOLDIER_RECRUITS:
                    RegisterDataHandler(SetRecommendTask);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.GetSoldierId, Config.Inst.NPCTipIds.RecruitSoldierId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.TECHNOLOGYS:
                    RegisterDataHandler(SetRecommendTask);
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.TechnologyQueueId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.USER_TASK_STATISTICSS:
                    RegisterDataHandler(SetRecommendTask);
                    break;
                // Unlike the other cases, this calls RoleCommon directly instead of registering a
                // handler.
                case DataType.WALL_STATE:
                    global::UI.role.RoleCommon.Inst.CheckBeatedToFlyInUIView();
                    break;
                case DataType.COMMON_EVENTS:
                case DataType.EVENT_AWARD_LOGS:
                    RegisterDataHandler(RefreshActivityBtn);
                    break;
                case DataType.SOLDIERS:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.HealWoundedSoldierId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.SOLDIER_HEALS:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.HealWoundedSoldierId, Config.Inst.NPCTipIds.GetWoundedSoldierId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.RESOURCE_PRODUCES:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.GetResourceId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.CITY_OFFICERS:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.AppointHeroId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.USER_RESOURCE:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.StaminaFullId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.HERO_CALL_LOG:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.SummonHeroId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                case DataType.USER_DONATION_LOG:
                    changeNpcTipArr = new String[] { Config.Inst.NPCTipIds.DonateUnionTechnologyId };
                    RegisterDataHandler(CheckNpcGuiderChange);
                    break;
                // Any type without its own case triggers a complete SetData.
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }

        /// <summary>
        /// Removes the five notification observers added in BeforeData, clears any idle finger tip,
        /// and finally calls RemoveObserver for the rest.
        /// </summary>
        public override void Dispose()
        {
            GameNotification.Inst.RemoveObserver(SetBackground);
            GameNotification.Inst.RemoveObserver(CheckAlert);
            GameNotification.Inst.RemoveObserver(RefreshLazyLoginData);
            GameNotification.Inst.RemoveObserver(ResFly);
            GameNotification.Inst.RemoveObserver(FingerTip);
            UICommon.Inst.ClearIdleFingerTip();
            RemoveObserver();
        }
    }
}
