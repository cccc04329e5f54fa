/*
 * Prepares a challenge march. The player picks one free hero, optionally one free dragon, and a
 * soldier count for each troop type, then the march button sends the selection. SetData builds the
 * free hero, dragon and soldier lists and preselects the cached or best candidates, and AfterData
 * auto-fills soldiers up to the lead limit. That limit depends on the selected hero, so every hero
 * change reruns ChangeHeroHandle to rescale counts, while AdjustLimitSoldierNum keeps per-item
 * limits consistent when one count changes. The troop items in UI.soldierList hold the live counts
 * that every total and the send string are read from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using FairyGUI;
using nornera.proto;
using UI.military;
using UnityEngine;
using UI.components;
using System.Text;
using data;
using manager;
using Soldier = nornera.proto.Soldier;
using Hero = nornera.proto.Hero;
using Dragon = nornera.proto.Dragon;

namespace UI.main {
    public class ChallengeAtkView : BaseView<UI.military.UIMarch> {

        /// <summary>
        /// Owned soldiers with a positive count, in the order the soldier list renders them.
        /// </summary>
        private List<Soldier> soldierList;
        private List<Hero> freeHeroList;
        private List<Dragon> freeDragonList;
        private List<Skill> heroCfgSkillList;
        /// <summary>
        /// Selected hero and dragon ids; 0 means none is selected.
        /// </summary>
        private int _heroId;
        private int _dragonId;
        /// <summary>
        /// Typed views of UI.heroItem and UI.dragonIcon, assigned in BeforeData.
        /// </summary>
        private UIHeroAloneNameItem uiHeroAloneItem;
        private UIDragonAloneItem uiDragonAloneItem;

        public ChallengeAtkView() {

        }

        protected override UIMarch InitUI() {
            return UIMarch.CreateInstance();
        }

        protected override void Handle() {
            SetStrokeAlpha();
            // Tapping the hero slot hides its highlight and opens the chooser with the other free
            // heroes.
            UI.heroItem.onClick.Set((EventContext context) => {
                uiHeroAloneItem.HideHighLight();
                SetHeroPopupShow();
            });
            UI.dragonIcon.onClick.Set((EventContext context) => {
                // The lock page means the player owns no dragon, so the chooser is not opened.
                if (UI.dragonControl.selectedPage.Equals("lock")) {
                    return;
                }
                SetDragonPopupShow();
            });
            UI.btnMarch.onClick.Set(() => {
                // An empty selection string means every troop item holds zero, so the challenge is
                // not sent.
                string soldierStr = AppendSoldierStr();
                if (string.IsNullOrEmpty(soldierStr)) {
                    Tips(MessageKey.March_noSoldier,GameTips.TIPSICON.ALERT);
                    return;
                }
                Params data = new Params();
                data["heroId"] = _heroId;
                data["dragonId"] = _dragonId;
                data["soldiers"] = soldierStr;
                SendCommand(CommandType.START_CHALLENGE, data);
            });
            UI.quickChooseButton.onClick.Set(() => {
                ClearTroopsNumber();
                // The selection page makes this button a toggle. On "false", counts are
                // auto-filled and the page becomes "true". On "true", the just-cleared counts stay
                // at zero, the total label is refreshed and the page goes back to "false".
                if (UI.selection.selectedPage.Equals("false")) {
                    AutoSelectSoldiers();
                }
                else {
                    UpdateTroopsAndCarry();
                    UI.selection.SetSelectedPage("false");
                }
            });
            UI.clearHeroButton.onClick.Set(() => {
                // Clearing the hero changes the lead limit, so counts are rescaled through
                // ChangeHeroHandle; clearing the dragon needs no such step.
                _heroId = 0;
                _setHero();
                ChangeHeroHandle();
            });
            UI.clearDragonButton.onClick.Set(() => {
                _dragonId = 0;
                _setDragon();
            });
            UI.dragonTalentIcon.onClick.Set(() => {
                MusicUtils.PlayDefaultSound();
                UI.dragoncave.UITalentPopup uiTalent = global::UI.dragoncave.UITalentPopup.CreateInstance();
                uiTalent.Init(UI.dragonTalentIcon.data.ToString(), _dragonId);
                Popup(uiTalent, UI.dragonTalentIcon);
            });
            // Tapping the mask closes the shared hero or dragon chooser.
            UI.popupMask.onClick.Set(() => {
                UI.popupGp.visible = false;
            });
            _iconHandle();
        }

        //将按钮文字阴影淡化
        private void SetStrokeAlpha() {
            GTextField btnTitleText = UI.btnMarch.GetChild("title").asTextField;
            // Color is a struct, so the alpha is changed on a copy that is then written back to
            // strokeColor.
            Color btnTitleColor = btnTitleText.strokeColor;
            btnTitleColor.a = 0.3f;
            btnTitleText.strokeColor = btnTitleColor;
            GTextField btnLabelText = UI.btnMarch.GetChild("label").asTextField;
            Color btnLabelColor = btnLabelText.strokeColor;
            btnLabelColor.a = 0.3f;
            btnLabelText.strokeColor = btnLabelColor;
        }

        private void SetHeroPopupShow() {
            // The currently selected hero is left out of the choices, so the chooser offers only
            // replacements.
            if (_heroId > 0) {
                List<Hero> filteredHeroList = freeHeroList.FindAll((hero) => {
                    return hero.id != _heroId;
                });
                UI.heroOrDragonChoose.InitWithHero(filteredHeroList);
            }
            else {
                UI.heroOrDragonChoose.InitWithHero(freeHeroList);
            }
            UI.popupGp.visible = true;
            // The chooser is placed left of the hero slot, overlapping it by 10 units and raised
            // 26 units; the dragon chooser uses the same rule with a 58-unit lift.
            UI.heroOrDragonChoose.SetXY(UI.heroItem.x - UI.heroOrDragonChoose.width + 10, UI.heroItem.y - 26);
        }

        private void SetDragonPopupShow() {
            if (_dragonId > 0) {
                List<Dragon> filteredDragonList = freeDragonList.FindAll((dragon) => {
                    return dragon.id != _dragonId;
                });
                UI.heroOrDragonChoose.InitWithDragon(filteredDragonList);
            }
            else {
                UI.heroOrDragonChoose.InitWithDragon(freeDragonList);
            }
            UI.popupGp.visible = true;
            UI.heroOrDragonChoose.SetXY(UI.dragonIcon.x - UI.heroOrDragonChoose.width + 10, UI.dragonIcon.y - 58);
        }

        protected override void BeforeData() {
            MusicUtils.SetButtonSound(UI.btnMarch, "start_march");
            UI.titleControl.selectedPage = "challenge";
            UI.btnMarch.type.selectedPage = "challenge";
            uiHeroAloneItem = UI.heroItem as UIHeroAloneNameItem;
            uiDragonAloneItem = UI.dragonIcon as UIDragonAloneItem;
            UIUitls.SetList(UI.soldierList, RenderSoldierListItem);
            // Each skill icon stores its skill id in data, so the click handler can open the popup
            // for that skill of the selected hero; the index guard covers a list longer than
            // heroCfgSkillList.
            UIUitls.SetList(UI.heroSkillIconList, (int index, GObject obj) => {
                if (heroCfgSkillList != null && index < heroCfgSkillList.Count) {
                    Skill skill = heroCfgSkillList[index];
                    UISkillIcon skillIcon = obj as UISkillIcon;
                    skillIcon.data = skill.Id;
                    skillIcon.InitWithSimpleSid(skill.Id);
                }
            }, (EventContext context) => {
                MusicUtils.PlayDefaultSound();
                UISkillIcon skillIcon = context.data as UISkillIcon;
                UI.hero.UISkillPopup uiSkillPopup = global::UI.hero.UISkillPopup.CreateInstance();
                uiSkillPopup.InitWithSkill(data.Data.Inst.HeroById(_heroId).hid, skillIcon.data.ToString());
                Popup(uiSkillPopup, skillIcon);
            });
        }

        protected override void SetData() {
            UI.type.selectedPage = "rightHero";
            freeHeroList = data.Data.Inst.Heros.Where((Hero hero) => {
                return hero.state == Hero.HeroState.STATE_FREE;
            }).ToList();
            // Free heroes are ordered by military score, highest first, so freeHeroList[0] is the
            // strongest default.
            freeHeroList.Sort((Hero a, Hero b) => {
                return -HeroCommon.Inst.HeroMilitaryScore(a.hid).CompareTo(HeroCommon.Inst.HeroMilitaryScore(b.hid));
            });
            if (freeHeroList.Count > 0) {
                // The cached challenge hero is reused only while it is still free; if _heroId is
                // still 0 afterwards, the top-scored hero is chosen.
                if (data.LocalCache.Inst.ChallengeHeroId > 0) {
                    foreach (Hero hero in freeHeroList) {
                        if (hero.id == data.LocalCache.Inst.ChallengeHeroId) {
                            _heroId = data.LocalCache.Inst.ChallengeHeroId;
                            break;
                        }
                    }
                }
                if (_heroId == 0) {
                    _heroId = freeHeroList[0].id;
                }
            }
            _setHero();
            freeDragonList = data.Data.Inst.Dragons.Where((Dragon dragon) => {
                return dragon.state == Dragon.DragonState.STATE_FREE;
            }).ToList();
            if (freeDragonList.Count > 0) {
                // Dragons follow the same cached-then-first rule, but their list is not sorted, so
                // the fallback is the first free dragon in data order.
                if (data.LocalCache.Inst.ChallengeDragonId > 0) {
                    foreach (Dragon dragon in freeDragonList) {
                        if (dragon.id == data.LocalCache.Inst.ChallengeDragonId) {
                            _dragonId = data.LocalCache.Inst.ChallengeDragonId;
                            break;
                        }
                    }
                }
                if (_dragonId == 0) {
                    _dragonId = freeDragonList[0].id;
                }
            }
            _setDragon();
            soldierList = data.Data.Inst.Soldiers.Where((Soldier soldier) => {
                return soldier.count > 0;
            }).ToList();
            // Soldiers with higher stars come first, and within the same star they are ordered by
            // ascending type grade.
            soldierList.Sort((Soldier x, Soldier y) => {
                config.Soldier xCfg = Config.Inst.SoldierHash[x.sid];
                config.Soldier yCfg = Config.Inst.SoldierHash[y.sid];
                int result = -xCfg.Star.CompareTo(yCfg.Star);
                if (result == 0) {
                    result = BarracksCommon.Inst.GetSoldierTypeGrade(xCfg.Type).CompareTo(BarracksCommon.Inst.GetSoldierTypeGrade(yCfg.Type));
                }
                return result;
            });
            UI.soldierList.numItems = soldierList.Count;
            UI.empty.selectedPage = soldierList.Count > 0 ? "normal" : "noSoldier";
        }

        private void RenderSoldierListItem(int index, GObject obj) {
            UI.military.UITroopItem troopItem = (UI.military.UITroopItem)obj;
            if (soldierList != null && index < soldierList.Count) {
                Soldier soldier = soldierList[index];
                // Each troop item receives the current lead limit as its maximum.
                troopItem.Init("ChallengeAfkView", soldier, MaxTroopsNumber());
            }
        }

        private void _setHero() {
            if (_heroId > 0) {
                UI.heroHave.SetSelectedPage("true");
                uiHeroAloneItem.InitWithId(_heroId, string.Empty);
                uiHeroAloneItem.SetHeroAttrShow(true, -7, -4);
                uiHeroAloneItem.SetTitleBgVisible(false);
                // The leader flag is shown on the view and hidden on the item, so it appears only
                // once.
                UI.leaderFlag.visible = uiHeroAloneItem.IsLeader;
                uiHeroAloneItem.HideLeaderFlag();
                // The hero's skills are kept in heroCfgSkillList for the skill icon renderer, and
                // their count sets numItems.
                heroCfgSkillList = HeroCommon.Inst.GetHeroSkills(_heroId);
                UI.heroSkillIconList.numItems = heroCfgSkillList.Count;
            }
            else {
                UI.heroHave.SetSelectedPage("false");
                uiHeroAloneItem.InitEmpty();
            }
        }

        public void ChangeHero(int heroId) {
            // The popup closes even when heroId is not a free hero, and in that case the selection
            // stays unchanged.
            UI.popupGp.visible = false;
            foreach (Hero hero in freeHeroList) {
                if (hero.id == heroId) {
                    _heroId = heroId;
                    _setHero();
                    ChangeHeroHandle();
                    break;
                }
            }
        }

        private void _setDragon() {
            if (_dragonId > 0) {
                UI.dragonControl.SetSelectedPage("normal");
                uiDragonAloneItem.InitWithId(_dragonId);
                uiDragonAloneItem.SetTitleBgVisible(false);
                UISkillIcon talentIcon = UI.dragonTalentIcon as UISkillIcon;
                string talentId = Config.Inst.DragonHash[data.Data.Inst.DragonById(_dragonId).gid].Talent;
                talentIcon.data = talentId;
                talentIcon.InitWithDragonTalent(talentId);
            }
            else {
                // Free dragons are a subset of owned dragons, so the lock page appears only when
                // the player owns no dragon at all; owning only busy dragons shows the empty page.
                if (freeDragonList.Count > 0 || data.Data.Inst.Dragons.Count > 0) {
                    UI.dragonControl.SetSelectedPage("empty");
                }
                else {
                    UI.dragonControl.SetSelectedPage("lock");
                }
                uiDragonAloneItem.InitWithId(0);
            }
        }

        public void ChangeDragon(int dragonId) {
            UI.popupGp.visible = false;
            foreach (Dragon dragon in freeDragonList) {
                if (dragon.id == dragonId) {
                    _dragonId = dragonId;
                    _setDragon();
                    break;
                }
            }
        }

        private int MaxTroopsNumber() {
            // The limit depends on _heroId, so it is read again after every hero change.
            int maxLeadNumber = TroopsCommon.Inst.MaxLeadTroopsNum(_heroId, string.Empty);
            return maxLeadNumber;
        }

        public void UpdateTroopsAndCarry() {
            int maxLead = MaxTroopsNumber();
            Params param = AlreadySelectSoldierParams(string.Empty);
            int allNumber = param.GetInt("number");
            UIUitls.Set(UI.leadSoldierLabel, GameUtils.FormatStr("{0}/{1}", GameUtils.FormatThousandNumber(allNumber), GameUtils.FormatThousandNumber(maxLead)));
            // Only the lead total is shown in this view; the carry group stays hidden.
            UI.carryGp.visible = false;
        }

        //exceptSid:除了某支军队剩下的兵力数
        public Params AlreadySelectSoldierParams(string exceptSid) {
            // Sums counts, and count times the soldier's configured Carry, over every troop item
            // whose sid differs from exceptSid. UpdateTroopsAndCarry passes string.Empty to total
            // every item with a non-empty sid.
            Params data = new Params();
            int numberTotal = 0;
            float carryTotal = 0;
            GObject[] list = UI.soldierList.GetChildren();
            foreach (GObject obj in list) {
                UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                if (!item.sid.Equals(exceptSid)) {
                    numberTotal = numberTotal + item.Number;
                    carryTotal = carryTotal + item.Number * Config.Inst.SoldierHash[item.sid].Carry;
                }
            }
            data["number"] = numberTotal;
            data["carry"] = carryTotal;
            return data;
        }

        private void SetTroopsNumber() {
            int maxLead = MaxTroopsNumber();
            GObject[] list = UI.soldierList.GetChildren();
            // Items are filled one after another, each to the lead limit minus the current total
            // of the others, so earlier items in list order take capacity first. For example, with
            // a limit of 1000 and all counts at 0, the first item is asked for 1000; if it keeps
            // 600, the second is asked for 400.
            for (int index = 0; index < list.Length; index++) {
                UI.military.UITroopItem item = list[index] as UI.military.UITroopItem;
                Params param = AlreadySelectSoldierParams(item.sid);
                int numberTotal = param.GetInt("number");
                int leftNumber = maxLead - numberTotal;
                item.SetNumber(leftNumber);
            }
        }

        private void ClearTroopsNumber() {
            GObject[] list = UI.soldierList.GetChildren();
            for (int index = 0; index < list.Length; index++) {
                UI.military.UITroopItem item = list[index] as UI.military.UITroopItem;
                item.SetNumber(0);
            }
        }

        private string AppendSoldierStr() {
            StringBuilder result = new StringBuilder();
            GObject[] list = UI.soldierList.GetChildren();
            foreach (GObject obj in list) {
                UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                // Each selected troop appends "sid,count,", so two troops give for example
                // "a,300,b,200," with a trailing comma.
                if (item.Number > 0) {
                    result.Append(item.sid);
                    result.Append(",");
                    result.Append(item.Number);
                    result.Append(",");
                }
            }
            if (result.Length > 0) {
                return result.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// The selection page becomes "true", so the next tap on the quick-choose button clears the
        /// counts instead of filling them.
        /// </summary>
        private void AutoSelectSoldiers() {
            SetTroopsNumber();
            UpdateTroopsAndCarry();
            UI.selection.SetSelectedPage("true");
        }

        public void AdjustLimitSoldierNum(string currentSid) {
            int allSoldierNumber = 0;
            int allSoldierNumberWithoutCurrent = 0;
            UITroopItem currentItem = null;
            GObject[] list = UI.soldierList.GetChildren();
            foreach (GObject obj in list) {
                UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                allSoldierNumber += item.Number;
                if (!item.sid.Equals(currentSid)) {
                    allSoldierNumberWithoutCurrent += item.Number;
                }
                else {
                    currentItem = item;
                }
            }
            if (currentItem != null) {
                int maxLead = MaxTroopsNumber();
                int leftNumber = maxLead - allSoldierNumberWithoutCurrent;
                // When the changed item exceeds the capacity the others leave, it is clamped to
                // that capacity. Otherwise each other item's limit becomes its own count plus the
                // unused capacity. Example: limit 1000, current A=300, B=200, C=100 gives a total
                // of 600, so B's limit is 1000-600+200=600 and C's is 500.
                if (currentItem.Number > leftNumber) {
                    currentItem.SetNumber(leftNumber, true);
                }
                else {
                    GObject[] otherList = UI.soldierList.GetChildren();
                    foreach (GObject obj in otherList) {
                        UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                        if (!item.sid.Equals(currentSid)) {
                            item.SetLimit(maxLead - allSoldierNumber + item.Number);
                        }
                    }
                }
            }
            UpdateTroopsAndCarry();
        }

        protected override void AfterData() {
            // Auto-fill runs when data is applied, without clearing the counts first.
            AutoSelectSoldiers();
        }

        private void ChangeHeroHandle() {
            int maxLead = MaxTroopsNumber();
            int allNumber = 0;
            GObject[] soldierItemList = UI.soldierList.GetChildren();
            foreach (GObject obj in soldierItemList) {
                UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                // Every item gets the new maximum before the counts are totalled against it.
                item.SetMaxNumber(maxLead);
                allNumber = allNumber + item.Number;
            }
            int overNumber = allNumber - maxLead;
            if (overNumber > 0) {
                GObject[] filteredSoldierItemList = UI.soldierList.GetChildren();
                foreach (GObject obj in filteredSoldierItemList) {
                    UI.military.UITroopItem item = obj as UI.military.UITroopItem;
                    if (item.Number > 0) {
                        // The excess is removed in proportion to each item's share, rounded up.
                        // Example: limit 800, items 600 and 400 give an excess of 200, so they
                        // drop by 120 and 80 to 480 and 320. Because the excess is smaller than
                        // the total, no reduction exceeds an item's count, so no count goes below
                        // zero.
                        item.Number = item.Number - Mathf.CeilToInt(overNumber * (item.Number * 1f) / allNumber);
                    }
                }
            }
            UpdateTroopsAndCarry();
        }

        private void _iconHandle() {
            // Tapping the leadership icon shows the leadership tip popup anchored on that icon.
            UI.leaderShipIcon.onClick.Set(() => {
                Popup(PopupKey.LeaderShip_tips, UI.leaderShipIcon);
            });
        }
    }
}
