/*
 * Drives the main character screen. Handle attaches the click handlers, BeforeData resets per-open
 * state and builds the cage offset table, and SetData fills in user info, picks the state page
 * from the leader state and places the hero model. Each recognised leader state loads a set of
 * data: armor and talents for free states, and the captor's info plus ransom and bounty for
 * captured states. Every one of these paths ends in InitProgress, which starts the state countdown
 * that TimeProgress then refreshes each tick. The shared fields userRole, enemyName and timeDown
 * carry state between these steps and the click handlers, and armor buff totals are built from
 * config only when the detail button is pressed.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using nornera.proto;
using Data = data.Data;
using manager;
using UI.mail;
using UnityEngine;
using UI.nobility;
using UI.vip;

namespace UI.role
{
    class MainRoleView : BaseView<UIMainRole>
    {
        /// <summary>
        /// Snapshot of Data.Inst.UserRole, taken in BeforeData and again in StateShow; the revive
        /// handler, the countdown and TimeProgress read it, so they assume one of those has already
        /// run.
        /// </summary>
        private UserRole userRole;
        /// <summary>
        /// Captor's name, set only by InitEnemyData when the user-info reply arrives; the mail
        /// button reads it, so it stays unset or stale until that reply comes back.
        /// </summary>
        private string enemyName;
        /// <summary>
        /// True while the state countdown should be refreshed on each tick; InitProgress sets it,
        /// and LeftTimeDown clears it once the end time has passed.
        /// </summary>
        private bool timeDown = false;
        
        // 模型坐标Y映射字典
        private Dictionary<string,int> modelWithCagePosYDict;

        public MainRoleView()
        {
        }

        protected override UIMainRole InitUI()
        {
            return UIMainRole.CreateInstance();
        }

        protected override void Handle()
        {
            // onClick.Set replaces any earlier handler instead of adding another one, so running
            // Handle again does not stack callbacks.
            UI.setButton.onClick.Set(() =>
            {
                UIManager.OpenFull<set.MainSetView>();
            });
            RegisterOpenFull<StatisticsView>(UI.statisticButton, new Params { { "type", "Statistics" } });

            // Renaming takes two windows: first the goods window for the configured rename item,
            // then the rename dialog, which the action opens after the item is used.
            UI.changeNameButton.onClick.Set(() =>
            {
                var goodid = config.Config.Inst.GoodsIds.ChangeNameGoodsId;
                Params p = new Params();
                p["type"] = "goods";
                p["targetId"] = goodid;
                // The action closes the current window (the goods window) before opening the
                // rename dialog, so the two windows are not stacked.
                System.Action action = () =>
                {
                    UIManager.CloseCurrent();
                    Params p1 = new Params();
                    p1["name"] = data.Data.Inst.User.name;
                    // The dialog gets the current name as its starting text, the command type to
                    // send, and the configured minimum and maximum name lengths for checking the
                    // input.
                    p1["type"] = (int)CommandType.CHANGE_USER_NAME;
                    p1["minLength"] = config.Config.Inst.Constants.MinUserNameLength;
                    p1["maxLength"] = config.Config.Inst.Constants.MaxUserNameLength;
                    Params sendParams = new Params();
                    p1["sendParams"] = sendParams;
                    p1["check"] = true;
                    UIManager.OpenWindow<components.ChangeNameView>(p1);
                };
                p["action"] = action;
                UIManager.OpenWindow<components.UseGoodsView>(p);
            });
            UI.specialPos.bountyTipsButton.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_bounty, UI.specialPos.bountyTipsButton);
            });
            UI.specialPos.ransomTipsButton.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_ransom, UI.specialPos.ransomTipsButton);
            });
            UI.powerButton.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_power, UI.powerButton);
            });
            UI.killPower.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_killTips, UI.killPower);
            });
            UI.unionPos.onClick.Set(() =>
            {
                // The union-position popup opens only when the icon loader has a URL; an empty
                // icon means the tap does nothing.
                GLoader icon = UI.unionPos.GetChild("icon").asLoader;
                if(!string.IsNullOrEmpty(icon.url)){
                    Popup(PopupKey.MainRole_unionPos, UI.unionPos);
                }
            });
            
            NormalHandle();
            CapturedHandle();
            ReviveHandle();
        }

        private void ReviveHandle()
        {
            UI.reviveButton.onClick.Set(() =>
            {
                Params p = new Params();

                // The revive is requested as "free" only when the leader is killed and the state
                // end time has already passed; in every other case it is "limit". The same test
                // sets the button title in BeforeData and TimeProgress, so the label and the
                // request agree.
                if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED
                    && userRole.stateEndTime - GameUtils.NowUTC() < 0)
                {
                    p["state"] = "free";
                }
                else
                {
                    p["state"] = "limit";
                }

                SendCommand(CommandType.COMPLETE_REVIVE, p);
            });
        }

        private void CapturedHandle()
        {
            UI.killSelfButton.onClick.Set(() =>
            {
                SendCommand(CommandType.SUICIDE);
            });
            UI.specialPos.payRansomButton.onClick.Set(() =>
            {
                SendCommand(CommandType.PAY_RANSOM);
            });
            UI.specialPos.addRewardsButton.onClick.Set(() =>
            {
                UIManager.OpenWindow<AddRewardView>();
            });
            UI.emailButton.onClick.Set(() =>
            {

                // The captor's name is passed as the mail recipient; before the user-info reply
                // arrives, enemyName has not been filled yet.
                Params p = new Params { { "name", enemyName } };
                UIManager.OpenFull<WriteMailView>(p);
            });
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        private void NormalHandle()
        {
            UI.armorList.onClickItem.Set((context) =>
            {
                // Each armor slot opens the change-armor view for its own position and current
                // armor id, with memoryId 0.
                var item = context.data as UIArmorItem;
                Params p = new Params();
                p["position"] = item._position;
                p["id"] = item.armorId;
                p["memoryId"] = 0;
                UIManager.OpenFull<ChangeArmorView>(p);
            });

            UI.LeaderButton.onClick.Set(() =>
            {
                // These buttons are ignored while the State controller's page is "captured".
                if (UI.State.selectedPage != "captured")
                {
                    UIManager.OpenFull<ChangeLeaderView>();
                }
            });

            UI.buffInfoButton.onClick.Set(() =>
            {
                if (UI.State.selectedPage != "captured")
                {
                    UIManager.OpenFull<StatisticsView>(new Params { { "type", "BuffInfo" } });
                }
            });

            UI.prearmorButton.onClick.Set(() =>
            {
                if (UI.State.selectedPage != "captured")
                {
                    UIManager.OpenFull<PreArmorsView>();
                }
            });
            UI.talentButton.onClick.Set(() =>
            {
                if (UI.State.selectedPage != "captured")
                {
                    // Talents open on the user's current talent group, and in non-preset mode.
                    Params p = new Params { { "group", Data.Inst.User.currentTalentGroup }, { "isPreset", false } };
                    UIManager.OpenFull<TalentConfigView>(p);
                }
            });
            UI.nobilityFlag.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                UIManager.OpenFull<MainNobilityView>();
            });
            UI.vipIcon.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                UIManager.OpenFull<MainVipView>();
            });
            UI.detailButton.onClick.Set(() =>
            {
                // Dictionary Keys and Values enumerate in matching order, so index i of keyList
                // and valueList always refers to the same buff when passed to the popup.
                UIArmorPopup p = UIArmorPopup.CreateInstance();
                var dic = GetUsingBuffDic();
                List<string> keyList = new List<string>();
                keyList.AddRange(dic.Keys);
                List<float> valueList = new List<float>();
                valueList.AddRange(dic.Values);
                p.InitData(keyList, valueList);
                UIManager.Popup(p, UI.detailButton);
            });
        }

        /// <summary>
        /// Adds up the effect value of each buff name across all equipped armors. It counts each
        /// armor's configured addons, then every buff of each socketed gem, then the suit bonuses
        /// for suits that have enough gold pieces equipped. Example: two equipped armors, each with
        /// an "atk" addon of 5 and one gem giving "atk" 2, give atk = 14.
        /// </summary>
        private Dictionary<string, float> GetUsingBuffDic()
        {
            Dictionary<string, float> allBuffs = new Dictionary<string, float>();
            Dictionary<string, int> suitCnt = new Dictionary<string, int>();
            foreach (var armor in data.Data.Inst.Armors)
            {
                if (armor.@using)
                {
                    // The armor config is fetched here but only used further down for the suit
                    // check; the addon list comes from a separate table keyed by the same aid.
                    var armor_data = config.Config.Inst.ArmorHash[armor.aid];
                    var AddonList = config.Config.Inst.ArmorAddonHashList[armor.aid].Array;
                    foreach (var addon in AddonList)
                    {
                        string buff = addon.Buff;
                        if (allBuffs.ContainsKey(buff))
                        {
                            allBuffs[buff] += addon.EffectValue;
                        }
                        else
                        {
                            allBuffs.Add(buff, addon.EffectValue);
                        }
                    }
                    // armor.gems is a comma-separated list of gem ids in which "0" marks an empty
                    // socket; for example "12,0,7" looks up gems 12 and 7 and skips the middle
                    // socket.
                    foreach (var gem in armor.gems.Split(','))
                    {
                        if (gem != "0")
                        {
                            var gem_data = config.Config.Inst.GemHash[gem];
                            if (!string.IsNullOrEmpty(gem_data.Buffs))
                            {
                                string[] gem_buffs = gem_data.Buffs.Split(',');
                                // A gem's Buffs and EffectValues are parallel comma-separated
                                // lists paired by position. The values are parsed with the
                                // invariant culture, so "1.5" reads the same whatever the device
                                // locale.
                                string[] gem_values = gem_data.EffectValues.Split(',');
                                for (int i = 0; i < gem_buffs.Length; i++)
                                {
                                    string buff = gem_buffs[i];
                                    float value = float.Parse(gem_values[i], System.Globalization.CultureInfo.InvariantCulture);
                                    if (allBuffs.ContainsKey(buff))
                                    {
                                        allBuffs[buff] += value;
                                    }
                                    else
                                    {
                                        allBuffs.Add(buff, value);
                                    }
                                }
                            }
                        }
                    }
                    // Only gold-quality armors that have a suit id count toward a suit; pieces of
                    // any other quality add their own buffs but no suit progress.
                    if (armor_data != null && !string.IsNullOrEmpty(armor_data.SuitId) && armor_data.Quality == "gold")
                    {
                        if (suitCnt.ContainsKey(armor_data.SuitId))
                        {
                            suitCnt[armor_data.SuitId] += 1;
                        }
                        else
                        {
                            suitCnt.Add(armor_data.SuitId, 1);
                        }
                    }
                }
            }
            // A suit bonus is added once per suit when its gold-piece count reaches the threshold
            // in ChangeArmorView.SuitDic. For example, with a threshold of 4, three pieces add
            // nothing and four or more add the suit's addons exactly once. Suits missing from
            // SuitDic are skipped.
            foreach (var suitid in suitCnt.Keys)
            {
                if (ChangeArmorView.SuitDic.ContainsKey(suitid))
                {
                    if (suitCnt[suitid] >= ChangeArmorView.SuitDic[suitid])
                    {
                        AddSuitBuff(ref allBuffs, suitid);
                    }
                }
            }
            return allBuffs;
        }

        /// <summary>
        /// Merges every addon of the suit into the running totals, adding onto any buff already
        /// present and creating new entries for the rest.
        /// </summary>
        private void AddSuitBuff(ref Dictionary<string, float> dic, string suitId)
        {
            var AddonList = config.Config.Inst.ArmorSuitAddonHashList[suitId].Array;
            foreach (var addon in AddonList)
            {
                string buff = addon.Buff;
                if (dic.ContainsKey(buff))
                {
                    dic[buff] += addon.EffectValue;
                }
                else
                {
                    dic.Add(buff, addon.EffectValue);
                }
            }
        }

        /// <summary>
        /// The order matters. StateShow may start the captor request and the countdown, and
        /// ShowNormalHero needs modelWithCagePosYDict, which BeforeData builds.
        /// </summary>
        protected override void SetData()
        {
            InitUserData();
            StateShow();
            ShowNormalHero();
        }

        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(UI.specialPos.payRansomButton, "pay_ransom");

            // The countdown stays off until StateShow reaches InitProgress, so TimeProgress does
            // not tick from a previous open's values.
            this.timeDown = false;
            userRole = Data.Inst.UserRole;
            // Initial revive label: "free" once the killed state has expired, otherwise the normal
            // relive text. TimeProgress can later switch it to free while the view is open, but
            // nothing switches it back.
            if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED
                && userRole.stateEndTime - GameUtils.NowUTC() < 0)
            {
                UI.reviveButton.title = LocaleText(LocaleKey.MainRole_freeRelive);
            }
            else
            {
                UI.reviveButton.title = LocaleText(LocaleKey.MainRole_relive);
                
            }
            
            // 初始化字典
            this.modelWithCagePosYDict = new Dictionary<string, int>
            {
                {"AmberMage" ,32},
                {"Architect" ,30},
                {"Archmage" ,26},
                {"Berserker" ,38},
                {"Bomberman" ,42},
                {"Druid" ,34},
                {"Engineer" ,30},
                {"ElfInstructor" ,32},
                {"ElfProfessor" ,27},
                {"FirefoxWarrior" ,34},
                {"Healer" ,32},
                {"KingArthur" ,42},
                {"MiningExpert" ,32},
                {"Nobleman" ,38},
                {"LichKing" ,37},
                {"Pharmacist" ,44},
                {"PrairieKnight" ,38},
                {"Ranger" ,52},
                {"Rifleman" ,25},
                {"Scholar" ,43},
                {"SealMan" ,28},
                {"Shaman" ,47},
                {"ShrewdButler" ,30},
                {"TreasureHunter" ,32},
            };
        }

        /// <summary>
        /// Maps the leader state to a State page and a data path. Normal, killed and back load
        /// armors, talents and the countdown. Escape-wait, kill-wait and could-kill request the
        /// captor's info and load ransom and bounty. Poisoning does both, so InitProgress runs
        /// twice. A state not listed here leaves the page and data untouched.
        /// </summary>
        private void StateShow()
        {
            userRole = Data.Inst.UserRole;
            // Suicide is disabled only while poisoning; every other state leaves it enabled.
            UI.killSelfButton.enabled = (userRole.leaderState != UserRole.LeaderState.LEADER_STATE_POISONING);

            // LevelLimit is switched to "notLimit" only when this is true; nothing here sets it
            // back otherwise.
            var isBattlePoint = RoleCommon.Inst.CanShowPreBurron(config.Config.Inst.TechnologyIds.EquipmentMemoryId);

            // Talent and leader buttons are greyed and made untouchable in every state except
            // normal.
            bool icon_gray = userRole.leaderState != UserRole.LeaderState.LEADER_STATE_NORMAL;
            ((UI.talentButton.GetChild("icon")) as GLoader).grayed = icon_gray;
            ((UI.LeaderButton.GetChild("icon")) as GLoader).grayed = icon_gray;

            UI.talentButton.touchable = !icon_gray;
            UI.LeaderButton.touchable = !icon_gray;

            if (isBattlePoint)
            {
                UI.LevelLimit.selectedPage = "notLimit";
            }

            if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL)
            {
                UI.State.selectedPage = "normal";
                InitNormalData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED)
            {
                UI.State.selectedPage = "killed";
                InitNormalData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_BACK)
            {
                UI.State.selectedPage = "back";
                InitNormalData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_ESCAPE_WAIT)
            {
                UI.State.selectedPage = "escapeWait";
                LoadUserInfo();
                InitCapturedData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILL_WAIT)
            {
                UI.State.selectedPage = "killWait";
                LoadUserInfo();
                InitCapturedData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_COULD_KILL)
            {
                UI.State.selectedPage = "couldKill";
                LoadUserInfo();
                InitCapturedData();
            }
            else if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_POISONING)
            {
                UI.State.selectedPage = "poisoning";
                InitNormalData();
                LoadUserInfo();
                InitCapturedData();
            }
        }

        /// <summary>
        /// The bar's maximum is the whole state duration, and LeftTimeDown fills in elapsed time
        /// right away before ticking starts. Example: start 1000 and end 4600 give max 3600; at now
        /// 2000, 2600 remains and the value is 1000.
        /// </summary>
        private void InitProgress()
        {
            UI.stateLeftProgress.max = userRole.stateEndTime - userRole.stateStartTime;
            LeftTimeDown(null);
            this.timeDown = true;
        }

        /// <summary>
        /// Each call refreshes the countdown only while timeDown is set. It also flips the revive
        /// title to free once a killed state's end time passes during display.
        /// </summary>
        public override void TimeProgress()
        {
            if (timeDown == true)
            {
                LeftTimeDown(null);
            }
            if (userRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILLED 
                && userRole.stateEndTime - GameUtils.NowUTC() < 0)
            {
                UI.reviveButton.title = LocaleText(LocaleKey.MainRole_freeRelive);
            }
        }

        /// <summary>
        /// Asks the server for the captor's user info using capturedByUid. On SUCCESS it fills the
        /// enemy panel; any other code goes to ReportNetError. The reply is asynchronous, so the
        /// enemy fields and enemyName stay empty until it arrives.
        /// </summary>
        private void LoadUserInfo()
        {
            nornera.proto.LoadUserInfoReq req = new LoadUserInfoReq { searchUid = userRole.capturedByUid };
            var pbByteArray = ProtoUtils.ToArray(req);
            HandleProcess((short)MsgId.ID_LOAD_USER_INFO, pbByteArray, (pb) =>
            {
                var resp = ProtoUtils.ParseFrom<nornera.proto.LoadUserInfoResp>(pb);
                if (resp.code == nornera.proto.RetCode.SUCCESS)
                {
                    InitEnemyData(resp.userInfo);
                    return;
                }
                ReportNetError(resp.code);
            });
        }


        private void InitNormalData()
        {
            InitArmorData();
            InitTalentInfo();
            InitProgress();
        }
        private void InitTalentInfo()
        {
            // The badge shows the points left in the current talent group only when there are some
            // and the button is enabled; in every other case it returns 0.
            Badge(UI.talentButton, () =>
            {
                var point = RoleCommon.Inst.TalentPointLeft(Data.Inst.User.currentTalentGroup);
                if(point > 0 && UI.talentButton.enabled)
                {
                    return point;
                }
                return 0;
            });
        }

        /// <summary>
        /// 初始化click中的user
        /// </summary>
        /// <param name="userInfo"></param>
        public void InitEnemyData(nornera.proto.UserInfo userInfo)
        {
            // The union tag is bracketed in front of the name only when it is non-empty; for
            // example, tag "ABC" and name "Bob" give "[ABC]Bob", and an empty tag gives just
            // "Bob".
            enemyName = userInfo.userName;
            (UI.enemyIconLoader as UIPlayerIcon).InitWithUserRole(userInfo);
            UI.enemyNameTxt.Set((userInfo.unionTag == string.Empty ? string.Empty : GameUtils.FormatStr("[{0}]", userInfo.unionTag)) + userInfo.userName);
            UI.locationTxt.Set(GameUtils.xy2StringKingdom(userInfo.kingdom, userInfo.xy));
            // Tapping the location moves the map to the captor's coordinates in their kingdom,
            // with transferDone set to false.
            UI.locationTxt.onClick.Set(() =>
            {
                UICommon.Inst.GotoMap(userInfo.xy, userInfo.kingdom, transferDone: false, false);
            });
        }

        private void InitCapturedData()
        {
            // A ransom of 0 hides the ransom panel; any other amount shows it with the formatted
            // number.
            if (userRole.ransom == 0)
            {
                UI.specialPos.ransomState.SetSelectedPage("hide");
            }
            else
            {
                UI.specialPos.ransomState.SetSelectedPage("show");
                UI.specialPos.ransomTxt.Set(GameUtils.FormatNumber(userRole.ransom));
            }
            (UI.specialPos.ransomTipsButton as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);
            (UI.specialPos.bountyTipsButton as UIResourceIcon).InitWithRid(config.Config.Inst.ResourceIds.CrystalId);

            // A positive reward selects the "add" page and anything else selects "set"; the reward
            // text is written in both cases.
            if (userRole.reward > 0)
            {
                UI.specialPos.bountyState.SetSelectedPage("add");
            }
            else
            {
                UI.specialPos.bountyState.SetSelectedPage("set");
            }
            UI.specialPos.rewardsTxt.Set(GameUtils.FormatThousandNumber(userRole.reward));

            InitProgress();
        }

        /// <summary>
        /// The model is rebuilt only when the leader hid has changed. In the four captured states
        /// it is caged, scaled to 0.72 and placed at x 6 with a per-model y. In any other state it
        /// is uncaged, scaled to 0.9 and placed at (0, 24).
        /// </summary>
        private void ShowNormalHero()
        {
            var heroModel = UI.heroImage.heroModel as UIHeroModel;
            if (heroModel.hid != Data.Inst.UserRole.leader)
            {
                heroModel.InitWithHid(Data.Inst.UserRole.leader);
            }

            if (Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_COULD_KILL
                || Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_ESCAPE_WAIT
                || Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_KILL_WAIT
                || Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_POISONING)
            {
                heroModel.SetCage(true);
                heroModel.scale = new Vector2(0.72f,0.72f);
                // The prefab name for the hid is the lookup key; any model not in the table gets y
                // 58.
                string modelName= config.PrefabConf.Inst[heroModel.hid];

                if (!modelWithCagePosYDict.TryGetValue(modelName,out int yPos))
                {
                    yPos = 58;
                }
                
                heroModel.SetXY(6, yPos);
            }
            else
            {
                heroModel.SetCage(false);
                heroModel.scale = new Vector2(0.9f,0.9f);
                heroModel.SetXY(0,24);
            }
        }

        private void InitUserData()
        {
            User user = Data.Inst.User;

            UI.vipTxt.Set(user.vipLevel);
            UI.levelValue.Set(user.level);
            (UI.nobilityFlag as UINobilityIcon).InitWithNobility(user.nobility);
            // When the level is at or beyond the number of upgrade rows, the "top" page is shown
            // with a full 1/1 bar instead of an exp ratio, which also keeps LevelUP from reading a
            // next row that does not exist.
            if(user.level >= config.Config.Inst.UserUpgradeList.Array.Count){
                UI.levelState.SetSelectedPage("top");
                UI.levelProgress.max = 1;
                UI.levelProgress.value = 1;
            }else{
                UI.levelRatio.Set(LevelUP(user));
            }
            UI.powerCount.Set(GameUtils.FormatThousandNumber(Data.Inst.UserPower.power));

            UI.enemyKillTxt.Set(GameUtils.FormatThousandNumber(Data.Inst.UserDataStatistics.troopsKilled));

            var label = UI.unionPos as components.UIUnionPos;
            // Inside a union, the name is cut to 13 characters plus "..." and prefixed with
            // "[tag]", then placed right after the union icon. Outside a union, the limit is 18
            // and the name starts at the icon's x. Example: a 20-character name in a union shows
            // its first 13 characters followed by "...".
            if (user.unionId != 0)
            {
                string userName = user.name.Length > 13
                    ? user.name.Substring(0, 13) + "..."
                    : user.name;
                var union = Data.Inst.Union;
                UI.userNameTxt.Set(GameUtils.FormatStr("[{0}]", union.tag) + userName);
                label.InitWithUnionPos((int)user.unionPos, (int)user.unionOfficer, false);

                UI.userNameTxt.x = UI.unionPos.x + UI.unionPos.width;
            }
            else
            {
                string userName = user.name.Length > 18
                    ? user.name.Substring(0, 18) + "..."
                    : user.name;
                label.InitState();
                UI.userNameTxt.x = UI.unionPos.x;
                UI.userNameTxt.Set(userName);
            }
            
            // Only the first vassal title is shown; its tid picks both the icon and the configured
            // name.
            if (Data.Inst.UserVassalTitles.Count > 0)
            {
                UI.vassalTitleGroup.visible = true;
                UI.vassalIcon.url = UIUitls.IconPath("Vassals", Data.Inst.UserVassalTitles[0].ToString());
                var title_id = Data.Inst.UserVassalTitles[0].tid;
                UI.vassalIcon.url = UIUitls.IconPath("Vassals", title_id);
                UI.vassalTitle.Set(config.Config.Inst.VassalTitleHash[title_id].Name);

                UI.vassalIcon.onClick.Set(() =>
                {
                    Popup(PopupKey.Vassaltitle_tips, UI.vassalIcon);
                });
            }
            else
            {
                UI.vassalTitleGroup.visible = false;
            }
        }

        /// <summary>
        /// Exp inside the current level is total exp minus the threshold in row level-1, clamped at
        /// 0; the span is row level's threshold minus that. Example: thresholds 1000 and 2500 with
        /// exp 1600 give value 600 of max 1500, returned as the two formatted numbers joined by
        /// "/".
        /// </summary>
        private string LevelUP(nornera.proto.User user)
        {
            var curConfig = config.Config.Inst.UserUpgradeList[user.level - 1];
            var nextConfig = config.Config.Inst.UserUpgradeList[user.level];
            var curExp = curConfig.Exp;
            var nextExp = nextConfig.Exp;
            var userRes = Data.Inst.UserResource;
            int curd = userRes.exp - curExp;
            if (curd <= 0)
            {
                curd = 0;
            }
            var cnd = nextExp - curExp;
            UI.levelProgress.max = cnd;
            UI.levelProgress.value = curd;
            return GameUtils.FormatThousandNumber(curd) + "/" + GameUtils.FormatThousandNumber(cnd);
        }

        /// <summary>
        /// Always six slots, indexes 0 to 5; each item gets its slot index with 0 and false.
        /// </summary>
        private void InitArmorData()
        {
            var armorList = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                armorList.Add(i);
            }
            UI.armorList.itemRenderer = (int index, GObject obj) =>
            {
                UIArmorItem item = obj as UIArmorItem;
                item.InitData(armorList[index], 0, false);
            };
            // numItems is cleared to 0 before being set to 6, so the list rebuilds from empty and
            // every slot goes through the renderer again.
            UI.armorList.numItems = 0;
            UI.armorList.numItems = armorList.Count;
        }

        override protected DataType[] DataInterests()
        {
            // These are the data types this view declares an interest in: armors, talents, talent
            // memories, user and user role.
            return new[] { DataType.ARMORS, DataType.TALENTS, DataType.TALENT_MEMORYS, DataType.USER, DataType.USER_ROLE };
        }

        /// <summary>
        /// Remaining time is stateEndTime minus now. While it is 0 or more, the bar shows elapsed
        /// time as max minus remaining. Once it goes negative, ticking stops, the bar group is
        /// hidden and the bar is set to full.
        /// </summary>
        private void LeftTimeDown(object param)
        {
            var leftTime = userRole.stateEndTime - GameUtils.NowUTC();
            if (leftTime >= 0)
            {
                UI.barGroup.visible = true;
                UI.timeLeftTxt.Set(GameUtils.FormatLeftTime(leftTime));
                UI.stateLeftProgress.value = UI.stateLeftProgress.max - leftTime;
            }
            else
            {
                timeDown = false;
                UI.barGroup.visible = false;
                UI.stateLeftProgress.value = UI.stateLeftProgress.max;
                return;
            }
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
