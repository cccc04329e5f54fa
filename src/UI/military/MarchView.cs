/*
 * Sets up a troop march: the player picks a hero, a dragon and soldier counts, sees the troop cap,
 * carry load and march time, then sends a JOIN_RALLY or START_MARCH command. BeforeData reads the
 * task and target from the view params, SetData builds the free hero and dragon lists, the
 * formation list and the soldier list, and AfterData fills soldiers automatically. All selection
 * handlers share _heroId, _dragonId and _maxTroopsNum, while the Number of each UITroopItem in
 * UI.soldierList holds the chosen soldier counts. Any change of hero recomputes the cap, and
 * soldier counts are then trimmed or re-limited so their total stays within it.
 */
using config;
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using UI.components;
using UI.dragoncave;
using UI.hero;
using UI.quest;
using UnityEngine;
using UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UI.military
{
    public class MarchView : BaseView<UIMarch>
    {
        UIHeroAloneNameItem uiHeroAloneItem;
        UIDragonAloneItem uiDragonAloneItem;
        UIMarchButton marchButton;
        /// <summary>
        /// Built only in SetData's hero branch (rally initiation, union-castle reinforce and
        /// non-rally, non-reinforce tasks); in the soldier-only layouts it stays unset.
        /// </summary>
        List<nornera.proto.Hero> freeHeroList;
        List<nornera.proto.Dragon> freeDragonList;
        List<nornera.proto.Soldier> soldierList;
        List<Skill> heroCfgSkillList;
        int _heroId;
        int _dragonId;
        /// <summary>
        /// Upper bound on the total soldiers across all troop items, recomputed by MaxTroopsNumber
        /// whenever the hero or task changes.
        /// </summary>
        int _maxTroopsNum;

        MarchTroopReq.TroopTask troopTask;
        MAP_TYPE targetMapType;
        int targetXy;
        bool militaryAct;
        UserInfo targetUserInfo;
        int targetLeftReinforce;
        /// <summary>
        /// A non-empty value means this view initiates a rally; an empty one means it joins an
        /// existing rally (see MaxTroopsNumber and _onClickMarchHander).
        /// </summary>
        string rallyTimeId;
        /// <summary>
        /// Troops still accepted by the rally being joined; it caps _maxTroopsNum only when
        /// joining.
        /// </summary>
        int rallyLeftTroopsNum;
        string gatherResId;
        /// <summary>
        /// Resource amount at the gather target; when positive during TASK_COLLECT it limits
        /// auto-selected soldiers by carry.
        /// </summary>
        int mineResNumber;

        protected override UIMarch InitUI()
        {
            return UIMarch.CreateInstance();
        }

        protected override void Handle()
        {
            SetStrokeAlpha();

            // Hides the item's highlight before opening the hero choice popup.
            UI.heroItem.onClick.Set((EventContext context) =>
            {
                uiHeroAloneItem.HideHighLight();
                SetHeroPopupShow();
            });
            UI.dragonIcon.onClick.Set((EventContext context) =>
            {
                // The "lock" page is set by _setDragon when the player owns no dragons at all, so
                // there is nothing to choose.
                if (UI.dragonControl.selectedPage.Equals("lock"))
                {
                    return;
                }
                SetDragonPopupShow();
            });

            marchButton.onClick.Set(() =>
            {
                _onClickMarchHander();
            });

            UI.quickChooseButton.onClick.Set(() =>
            {
                _onQuickChooseHander();
            });

            UI.quickChooseButton1.onClick.Set(() =>
            {
                _onQuickChooseHander();
            });

            // Clearing the hero drops the cap to the no-hero value, so ChangeHeroHandle must run
            // after _setHero to trim soldier counts to the new cap.
            UI.clearHeroButton.onClick.Set(() =>
             {
                 _heroId = 0;
                 _setHero();
                 ChangeHeroHandle();
             });

             // Clearing the dragon does not touch the cap, so no soldier adjustment follows.
             UI.clearDragonButton.onClick.Set(() =>
             {
                 _dragonId = 0;
                 _setDragon();
             });

            UI.dragonTalentIcon.onClick.Set(() =>
            {
                MusicUtils.PlayDefaultSound();
                var popup = UITalentPopup.CreateInstance();
                // The icon's data holds the talent sid written by _setDragon.
                popup.Init(UI.dragonTalentIcon.data.ToString(), _dragonId);
                Popup(popup, UI.dragonTalentIcon);
            });

            UI.popupMask.onClick.Set(() =>
            {
                // Tapping outside closes the shared hero/dragon choice popup.
                UI.popupGp.visible = false;
            });

             _iconHandle();
         }

        private void SetStrokeAlpha()
        {
            // UnityEngine.Color is a struct, so the stroke color is copied, given 0.3 alpha and
            // assigned back; changing the copy alone would have no effect.
            GTextField title= UI.btnMarch.GetChild("title").asTextField;
            Color c = title.strokeColor;
            c.a = 0.3f;
            title.strokeColor = c;

            GTextField label = UI.btnMarch.GetChild("label").asTextField;
            Color c1 = label.strokeColor;
            c1.a = 0.3f;
            label.strokeColor = c1;
        }

        //显示英雄下拉列表
        private void SetHeroPopupShow()
         {
             // The currently selected hero is left out of the choices; with no hero selected every
             // free hero is offered.
             if (_heroId > 0)
             {
                 List<nornera.proto.Hero> heroList = freeHeroList.FindAll(hero => hero.id != _heroId);
                 UI.heroOrDragonChoose.InitWithHero(heroList);
             }
             else
             {
                 UI.heroOrDragonChoose.InitWithHero(freeHeroList);
             }
             UI.popupGp.visible = true;
             // Places the popup to the left of the hero slot, overlapping it by 10 px and raised
             // by 26 px.
             UI.heroOrDragonChoose.SetXY(UI.heroItem.x - UI.heroOrDragonChoose.width + 10,
                                         UI.heroItem.y - 26);
         }
 
        //显示龙下拉列表
        private void SetDragonPopupShow()
         {
             if (_dragonId > 0)
             {
                 List<nornera.proto.Dragon> dragonList = freeDragonList.FindAll(dragon => dragon.id != _dragonId);
                 UI.heroOrDragonChoose.InitWithDragon(dragonList);
             }
             else
             {
                 UI.heroOrDragonChoose.InitWithDragon(freeDragonList);
             }
             UI.popupGp.visible = true;
             // Same placement as the hero popup but raised 58 px above the dragon slot.
             UI.heroOrDragonChoose.SetXY(UI.dragonIcon.x - UI.heroOrDragonChoose.width + 10,
                                         UI.dragonIcon.y - 58);
         }

        private void _onQuickChooseHander()
        {
            // Works as a toggle: counts are always cleared first, then either refilled (selection
            // page "false") or left at zero with labels refreshed and the page set back to
            // "false".
            ClearTroopsNumber();

            if (UI.selection.selectedPage.Equals("false"))
            {
                AutoSelectSoldiers();
            }
            else
            {
                UpdateTroopsAndCarry();
                UI.selection.SetSelectedPage("false");
            }
        }

        //检查是否已发起集结或已有以该目标为目的地的集结，如果存在不允许发起
        private bool CheckTroopsTask()
        {
            // Applies only when initiating a rally; joining (empty rallyTimeId) and other tasks
            // always pass.
            if(troopTask == MarchTroopReq.TroopTask.TASK_RALLY && !string.IsNullOrEmpty(rallyTimeId))
            {
                bool isExistInit = false;
                bool isExistSameTarget = false;
                foreach (var rallyTask in data.Data.Inst.RallyTasks)
                {
                    // A rally started by this user is found first through this branch even when
                    // its target is the same, so it reports the uniqueness error rather than the
                    // conflict tip.
                    if (rallyTask.initiateUid.Equals(data.Data.Inst.User.uid))
                    {
                        isExistInit = true;
                    }
                    else if (rallyTask.targetXy == targetXy)
                    {
                        isExistSameTarget = true;
                    }
                    // The first match decides the outcome, so the scan stops there.
                    if (isExistInit || isExistSameTarget)
                    {
                        break;
                    }
                }

                if (isExistInit)
                {
                    manager.UIManager.Inst.ReportNetError(RetCode.TROOPS_RALLY_UNIQUE);
                    return false;
                }
                else if (isExistSameTarget)
                {
                    manager.UIManager.Inst.Tips(MessageKey.March_conflict);
                    return false;
                }
            }
            return true;
        }

        private void _onClickMarchHander()
        {
            if (!CheckTroopsTask())//添加同盟战争综合判定
            {
                return;
            }

            string soldierStr = AppendSoldierStr();
            // An empty string means every troop item has Number 0.
            if (string.IsNullOrEmpty(soldierStr))
            {
                Tips(MessageKey.March_noSoldier);
                return;
            }
            // The view params are reused as the command payload, so task, target and the other
            // entries read in BeforeData travel with it alongside hero, dragon and soldiers.
            Params param = ViewParam;
            param["heroId"] = _heroId;
            param["dragonId"] = _dragonId;
            param["soldiers"] = soldierStr;

            // A hostile action while the city's protection has not yet ended needs the player to
            // confirm breaking protection before anything is sent; only this path closes all UI
            // after sending.
            if (militaryAct && data.Data.Inst.City.protectEndTime> GameUtils.NowUTC())
            {
                WorldCommon.Inst.ConfirmBreakProtect(() =>
                {
                    // Empty rallyTimeId means joining a rally; a non-empty one (initiating) goes
                    // through START_MARCH like other tasks.
                    if (troopTask == MarchTroopReq.TroopTask.TASK_RALLY && string.IsNullOrEmpty(rallyTimeId)) //加入集结
                    {
                        SendCommand(CommandType.JOIN_RALLY, param);
                    }
                    else //其他出征
                    {
                        SendCommand(CommandType.START_MARCH, param);
                    }
                    UIManager.CloseAll();
                });
            }
            else if (troopTask == MarchTroopReq.TroopTask.TASK_RALLY && string.IsNullOrEmpty(rallyTimeId)) //加入集结
            {
                SendCommand(CommandType.JOIN_RALLY, param);
            }
            else //其他出征
            {
                SendCommand(CommandType.START_MARCH, param);
            }
        }

        protected override void BeforeData()
        {
            UI.titleControl.selectedPage = "march";
            uiHeroAloneItem = UI.heroItem as UIHeroAloneNameItem;
            uiDragonAloneItem = UI.dragonIcon as UIDragonAloneItem;
            // The task decides which further params are read below; fields for other tasks keep
            // their defaults.
            troopTask = (MarchTroopReq.TroopTask)ViewParam.GetObject("task");
            targetMapType = (MAP_TYPE)ViewParam.GetObject("targetMapType");
            targetXy = ViewParam.GetInt("targetXy");
            militaryAct = ViewParam.GetBool("militaryAct");
            if (troopTask == MarchTroopReq.TroopTask.TASK_COLLECT)
            {
                gatherResId = ViewParam.GetString("resourceId");
                mineResNumber = ViewParam.GetInt("mineResNumber");
            }
            else if (troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE)
            {
                targetLeftReinforce = ViewParam.GetInt("leftReinforce");
                // Target user info is only read for reinforcing a castle; SetTaskControl shows it
                // in the same case.
                if (targetMapType == MAP_TYPE.CASTLE)
                {
                    targetUserInfo = (UserInfo)ViewParam.GetObject("targetUser");
                }
            }
            else if (troopTask == MarchTroopReq.TroopTask.TASK_RALLY)
            {
                rallyTimeId = ViewParam.GetString("rallyTimeId");
                rallyLeftTroopsNum = ViewParam.GetInt("rallyLeftTroopsNum");
            }

            UIUitls.SetList(UI.soldierList, RenderSoldierListItem);

            UIUitls.SetList(UI.heroSkillIconList, 
                            (index, obj) =>
                            {
                                // Guards against the list asking for more items than the current
                                // hero's skills.
                                if(heroCfgSkillList != null && index < heroCfgSkillList.Count)
                                {
                                    Skill cfgSkill = heroCfgSkillList[index];
                                    UISkillIcon uiSkillIcon = obj as UISkillIcon;
                                    uiSkillIcon.data = cfgSkill.Id;
                                    uiSkillIcon.InitWithSimpleSid(cfgSkill.Id);
                                }
                            },
                            (context) =>
                            {
                                MusicUtils.PlayDefaultSound();
                                UISkillIcon uiSkillIcon = context.data as UISkillIcon;
                                var popup = UISkillPopup.CreateInstance();
                                // Looks up the selected hero by _heroId at click time, so the
                                // popup follows the current hero.
                                popup.InitWithSkill(data.Data.Inst.HeroById(_heroId).hid, uiSkillIcon.data.ToString(), 0);
                                Popup(popup, uiSkillIcon);
                            });
        }

        protected override void SetData()
        {
            // Defaults to btnMarch; only the rally-join layout switches to btnMarch1, and every
            // later use of marchButton reads this choice.
            marchButton = UI.btnMarch;
            // Soldier-only layouts (joining a rally, or reinforcing anything but a union castle)
            // skip hero, dragon and formation setup, so _heroId stays 0 and the cap is computed
            // without a hero.
            if (MarchOnlySoldier())//除联盟集结以外的军队
            {
                if(troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE)
                {
                    UI.type.selectedPage = "rightPlayer";
                }
                else
                {
                    UI.type.selectedPage = "soldier";
                    marchButton = UI.btnMarch1;
                    // Moves the leadership and carry groups right of the formation list position,
                    // 245 and 548 px, for the soldier-only layout.
                    UI.leadShipGp.x = UI.formationList.x + 245;
                    UI.carryGp.x = UI.formationList.x + 548;
                }
                // Called directly here because _setHero, which normally recomputes the cap, is not
                // run in this branch.
                MaxTroopsNumber();
            }
            else
            {
                UI.type.selectedPage = "rightHero";
                // A hero counts as free when in STATE_FREE; if it is the role's leader its leader
                // state must also be LEADER_STATE_NORMAL.
                freeHeroList = data.Data.Inst.Heros.Where((hero) =>
                {
                    bool isFree = false;
                    if(hero.state == nornera.proto.Hero.HeroState.STATE_FREE)
                    {
                        if (data.Data.Inst.UserRole.leader == hero.hid)
                        {
                            if (data.Data.Inst.UserRole.leaderState == UserRole.LeaderState.LEADER_STATE_NORMAL)
                            {
                                isFree = true;
                            }
                        }
                        else
                        {
                            isFree = true;
                        }
                    }
                    return isFree;
                }).ToList();

                // The comparer's order decides the default hero, since the first entry is
                // auto-selected below.
                freeHeroList.Sort((a,b) =>
                {
                    return TroopsCommon.Inst.MarchHeroCompare(troopTask.ToString(), a, b, gatherResId, targetMapType);
                });

                freeDragonList = data.Data.Inst.Dragons.Where((dragon) =>
                {
                    return dragon.state == nornera.proto.Dragon.DragonState.STATE_FREE;
                }).ToList();

                if (freeHeroList.Count > 0)
                {
                    _heroId = freeHeroList[0].id;
                }
                // Runs even with no free hero so the empty slot is shown and the cap is computed
                // for heroId 0.
                _setHero();

                if (freeDragonList.Count > 0)
                {
                    _dragonId = freeDragonList[0].id;
                }
                _setDragon();

                // The formation list is only built when saved formations exist; its page name is
                // "true" or "false" from the bool.
                bool formationHave = data.Data.Inst.BattalionSavers != null && data.Data.Inst.BattalionSavers.Count > 0;
                UI.formationHave.selectedPage = formationHave.ToString().ToLower();
                if (formationHave)
                {
                    // With formations shown, the leadership and carry groups are placed after the
                    // list and their labels shrink to size 18.
                    UI.leadShipGp.x = UI.formationList.x + UI.formationList.width + 6 ;
                    UI.leadSoldierLabel.textFormat.size = 18;
                    UI.carryGp.x = UI.formationList.x + UI.formationList.width + 188;
                    UI.carryLabel.textFormat.size = 18;
                    UI.resNumberLabel.textFormat.size = 18;
                    UIUitls.SetList(UI.formationList, 
                                    (index,obj) => 
                                    {
                                        UIFormationItem formationItem = obj as UIFormationItem;
                                        formationItem.Init(data.Data.Inst.BattalionSavers[index], index);
                                    },
                                    context =>
                                    {
                                        UIFormationItem formationItem = context.data as UIFormationItem;
                                        ClickFormationHandle(formationItem.battalionSaver, formationItem.seted);
                                    });
                    // Setting numItems after SetList triggers rendering, so the render callback
                    // must already be registered.
                    UI.formationList.numItems = data.Data.Inst.BattalionSavers.Count;
                }
            }
            SetMarchBtnShow();
            SetTaskControl();
            // Only soldier types with a positive count get a troop item; the list order after
            // sorting is the order auto-selection fills in.
            soldierList = data.Data.Inst.Soldiers.Where((soldier) =>
            {
                return soldier.count > 0;
            }).ToList();
            soldierList.Sort(new CustomDataSoldierCompare());

            UI.soldierList.numItems = soldierList.Count;
            UI.empty.selectedPage = soldierList.Count > 0 ? "normal" : "noSoldier";
            if (UI.type.selectedPage.Equals("soldier"))
            {
                // Shifts the empty-state component up 30 px in the soldier-only layout.
                UI.emptyCom.y -= 30;
            }
        }

        private void SetMarchBtnShow()
        {
            // Peaceful collect, dig and reinforce get a task icon, their own button page and the
            // "start_atroop" sound; every other case, including any militaryAct task, gets the
            // plain march button.
            if (!militaryAct && (troopTask == MarchTroopReq.TroopTask.TASK_COLLECT
                ||troopTask == MarchTroopReq.TroopTask.TASK_DIGG 
                || troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE))
            {
                (marchButton.taskIcon as UITroopsTaskIcon).InitWithTask(troopTask.ToString().ToLower());
                if (troopTask == MarchTroopReq.TroopTask.TASK_COLLECT)
                {
                    marchButton.type.selectedPage = "collect";
                }
                else if (troopTask == MarchTroopReq.TroopTask.TASK_DIGG)
                {
                    marchButton.type.selectedPage = "digg";
                }
                else if (troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE)
                {
                    marchButton.type.selectedPage = "reinforce";
                }
                MusicUtils.SetButtonSound(marchButton, "start_atroop");
            }
            else
            {
                marchButton.type.selectedPage = "march";
                MusicUtils.SetButtonSound(marchButton, "start_march", false);
            }
        }
        private void RenderSoldierListItem(int index, GObject obj)
        {
            UITroopItem soldierItem = (UITroopItem)obj;
            if (soldierList != null && index < soldierList.Count)
            {
                nornera.proto.Soldier soldier = soldierList[index];
                // Each item receives the current cap; the last argument is 282 in the "soldier"
                // layout and 0 otherwise.
                soldierItem.Init(nameof(MarchView), soldier, _maxTroopsNum, UI.type.selectedPage.Equals("soldier")?282:0);
            }
        }

        //设置英雄展示
        private void _setHero()
        {
            // A positive _heroId shows the hero with its attributes and skills; otherwise the slot
            // is emptied and the skill list is left as it was.
            if (_heroId > 0)
            {
                UI.heroHave.SetSelectedPage("true");
                uiHeroAloneItem.InitWithId(_heroId);
                uiHeroAloneItem.SetHeroAttrShow(true, -7, -4);
                uiHeroAloneItem.SetTitleBgVisible(false);
                // The leader flag is shown on the view's own flag and hidden on the item.
                UI.leaderFlag.visible = uiHeroAloneItem.IsLeader;
                uiHeroAloneItem.HideLeaderFlag();
                heroCfgSkillList = HeroCommon.Inst.GetHeroSkills(_heroId);
                UI.heroSkillIconList.numItems = heroCfgSkillList.Count;
            }
            else
            {
                UI.heroHave.SetSelectedPage("false");
                uiHeroAloneItem.InitEmpty();
            }

            // Always recomputes the cap, but does not change soldier counts; callers that change
            // the hero follow up with ChangeHeroHandle when counts must shrink.
            MaxTroopsNumber();
        }

        //选择英雄时候调用
        public void ChangeHero(int heroId)
        {
            UI.popupGp.visible = false;
            // Ids not in the free list are ignored, though the popup is closed either way.
            foreach (var hero in freeHeroList)
            {
                if (hero.id == heroId)
                {
                    _heroId = heroId;
                    _setHero();
                    ChangeHeroHandle();
                    break;
                }
            }
        }

        private void _setDragon()
        {
            if (_dragonId > 0)
            {
                UI.dragonControl.SetSelectedPage("normal");
                uiDragonAloneItem.InitWithId(_dragonId);
                uiDragonAloneItem.SetTitleBgVisible(false);
                var talentIcon = UI.dragonTalentIcon as UISkillIcon;
                // The talent sid comes from the dragon config entry keyed by the dragon's gid.
                string talentSid = Config.Inst.DragonHash[data.Data.Inst.DragonById(_dragonId).gid].Talent;
                talentIcon.data = talentSid;
                talentIcon.InitWithDragonTalent(talentSid);
            }
            else
            {
                // No dragon selected: "empty" when the player owns any dragon (free or not),
                // "lock" when they own none, which also blocks the dragon icon click.
                if ((freeDragonList.Count > 0) || (data.Data.Inst.Dragons.Count > 0))
                {
                    UI.dragonControl.SetSelectedPage("empty");
                    uiDragonAloneItem.InitWithId(0);
                }
                else
                {
                    UI.dragonControl.SetSelectedPage("lock");
                    uiDragonAloneItem.InitWithId(0);
                }
            }
        }

        public void ChangeDragon(int dragonId)
        {
            UI.popupGp.visible = false;
            foreach (var dragon in freeDragonList)
            {
                if (dragon.id == dragonId)
                {
                    _dragonId = dragonId;
                   _setDragon();
                    break;
                }
            }
        }

        //出征任务左上角
        private void SetTaskControl()
        {
            // A collect task without a resource id falls through to "other".
            if(troopTask == MarchTroopReq.TroopTask.TASK_COLLECT && !string.IsNullOrEmpty(gatherResId))
            {
                UI.task.selectedPage = "collect";
                (UI.resIcon as UIResourceIcon).InitWithRid(gatherResId);
            }
            else if(troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE && targetMapType == MAP_TYPE.CASTLE)
            {
                UI.task.selectedPage = "reinforce";
                SetUserReinforceInfo();
            }
            else
            {
                UI.task.selectedPage = "other";
            }
        }

        public void MaxTroopsNumber()
        {
            // Example: with a lead capacity of 5000 and targetLeftReinforce 3000, a reinforce task
            // gets a cap of 3000; an initiating rally would keep 5000.
            int maxTroopsNum = TroopsCommon.Inst.MaxLeadTroopsNum(_heroId, troopTask.ToString());
            if (troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE)
            {
                _maxTroopsNum = Mathf.Min(targetLeftReinforce, maxTroopsNum);
            }
            //集结：如果是发起集结，总人数还是受到带兵量的制约      如果是加入集结，还需要受到剩余数量的制约
            else if(troopTask == MarchTroopReq.TroopTask.TASK_RALLY && !string.IsNullOrEmpty(rallyTimeId))
            {
                _maxTroopsNum = maxTroopsNum;
            }
            else if(troopTask== MarchTroopReq.TroopTask.TASK_RALLY)//加入集结
            {
                _maxTroopsNum = Mathf.Min(rallyLeftTroopsNum, maxTroopsNum);
            }
            else
            {
                _maxTroopsNum = maxTroopsNum;
            }
        }

        //当自己更改下单条兵的数量时候调用
        public void UpdateTroopsAndCarry()
        {

            // Passing string.Empty as the excluded sid totals the items as a whole rather than
            // leaving out one troop type.
            Params alreadyParam = AlreadySelectSoldierParams(string.Empty);
            int number = alreadyParam.GetInt("number");
            UIUitls.Set(UI.leadSoldierLabel, GameUtils.FormatStr("{0}/{1}", GameUtils.FormatThousandNumber(number), GameUtils.FormatThousandNumber(_maxTroopsNum)));

            float _carry = alreadyParam.GetFloat("carry");
            // The raw carry is rounded up first, then adjusted for the hero's buffs; the last flag
            // is true only for TASK_ATTACK_CITY.
            int carry = buff.MilitaryBuff.Inst.ArmyWeight(_heroId, Mathf.CeilToInt(_carry), (troopTask == MarchTroopReq.TroopTask.TASK_ATTACK_CITY));
            UIUitls.Set(UI.carryLabel, GameUtils.FormatThousandNumber(carry));
            if (UI.task.selectedPage.Equals("collect"))
            {
                UIUitls.Set(UI.resNumberLabel, mineResNumber);
            }
            // Both groups are resized so the changed label widths lay out correctly.
            UI.gatherResGp.EnsureBoundsCorrect();
            UI.carryGp.EnsureBoundsCorrect();

            //更新按钮进军时间
            float targetDistance = TroopsCommon.Inst.CalcMarchingDistance(targetMapType, data.Data.Inst.City.xy, targetXy);
            string soldiers = AppendSoldierStr();
            int timeAtSecond = 0;
            // With no soldiers selected the time shown is 0 rather than a calculated time.
            if (!string.IsNullOrEmpty(soldiers))
            {
                timeAtSecond = TroopsCommon.Inst.CalcTroopsMarchTime(_heroId, troopTask.ToString(), targetDistance, soldiers, rallyTimeId);
            }
            GTextField lblMarch = marchButton.GetChild("label").asTextField;
            UIUitls.Set(lblMarch, GameUtils.FormatLeftTime(timeAtSecond));
        }

        //出征任务是除联盟集结以外的
        private bool MarchOnlySoldier()
        {
            // True for joining a rally or reinforcing anything other than a union castle; these
            // modes use no hero or dragon.
            if ((troopTask == MarchTroopReq.TroopTask.TASK_RALLY && string.IsNullOrEmpty(rallyTimeId))
                || (troopTask == MarchTroopReq.TroopTask.TASK_REINFORCE && targetMapType != MAP_TYPE.UNION_CASTLE))
            {
                return true;
            }
            return false;
        }

       

        /// <summary>
        /// Example: counts 600 and 400 (total 1000) with a new cap of 800 give excess 200; each
        /// loses ceil(200 × share), i.e. 120 and 80, leaving 480 and 320. Rounding up means the
        /// total can end slightly under the cap but not over it.
        /// </summary>
        private void ChangeHeroHandle()
        {
            int number = 0;
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                // The new cap is pushed to every item before the excess is measured.
                uiTroopItem.SetMaxNumber(_maxTroopsNum);
                number += uiTroopItem.Number;
            }
            int temp = number - _maxTroopsNum;
            if (temp > 0)
            {
                foreach (var item in items)
                {
                    UITroopItem uiTroopItem = item as UITroopItem;
                    if (uiTroopItem.Number > 0)
                    {
                        // The share uses the total from before any reduction, so each item shrinks
                        // in proportion to its original count.
                        uiTroopItem.Number -= Mathf.CeilToInt(temp * (uiTroopItem.Number * 1.0f) / number);
                    }
                }
            }
            UpdateTroopsAndCarry();
        }

        //清空所有士兵数量
        private void ClearTroopsNumber()
        {
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                uiTroopItem.SetNumber(0);
            }
        }
        
        //自动选择士兵
        private void AutoSelectSoldiers()
        {
            // SetTroopsNumber assumes counts start at zero, which _onQuickChooseHander ensures by
            // clearing first; on the AfterData call the items are still at their initial counts.
            SetTroopsNumber();
            UpdateTroopsAndCarry();
            UI.selection.SetSelectedPage("true");
        }

        //根据 （总数量和负载) 设置兵种的数量 
        private void SetTroopsNumber()
        {
            // Carry limiting applies only to collect tasks with a known positive resource amount.
            bool isCollect = (troopTask == MarchTroopReq.TroopTask.TASK_COLLECT && mineResNumber > 0);
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                // Items are filled one by one in list order, each against the total of the others
                // as already set, so earlier soldier types take the cap first.
                Params alreadyParam = AlreadySelectSoldierParams(uiTroopItem.sid);
                
                int number = alreadyParam.GetInt("number");
                int left = _maxTroopsNum - number;
                if(isCollect)
                {
                    int equalMineNums = Mathf.RoundToInt(buff.CommonBuff.Inst.OriginValueWithBuffOutBattle(_heroId, mineResNumber, config.Config.Inst.BuffIds.ArmyWeightRateId));
                    float _carry = alreadyParam.GetFloat("carry");//当前已有的载量
                    float singleCarry = config.Config.Inst.SoldierHash[uiTroopItem.sid].Carry;//此兵种的载量
                    // Example: a buffed mine amount of 1000, 400 carry already taken by other
                    // items and a per-soldier carry of 7 give ceil(600 / 7) = 86 soldiers.
                    int _left = Mathf.CeilToInt((equalMineNums - _carry) / singleCarry) ;//可带兵的数量
                    left = Mathf.Min(left, _left);
                }
                // The value is a request; any clamping to the soldier type's own count happens
                // inside SetNumber.
                uiTroopItem.SetNumber(left);
            }
        }

        private void ClickFormationHandle(BattalionSaver battalionSaver, bool formationSeted)
        {
            // A saved formation applies its hero, dragon and soldiers; an unset one offers to go
            // to the mass building to set it up.
            if (formationSeted)
            {
                _heroId = battalionSaver.heroId;
                bool heroValid = false;
                // The saved hero is used only if it is still in the free list; otherwise the
                // fallback below decides.
                if (_heroId > 0)
                {
                    foreach (var hero in freeHeroList)
                    {
                        if (hero.id == _heroId)
                        {
                            heroValid = true;
                            break;
                        }
                    }

                }
                if (!heroValid || _heroId == 0)
                {
                    int switchState = data.LocalData.Inst.GetBattalionSaverValue(battalionSaver.id);
                    // The locally stored value packs two switches: tens digit 1 means fall back to
                    // the first free hero, units digit 1 the first free dragon. For example 11
                    // enables both, 10 only the hero, 1 only the dragon.
                    if (switchState / 10 == 1 && freeHeroList.Count > 0)
                    {
                        _heroId = freeHeroList[0].id;
                    }
                    else
                    {
                        _heroId = 0;
                    }

                }
                // _setHero recomputes the cap before the soldiers are applied, so the formation's
                // counts are limited by the new hero's cap.
                _setHero();

                _dragonId = battalionSaver.dragonId;
                bool dragonValid = false;
                if (_dragonId > 0)
                {
                    foreach (var dragon in freeDragonList)
                    {
                        if (dragon.id == _dragonId)
                        {
                            dragonValid = true;
                            break;
                        }
                    }

                }
                if (!dragonValid || _dragonId == 0)
                {
                    int switchState = data.LocalData.Inst.GetBattalionSaverValue(battalionSaver.id);
                    if (switchState % 10 == 1 && freeDragonList.Count > 0)
                    {
                        _dragonId = freeDragonList[0].id;
                    }
                    else
                    {
                        _dragonId = 0;
                    }

                }
                _setDragon();

                SetBattalionSaverSoldiers(battalionSaver.soldiers);
            }
            else
            {
                Confirm(MessageKey.March_toSetFormation, () => {
                    UICommon.Inst.GoSceneCallBack(() =>
                    {
                        var buildMass = BuildingCommon.Inst.GetMaxLevelBuilding(config.Config.Inst.BuildingIds.MassId);
                        if (buildMass != null)
                        {
                            ObjectUtils.CitySceneLogic().GotoBuild(buildMass.level, Config.Inst.BuildingIds.MassId, buildMass.id);
                            // The context params are stored so the mass building can open its
                            // formation setup screen.
                            data.LocalCache.Inst.UIContextParams = new Params() { { "type", ContextType.FORMATION_SET } };
                        }
                        else
                        {
                            // With no mass building the call uses level 0 and id 0.
                            ObjectUtils.CitySceneLogic().GotoBuild(0, config.Config.Inst.BuildingIds.MassId, 0);
                        }
                    }, SceneType.CITY);
                });
                
            }
        }
        private void SetBattalionSaverSoldiers(string soldiers)
        {

            // With no soldiers at all only the labels are refreshed and the selection page is left
            // unchanged.
            if (!UI.empty.selectedPage.Equals("normal"))//无兵
            {
                UpdateTroopsAndCarry();
                return;
            }

            // Clearing first means each item's limit below counts only items already set in this
            // pass.
            ClearTroopsNumber();

            Dictionary<string, int> soldierHash = new Dictionary<string, int>();
            // Expects "sid,count," pairs; a trailing comma leaves a final empty element, which the
            // empty-sid check skips.
            string[] soldierList = soldiers.Split(',');
            for (int i = 0; i < soldierList.Length; i += 2)
            {
                string sid = soldierList[i];
                if (!sid.Equals(string.Empty))
                {
                    soldierHash.Add(sid, int.Parse(soldierList[i + 1]));
                }

            }
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                uiTroopItem.SetMaxNumber(_maxTroopsNum);
                int number;
                // Soldier types missing from the formation get 0, the default for TryGetValue's
                // out value.
                soldierHash.TryGetValue(uiTroopItem.sid, out number);
                Params alreadyParam = AlreadySelectSoldierParams(uiTroopItem.sid);
                int everNumber = alreadyParam.GetInt("number");
                // Example: cap 1000, 700 already set on earlier items and 500 requested here
                // yields 300.
                number = Mathf.Min(_maxTroopsNum - everNumber, number);
                uiTroopItem.SetNumber(number);
            }
            UpdateTroopsAndCarry();
            // Marks the selection as filled so the quick-choose button clears on its next press.
            UI.selection.SetSelectedPage("true");
        }

        public Params AlreadySelectSoldierParams(string exceptSid)
        {
            Params param = new Params();

            int number = 0;
            float carry = 0;
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                // Null items are skipped, and the item whose sid matches exceptSid is left out so
                // callers learn what remains for that type.
                if (uiTroopItem != null && !uiTroopItem.sid.Equals(exceptSid))
                {
                    number += uiTroopItem.Number;
                    // Carry is the count times the per-soldier carry from the soldier config.
                    carry += uiTroopItem.Number * config.Config.Inst.SoldierHash[uiTroopItem.sid].Carry;
                }
            }
            param["number"] = number;
            param["carry"] = carry;
            return param;
        }

        /// <summary>
        /// Builds "sid,count," for each item with a positive count, trailing comma included; this
        /// matches the format SetBattalionSaverSoldiers parses.
        /// </summary>
        private string AppendSoldierStr()
        {
            StringBuilder bilder = new StringBuilder();
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                if (uiTroopItem.Number > 0)
                {
                    bilder.Append(uiTroopItem.sid);
                    bilder.Append(",");
                    bilder.Append(uiTroopItem.Number);
                    bilder.Append(",");
                }
            }
            if (bilder.Length > 0)
            {
                return bilder.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        //调整上限
        public void AdjustLimitSoldierNum(string currentSid)
        {
            // Example: cap 1000, items A = 300 and current B = 500; B stays since 500 ≤ 700, and
            // A's limit becomes (1000 − 800) + 300 = 500. Had B been 800, it would be cut to 700.
            int numExceptSelf = 0;
            int number = 0;
            UITroopItem currentTroopItem = null;
            //统计所有数量(除了自己)
            var items = UI.soldierList.GetChildren();
            foreach (var item in items)
            {
                UITroopItem uiTroopItem = item as UITroopItem;
                number += uiTroopItem.Number;
                if (!uiTroopItem.sid.Equals(currentSid))
                {
                    numExceptSelf += uiTroopItem.Number;
                }
                else
                {
                    currentTroopItem = uiTroopItem;
                }
            }

            // If no item has currentSid nothing is clamped, but the labels are still refreshed.
            if (currentTroopItem != null)
            {
                int left = _maxTroopsNum - numExceptSelf;
                if (currentTroopItem.Number > left)
                {
                    currentTroopItem.SetNumber(left, true);
                }
                else
                {
                    foreach (var item in items)
                    {
                        UITroopItem uiTroopItem = item as UITroopItem;
                        if (!uiTroopItem.sid.Equals(currentSid))
                        {
                            // Each other item may grow by the room left under the cap on top of
                            // its own count.
                            uiTroopItem.SetLimit((_maxTroopsNum - number) + uiTroopItem.Number);
                        }
                    }
                }
            }
            UpdateTroopsAndCarry();
        }

        protected override void AfterData()
        {
            // Runs after SetData so the troop items exist and the cap is known; it fills soldiers
            // and sets the selection page to "true".
            AutoSelectSoldiers();
        }

        private void SetUserReinforceInfo()
        {
            // Only set for reinforcing a castle; otherwise the reinforce panel is left untouched.
            if (targetUserInfo != null)
            {
                (UI.userIcon as UIPlayerIcon).InitWithUserRole(targetUserInfo);
                UIUitls.Set(UI.userName, targetUserInfo.userName);
                (UI.userXyLabel as UILocationLabel).Init(targetUserInfo.xy,targetUserInfo.kingdom);

                // The bar shows the target's current reinforcement against its maximum, with the
                // numbers formatted in thousands.
                UI.leftCapacityPb.max = targetUserInfo.maxReinforce;
                UI.leftCapacityPb.value = targetUserInfo.reinforce;
                GTextField value = UI.leftCapacityPb.GetChild("value").asTextField;
                UIUitls.Set(value, GameUtils.FormatThousandNumber(targetUserInfo.reinforce) + "/" +
                    GameUtils.FormatThousandNumber(targetUserInfo.maxReinforce));
            }
        }

        //点击帮助图标
        private void _iconHandle()
        {
            //点击司令
            UI.leaderShipIcon.onClick.Set(() =>
            {
                // Help popups for leadership and carry, wired once from Handle.
                Popup(PopupKey.LeaderShip_tips, UI.leaderShipIcon);
            });
            //点击负重
            UI.carryIcon.onClick.Set(() =>
            {
                Popup(PopupKey.MarchCarry_tips, UI.carryIcon);
            });
        }
    }
}
