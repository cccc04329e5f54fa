/*
 * Home screen of the player's own union: header (name, power, language, badge, members, leader),
 * announcement with a translation toggle, castle panel, union coin count and number badges on the
 * feature buttons. Handle wires the buttons; BeforeData resets the Translation and static visuals.
 * SetData redraws everything from Data.Inst, then calls the help, castle, coin and badge helpers.
 * HandleDataChange maps each data type in DataInterests to the narrowest redraw. TimeProgress
 * counts down the castle state timer between redraws. Only the leader name and translations come
 * from network requests.
 */
using config;
using data;
using FairyGUI;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using UI.bag;
using UI.embassy;
using UI.mail;
using UI.mass;

namespace UI.union
{
    public class UnionHomeView : BaseView<UIUnionHome>
    {
        /// <summary>
        /// Holds the announcement's original text, cached translation and display flag across
        /// SetData calls; recreated in BeforeData.
        /// </summary>
        private Translation tra;

        protected override UIUnionHome InitUI()
        {
            return UIUnionHome.CreateInstance();
        }

        protected override void Handle()
        {
            // Restyles the tab titles whenever the tab controller changes.
            UI.tabControl.onChanged.Add(SetTypeTabStyle);
            RegisterOpenFull<UnionMemberView>(UI.memberButton, new Params());
            RegisterOpenFull<UnionManageView>(UI.manageButton, null);
            RegisterOpenFull<BagStoreView>(UI.shopButton, new Params("type", "unionShop"));
            RegisterOpenFull<UnionHelpView>(UI.speedHelpButton);
            RegisterOpenFull<UnionTechnologyView>(UI.technologyButton);
            RegisterOpenFull<UnionTaskView>(UI.taskButton);
            // Opens diplomacy, calls UnionDiplomacyRestZero on the local cache that
            // RedDot4HomeBtns reads, then redraws badges on whichever UnionHomeView UIManager
            // reports as open, if any.
            UI.diplomacyButton.onClick.Set(() => {
                UIManager.OpenFull<UnionDiplomacyView>(new Params());
                data.LocalCache.Inst.UnionDiplomacyRestZero();
                UnionHomeView selfView = UIManager.GetOpenedView<UnionHomeView>();
                if (selfView != null)
                {
                    selfView.RedDot4HomeBtns();
                }
            });

            RegisterOpenFull<UnionGiftView>(UI.giftButton);
            RegisterOpenFull<MassView>(UI.battleButton);
            // Union mail needs the SendUnionMailId privilege; the mail view opens with an empty
            // name and isUnion set.
            UI.messageButton.onClick.Add(() => {
                bool have = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.SendUnionMailId);
                if (!have)
                {
                    Tips(MessageKey.Union_privilege, GameTips.TIPSICON.ALERT);
                    return;
                }
                UIManager.OpenFull<WriteMailView>(new Params("name", string.Empty, "isUnion", true));
            });

            UI.translateButton.onClick.Set(() =>
            {
                // Same toggle as on the info screen: request a translation only when turning on
                // with none cached, otherwise just redraw.
                tra.showTranslation = !tra.showTranslation;
                if (tra.showTranslation)
                {
                    if (tra.translation == string.Empty)
                    {
                        Translate(tra, UI.translateButton.GetTransition("turn"));
                    }
                    else
                    {
                        SetData();
                    }
                }
                else
                {
                    SetData();
                }
            });
            UI.transportButton.onClick.Set(() =>
            {
                // When the troop task check fails, the member picker is not opened.
                if (!TroopsCommon.Inst.CheckTroopsTask(Troops.TroopTask.TASK_TRANSPORT)) return;
                UIManager.OpenFull<MemberView>(new Params("type", "transport"));
            });
            UI.reinforceButton.onClick.Set(() =>
            {
                if (!TroopsCommon.Inst.CheckTroopsTask(Troops.TroopTask.TASK_REINFORCE)) return;
                UIManager.OpenFull<MemberView>(new Params("type", "reinforce"));
            });
            UI.baseBtn.onClick.Set(() =>
            {
                // A missing castle or xy of 0 counts as not deployed.
                if (Data.Inst.UnionCastle == null || Data.Inst.UnionCastle.xy == 0)
                {
                    // Deploying needs all three: union power and member count at the configured
                    // minimums and the create-castle privilege; otherwise an alert shows both
                    // thresholds.
                    if (Data.Inst.Union.power >= Config.Inst.Constants.CreateUnionCastleNeedPower &&
                        Data.Inst.Union.member >= Config.Inst.Constants.CreateUnionCastleNeedMember &&
                        UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.CreateUnionCastleId))
                    {
                        UICommon.Inst.GotoMapDeploy(DeployType.DEPLOY_UNION_CASTLE);
                    }
                    else
                    {
                        Alert(MessageKey.UnionHome_deployCastle, null, GameUtils.FormatThousandNumber(Config.Inst.Constants.CreateUnionCastleNeedPower), Config.Inst.Constants.CreateUnionCastleNeedMember);
                    }
                }
                else
                {
                    // A deployed castle jumps the map to its coordinates and kingdom.
                    UICommon.Inst.GotoMap(Data.Inst.UnionCastle.xy, Data.Inst.UnionCastle.kingdom);
                }
            });
            UI.destroyBaseBtn.onClick.Set(() =>
            {
                // The privilege is checked client-side and reported with the server's error code;
                // the destroy command is sent only after confirmation.
                if (!UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.CreateUnionCastleId))
                {
                    ReportNetError(nornera.proto.RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                    return;
                }
                Confirm(MessageKey.UnionHome_destroyConfirm, () =>
                {
                    SendCommand(CommandType.DESTROY_UNION_CASTLE, new Params());
                }, null);
            });
            UI.billBoard.onClick.Set(() =>
            {
                // Page "true" is set in SetData only for members holding the announcement-edit
                // privilege.
                if (UI.editState.selectedPage == "true")
                {
                    UIManager.OpenWindow<ChangeWordsView>(new Params("type", "announcement"));
                }
            });
            UI.noticeIcon.onClick.Set(() =>
            {
                UI.billBoard.onClick.Call();
            });
        }

        private void SetTypeTabStyle()
        {
            // The selected tab gets a 24 title size, the other 22.
            UI.infoButton.titleFontSize = UI.infoButton.selected ? 24 : 22;
            UI.helpButton.titleFontSize = UI.helpButton.selected ? 24 : 22;
        }

        protected override void BeforeData()
        {
            // A fresh Translation per opening discards any cached translation from an earlier
            // visit.
            tra = new Translation();
            UI.backImg.icon = UIUitls.LoadJpg("union", "back_unionHelp");
            // The announcement cannot be edited in place; edits go through ChangeWordsView.
            UI.billBoard.inputTxt.touchable = false;
            (UI.shopButton.subIcon as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.UnionCoinsId);
        }

        protected override void SetData()
        {
            Union union = Data.Inst.Union;

            // Without union data nothing is redrawn, including the castle panel and badges.
            if (union == null) return;
            // Rechecked on every SetData, so privilege changes routed here update the edit state.
            bool have = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.EditUnionAnnouncementId);

            UI.editState.selectedPage = have.ToString().ToLower();
            UIUitls.Set(UI.unionNameLabel, GameUtils.FormatStr("[{0}]{1}", union.tag, union.name));
            UIUitls.Set(UI.powerLabel, GameUtils.FormatThousandNumber(union.power));

            UnionLanguage unionLanguage = Config.Inst.UnionLanguageHash[union.language];
            if (unionLanguage != null) {
                UIUitls.Set(UI.languageLabel, unionLanguage.Name);
            }
            UIUitls.Set(UI.memberLabel, GameUtils.FormatStr("{0}/{1}", union.member, union.maxMember));
            // While tra.original matches the announcement, the cached state is reused: the
            // original shows unless showTranslation is on or the text is empty, otherwise
            // tra.translation shows. A changed announcement calls tra.Init() and stores the new
            // original; if it is empty, the field's current text becomes the original.
            if (tra.original == union.announcement)
            {
                if (!tra.showTranslation && union.announcement != string.Empty)
                {
                    UIUitls.Set(UI.billBoard.inputTxt, union.announcement);
                }
                else
                {
                    UIUitls.Set(UI.billBoard.inputTxt, tra.translation);
                }
            }
            else
            {
                tra.Init();
                if (!string.IsNullOrEmpty(union.announcement))
                {
                    tra.original = union.announcement;
                    UIUitls.Set(UI.billBoard.inputTxt, union.announcement);
                }
                else
                {
                    tra.original = UI.billBoard.inputTxt.text;
                }
            }

            UIUnionBadgeIcon mainIcon = UI.flagIcon as UIUnionBadgeIcon;
            if (mainIcon != null)
            {
                mainIcon.InitMyUnion();
            }
            LoadUserInfoReq r = new LoadUserInfoReq
            {
                searchUid = Data.Inst.Union.leader
            };
            // The leader name arrives asynchronously; the label updates only on a successful
            // reply.
            HandleProcess(MsgId.ID_LOAD_USER_INFO, r.ToArray(), pbByteArray =>
            {
                LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                if (resp.code == 0)
                {
                    UIUitls.Set(UI.leaderNameLabel, resp.userInfo.userName);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });

            // Helper redraws run after the header so one SetData refreshes the whole screen.
            RedDot4UnionHelp();
            SetUnionCastle();
            SetUnionCoins();
            RedDot4HomeBtns();
        }

        private void SetUnionCoins()
        {
            UI.shopButton.unionCoinTxt.text = GameUtils.FormatNumber(Data.Inst.UserResource.unionCoins);
        }

        private void Translate(Translation tra, Transition transiton)
        {
            // No transition, or one already playing, returns without a request, so repeated clicks
            // during a pending translation send nothing more.
            if (transiton != null && !transiton.playing)
            {
                transiton.Play(-1, 0, delegate ()
                {
                });
            }
            else
            {
                return;
            }
            TranslateReq req = new TranslateReq();
            req.text = tra.original;
            HandleProcess(MsgId.ID_TRANSLATE, req.ToArray(), delegate (byte[] stream)
            {
                TranslateResp resp = stream.ParseFrom<TranslateResp>();
                if (resp.code == 0)
                {
                    if (transiton.playing)
                    {
                        transiton.Stop();
                    }
                    // The passed Translation is the tra field, so storing here and calling SetData
                    // shows the translated text.
                    tra.translation = resp.text;
                    SetData();
                }
                else
                {
                    if (transiton.playing)
                    {
                        transiton.Stop();
                    }
                    ReportNetError(resp.code);
                }
            });
        }

        private void RedDot4UnionHelp()
        {
            // Both badge callbacks close over the list object fetched here and report 0 while the
            // player has no union; UNION_HELPS reruns this method.
            List<UnionHelp> helps = UnionCommon.Inst.GetAllyUnionHelps();
            Badge(UI.helpButton.GetChild("redDotPos"), () =>
            {
                int len = 0;
                if (Data.Inst.User.unionId > 0)
                {
                    len = helps.Count;
                }
                return len;
            });
            Badge(UI.speedHelpButton, () =>
            {
                int len = 0;
                if (Data.Inst.User.unionId > 0)
                {
                    len = helps.Count;
                }
                return len;
            });
        }

        public void RedDot4HomeBtns()
        {
            // Each badge shows a count, capped by FormatNumber, or no tip when the count is zero.
            var userGifts = UnionCommon.Inst.AvailableGifts();
            if (userGifts.Count > 0)
            {
                UI.giftButton.tipControl.SetSelectedPage("number");
                UI.giftButton.numberTip.title = FormatNumber(userGifts.Count);
            }
            else
            {
                UI.giftButton.tipControl.SetSelectedPage("noTip");
            }

            if (data.LocalCache.Inst.RedDot4Union.diplomacy > 0)
            {
                UI.diplomacyButton.tipControl.SetSelectedPage("number");
                UI.diplomacyButton.numberTip.title = FormatNumber(data.LocalCache.Inst.RedDot4Union.diplomacy);
            }
            else
            {
                UI.diplomacyButton.tipControl.SetSelectedPage("noTip");
            }

            // The task button gets a mark only for holders of the summon privilege once
            // summonPoint reaches SummonVortexPoint.
            bool have = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.SummonVortexId);
            if (have && data.Data.Inst.UnionDaily.summonPoint >= config.Config.Inst.Constants.SummonVortexPoint)
            {
                UI.taskButton.tipControl.SetSelectedPage("mark");
            }
            else
            {
                UI.taskButton.tipControl.SetSelectedPage("noTip");
            }
            // Application counts are shown only to members who may manage applications.
            bool have2 = UnionCommon.Inst.CheckPrivilege(config.Config.Inst.UnionPrivilegeIds.ManageApplicationsId);
            if (have2 && Data.Inst.UnionApplys.Count > 0)
            {
                UI.manageButton.tipControl.SetSelectedPage("number");
                UI.manageButton.numberTip.title = FormatNumber(Data.Inst.UnionApplys.Count);
            }
            else
            {
                UI.manageButton.tipControl.SetSelectedPage("noTip");
            }

            // Only rallies in the city's kingdom count; e.g. 2 reinforce tasks plus 1 matching
            // rally shows "3" on the battle button.
            int rallyCount = 0;
            foreach (var rally in Data.Inst.RallyTasks)
            {
                if (rally.kingdom == Data.Inst.City.kingdom)
                {
                    rallyCount += 1;
                }
            }
            if (Data.Inst.ReinforceTasks.Count > 0 || rallyCount > 0)
            {
                UI.battleButton.tipControl.SetSelectedPage("number");
                UI.battleButton.numberTip.title = FormatNumber((Data.Inst.ReinforceTasks.Count + rallyCount));
            }
            else
            {
                UI.battleButton.tipControl.SetSelectedPage("noTip");
            }
        }

        private string FormatNumber(int num)
        {
            // 100 gives "99+", 99 gives "99".
            return (num > 99 ? "99+" : num.ToString());
        }

        public void SetUnionCastle()
        {
            // Not deployed: hide the destroy button, clear position and level, and show state page
            // 0.
            if (Data.Inst.UnionCastle == null || Data.Inst.UnionCastle.xy == 0)
            {
                UI.baseBtn.deployed.selectedPage = "no";
                UI.destroyBaseBtn.visible = false;
                UIUitls.Set(UI.basePosLabel, string.Empty);
                UIUitls.Set(UI.baseLevelLabel, string.Empty);
                UI.baseState.selectedIndex = 0;
            }
            else
            {
                UI.baseBtn.deployed.selectedPage = "yes";
                // Only the union leader sees the destroy button.
                UI.destroyBaseBtn.visible = Data.Inst.User.uid == Data.Inst.Union.leader;
                UIUitls.Set(UI.basePosLabel, GameUtils.xy2StringKingdom(Data.Inst.UnionCastle.kingdom, Data.Inst.UnionCastle.xy));
                UIUitls.Set(UI.baseLevelLabel, "Lv." + Data.Inst.UnionCastle.level);
                // The state enum value indexes the controller; any non-zero state shows time left
                // as stateEndTime minus NowUTC.
                UI.baseState.selectedIndex = (int)Data.Inst.UnionCastle.state;
                if (UI.baseState.selectedIndex > 0)
                {
                    UIUitls.Set(UI.baseLeftTimeLabel, GameUtils.FormatLeftTime(Data.Inst.UnionCastle.stateEndTime - GameUtils.NowUTC()));
                }
                // Recomputes the group's bounds after its label text changes.
                UI.baseStateGp.EnsureBoundsCorrect();
            }
        }

        public override void TimeProgress()
        {
            // Ticks only for a deployed castle in a non-normal state; when time runs out the
            // controller switches to "normal", while the data stays as is until a UNION_CASTLE
            // update.
            if (Data.Inst.UnionCastle != null && Data.Inst.UnionCastle.xy > 0 && Data.Inst.UnionCastle.state != UnionCastle.UnionCastleState.STATE_NORMAL)
            {
                int left = Data.Inst.UnionCastle.stateEndTime - GameUtils.NowUTC();
                if (left > 0)
                {
                    UIUitls.Set(UI.baseLeftTimeLabel, GameUtils.FormatLeftTime(left));
                    UI.baseStateGp.EnsureBoundsCorrect();
                }
                else
                {
                    UI.baseState.SetSelectedPage("normal");
                }
            }
        }

        /// <summary>
        /// Each type listed here triggers HandleDataChange.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.UNION,
                DataType.UNION_HELPS,
                DataType.UNION_CASTLE,
                DataType.REINFORCE_TASKS,
                DataType.RALLY_TASKS,
                DataType.UNION_APPLYS,
                DataType.UNION_PRIVILEGES,
                DataType.USER_UNION_GIFTS,
                DataType.USER_RESOURCE
            };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.UNION_CASTLE:
                    RegisterDataHandler(SetUnionCastle);
                    break;
                case DataType.UNION_HELPS:
                    RegisterDataHandler(RedDot4UnionHelp);
                    break;
                case DataType.USER_RESOURCE:
                    RegisterDataHandler(SetUnionCoins);
                    break;
                case DataType.REINFORCE_TASKS:
                case DataType.RALLY_TASKS:
                case DataType.UNION_APPLYS:
                case DataType.USER_UNION_GIFTS:
                    // These four only affect button badges and call RedDot4HomeBtns directly
                    // rather than through RegisterDataHandler.
                    RedDot4HomeBtns();
                    break;
                default:
                    // Of the listed interests, UNION and UNION_PRIVILEGES land here and cause a
                    // full redraw.
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
