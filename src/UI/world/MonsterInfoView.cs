/*
 * Shows one world monster passed as "elementInfo": name, model, lock state, stamina cost, a
 * deduplicated reward list, health and the combo hunt bonus, partly from a server request. Handle
 * wires every button. Both attack buttons check stamina and the troop queue, then close this view
 * and open the march view with shared parameters whose "huntDmgBoost" is 1 or the chosen
 * multiplier. Resource and technology data changes re-run SetStamina and SetLockState. A tick
 * while stamina recovers also refreshes stamina, with _recoverSetStaminaFlag keeping that refresh
 * from resetting the chosen multiplier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using data;
using nornera;
using FairyGUI;
using nornera.proto;

namespace UI.world
{
    public class MonsterInfoView : BaseView<UIMonsterInfo>
    {
        /// <summary>
        /// Technology id for this monster level; SetLockState reads it to choose the lock page.
        /// </summary>
        string _unlockTech;
        MonsterInfo _monsterInfo;

        int _monsterId;
        /// <summary>
        /// Stamina for one attack after buffs; SetMonster sets it before SetStamina divides by it.
        /// </summary>
        int _needStamina;
        /// <summary>
        /// Stamina for a multi-attack: _huntDmgBoost times _needStamina.
        /// </summary>
        int _timesNeedStamina;
        /// <summary>
        /// Chosen multiplier; ControlAttackTimes keeps it between 2 and _maxHuntDmgBoost.
        /// </summary>
        int _huntDmgBoost;
        /// <summary>
        /// How many single attacks the current stamina pays for.
        /// </summary>
        int _maxHuntDmgBoost;
        int _staminaLimit;
        /// <summary>
        /// Set by TimeProgress just before SetStamina so that refresh skips ControlAttackTimes;
        /// SetStamina clears it on every call.
        /// </summary>
        bool _recoverSetStaminaFlag;

        /// <summary>
        /// Monster config id, used later to look up the description.
        /// </summary>
        string _mid;

        /// <summary>
        /// Deferred reward popup: a click on a partly hidden reward stores the tid and item and
        /// blocks touches, and onScrollEnd then opens the popup and clears the flag.
        /// </summary>
        bool _rewardNeedScrollOnClick;
        string _rewardTidOnClick;
        GObject _rewardObjOnClick;
        /// <summary>
        /// List scroll position recorded at touch end; the reward click handler measures visibility
        /// against it.
        /// </summary>
        float _scrollPosX;

        public MonsterInfoView()
        {
        }

        protected override UIMonsterInfo InitUI()
        {
            return UIMonsterInfo.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        protected override void Handle()
        {
            // One Params object is shared by both attack closures, and each writes its own
            // "huntDmgBoost" before opening the march view.
            Params viewParams = new Params ();
			viewParams ["kingdom"] = ViewParam.GetString ("kingdom");
			viewParams ["targetXy"] = ViewParam.GetInt ("xy");
			viewParams ["task"] = MarchTroopReq.TroopTask.TASK_ATTACK_MONSTER;
			viewParams ["targetMapType"] = MAP_TYPE.MONSTER;

            this.UI.attackBtn.onClick.Set(() => {
                int curStamina = WorldCommon.Inst.CurrentStamina();
                // Too little stamina: reports shortage and points a finger at the add-stamina
                // button.
                if (curStamina < this._needStamina) {
                    this.ReportNetError(RetCode.STAMINA_SHORTAGE);
                    this.ShowFingerWhenLack();
                } else {
                    // If the troop queue or distance check on the target xy fails, nothing opens.
                    if (!TroopsCommon.Inst.CheckTroopsQueueAndFaraway(ViewParam.GetInt ("xy"))) {
                        return;
                    }
                    viewParams ["huntDmgBoost"] = 1;
                    UIManager.CloseCurrent();
					UIManager.OpenFull<UI.military.MarchView>(viewParams);
                }
            });
            this.UI.attackTimesBtn.onClick.Set(() => {
                int curStamina = WorldCommon.Inst.CurrentStamina();
                if (curStamina < this._timesNeedStamina) {
                    this.ReportNetError(RetCode.STAMINA_SHORTAGE);
                    this.ShowFingerWhenLack();
                } else {
                    if (!TroopsCommon.Inst.CheckTroopsQueueAndFaraway(ViewParam.GetInt ("xy"))) {
                        return;
                    }
                    viewParams ["huntDmgBoost"] = this._huntDmgBoost;
                    UIManager.CloseCurrent();
					UIManager.OpenFull<UI.military.MarchView>(viewParams);
                }
            });
            this.UI.reduceBtn.onClick.Set(() => {
                // ControlAttackTimes clamps the value, so reduce stops at 2 and add stops at the
                // maximum.
                this.ControlAttackTimes(this._huntDmgBoost - 1);
            });
            this.UI.addBtn.onClick.Set(() => {
                this.ControlAttackTimes(this._huntDmgBoost + 1);
            });
            this.UI.addStaminaButton.onClick.Set(() => {
                // At or above the limit only a tip is shown; below it, quick-buy opens for
                // stamina.
                if (WorldCommon.Inst.CurrentStamina() >= this._staminaLimit) {
                    this.Tips(MessageKey.MonsterInfo_staminaMax, GameTips.TIPSICON.ALERT);
                } else {
                    UICommon.Inst.OpenQuickBuyView(Config.Inst.ResourceIds.StaminaId, this._staminaLimit);
                }
            });
            this.UI.gainStaminaButton.onClick.Set(() => {
                UICommon.Inst.OpenQuickBuyView(Config.Inst.ResourceIds.StaminaId, this._staminaLimit);
            });
            this.UI.gotoButton.onClick.Set(() => {
                // An empty type id means no technology tree view is opened.
                string typeId = AcademyCommon.Inst.FindTechnologyType(this._unlockTech);
                if (!string.IsNullOrEmpty(typeId)) {
                    Params viewParam = new Params {
                        { 
                            "typeId",
                            typeId
                        }
                    };
                    UI.technology.TechnologyTreeView fv = UICommon.Inst.GotoView<UI.technology.TechnologyTreeView>(viewParam);
                    if (fv != null) {
                        fv.PointTo(this._unlockTech);
                    }
                }
            });
            // Captured at touch end, so the click handler sees the position from before any scroll
            // caused by the click.
            this.UI.rewardList.onTouchEnd.Add(() => {
                this._scrollPosX = this.UI.rewardList.scrollPane.posX;
            });
            // The popup waits until scrolling stops, so it is anchored to the item where it
            // finally rests; touches are then re-enabled.
            this.UI.rewardList.scrollPane.onScrollEnd.Add(() => {
                if (this._rewardNeedScrollOnClick) {
                    this._rewardNeedScrollOnClick = false;
                    this.PopupV(global::UI.components.UIThingInfoPop.CreateInstance().InitWithTid(this._rewardTidOnClick, true), this._rewardObjOnClick);
                    this.UI.rewardList.touchable = true;
                }
            });
            this.UI.shareBtn.onClick.Set(() => {
                if (this._monsterInfo != null) {
                    LocationMessage locMessage = new LocationMessage ();
					locMessage.mapType = MapType.MAP_TYPE_MONSTER;
					locMessage.kingdom = this._monsterInfo.kingdom;
					locMessage.xy = this._monsterInfo.xy;
					locMessage.configId = this._monsterInfo.mid;
					locMessage.level = this._monsterInfo.level;
                    Params param = new Params {
						{ "shareType", ChatType.LOCATION },
						{ "locationMessage", locMessage }
                    };
                    UIManager.OpenWindow<UI.components.CommonShareView>(param);
                }
            });
            this.UI.collectBtn.onClick.Set(() => {
                if (this._monsterInfo != null) {
                    Params param = ViewParam;
                    // Example title: a monster name then " Lv.5".
                    string title = GameUtils.FormatStr("{0} Lv.{1}", new object[]{ Config.Inst.MonsterHash[this._monsterInfo.mid].Name, this._monsterInfo.level });
                    param ["title"] = title;
                    UIManager.OpenWindow<BookmarkView>(param);
                }
            });
            this.UI.atkTimesIcon.onClick.Set(() => {
                this.Popup(PopupKey.Monster_atkTimesTips, this.UI.atkTimesIcon);
            });
            this.UI.descTip.onClick.Set(() => {
                // Uses _mid, set in BeforeData from the passed monster.
                string desc = Config.Inst.MonsterHash[this._mid].Description;
                UIManager.PlainPopup(desc, this.UI.descTip, new object());
            });
            this.UI.staminaIcon.onClick.Set(() => {
                this.Popup(global::UI.components.UIThingInfoPop.CreateInstance().InitWithTid(Config.Inst.ResourceIds.StaminaId, true), this.UI.staminaIcon);
            });
        }

        protected override void BeforeData()
        {
            this.UI.backImg.icon = UIUitls.LoadJpg("world", "back_monster");
            (this.UI.staminaIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.StaminaId);
            (this.UI.attackBtn as UIButton).InitWithResource(Config.Inst.ResourceIds.StaminaId);
            (this.UI.attackTimesBtn as UIButton).InitWithResource(Config.Inst.ResourceIds.StaminaId);
            // Only a proto WorldMonster is used; otherwise _monsterId stays 0 and SetData sends
            // nothing.
            object obj = ViewParam.GetObject("elementInfo");
            if (obj is nornera.proto.WorldMonster) {
                nornera.proto.WorldMonster worldMonster = obj as nornera.proto.WorldMonster;
                if (worldMonster != null) {
                    this._monsterId = worldMonster.id;
                    this._mid = worldMonster.mid;
                    // Read here because SetStamina, called from SetData, uses it as the progress
                    // bar maximum.
                    this._staminaLimit = buff.OtherBuff.Inst.StaminaLimit();
                    this.SetMonster(worldMonster);
                }
            }
            // Outside the player's own kingdom, both attack buttons are grayed and not touchable.
            if (!ObjectUtils.WorldSceneLogic().InMyKingdom()) {
                this.UI.attackBtn.touchable = false;
                this.UI.attackBtn.grayed = true;
                this.UI.attackTimesBtn.touchable = false;
                this.UI.attackTimesBtn.grayed = true;
            }
        }

        protected override void SetData()
        {
            if (_monsterId > 0) {
                // BeforeData's SetMonster has already set _needStamina, so the multiplier maximum
                // here uses the buffed cost.
                SetStamina();
                nornera.proto.MonsterInfoReq req = new nornera.proto.MonsterInfoReq {
                    monsterId = _monsterId
                };
                HandleProcess((short)MsgId.ID_MONSTER_INFO, req.ToArray(), (byte[] pbByteArray) => {
                    nornera.proto.MonsterInfoResp resp = ProtoUtils.ParseFrom<nornera.proto.MonsterInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        if (resp.monsterInfo != null) {
                            _monsterInfo = resp.monsterInfo;
                            SetMonsterInfo();
                        }
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        private void ShowFingerWhenLack()
        {
            Finger(this.UI, this.UI.addStaminaButton, Direct.UP);
        }

        private void SetStamina()
        {
            int currentStamina = WorldCommon.Inst.CurrentStamina();
            this.UI.staminaPb.value = currentStamina;
            this.UI.staminaPb.max = _staminaLimit;
            // Label format example: 1,200/1,500 once thousand-formatted.
            GTextField staminaTitle = this.UI.staminaPb.GetChild("title").asTextField;
            UIUitls.Set(staminaTitle, GameUtils.FormatThousandNumber(currentStamina) + "/" + GameUtils.FormatThousandNumber(_staminaLimit));
            // Example: 95 stamina and a cost of 10 give 9. A cost of 0 avoids the division and
            // uses the stamina itself.
            _maxHuntDmgBoost = (_needStamina > 0 ? WorldCommon.Inst.CurrentStamina() / _needStamina : WorldCommon.Inst.CurrentStamina());
            if (!_recoverSetStaminaFlag) {
                // A normal refresh selects the largest multiplier; a tick-driven refresh leaves
                // the multiplier and its button as they were.
                ControlAttackTimes(_maxHuntDmgBoost);
            }
            _recoverSetStaminaFlag = false;
        }

        private void SetMonster(nornera.proto.WorldMonster worldMonster)
        {
            int level = worldMonster.level;
            UIUitls.Set(this.UI.level, level);
            Color c = this.UI.level.strokeColor;
            // Only the stroke alpha changes, to 0.6; the stroke colour is kept.
            c.a = 0.6f;
            this.UI.level.strokeColor = c;

            // Unlock rows are indexed by level minus one.
            WorldMonsterUnlock unlock = Config.Inst.WorldMonsterUnlockList[level - 1];
            this._unlockTech = unlock.UnlockTech;
            SetLockState();

            Monster monster = Config.Inst.MonsterHash[worldMonster.mid];
            UIUitls.Set(this.UI.monsterName, monster.Name);
            (this.UI.monsterModel as UIMonsterModel).InitWithMid(worldMonster.mid);

            ConfigList<config.WorldMonster> worldMonsterList = Config.Inst.WorldMonsterHashList[worldMonster.mid];
            int needStamina = worldMonsterList[level - 1].NeedStamina;
            // The configured cost passes through the stamina buff before it is shown and used.
            this._needStamina = buff.OtherBuff.Inst.StaminaNeed(needStamina);
            GTextField stamina = this.UI.attackBtn.GetChild("label").asTextField;
            UIUitls.Set(stamina, _needStamina);
            string rewardPackId = worldMonsterList [level - 1].AwardPack;
            if (!string.IsNullOrEmpty(rewardPackId)) {
                // Deduplicates rewards by key. Goods with an EffectHash keep the highest
                // EffectValue per hash, counting null as 0. Other things are keyed by thing id, so
                // a repeated id is skipped. A material of the same type as an existing material
                // entry replaces it only if its quality grade is higher.
                Dictionary<string, TreasurePack> _packsMap = new Dictionary<string, TreasurePack>();
                List<TreasurePack> treasurePackList = Config.Inst.TreasurePackHashList[rewardPackId].Array;
                foreach (TreasurePack tp in treasurePackList) {
                    config.Goods goods = Config.Inst.GoodsHash[tp.ThingId];
                    TreasurePack storeTP;
                    if (!string.IsNullOrEmpty(goods.EffectHash)) {
                        _packsMap.TryGetValue(goods.EffectHash, out storeTP);
                        if (storeTP != null) {
                            // Strictly greater, so on a tie the first item seen is kept. Example:
                            // values 5 then 10 keep the 10 item.
                            if (((goods.EffectValue != null) ? goods.EffectValue.Value : 0) > ((Config.Inst.GoodsHash[storeTP.ThingId].EffectValue != null) ? Config.Inst.GoodsHash[storeTP.ThingId].EffectValue.Value : 0)) {
                                _packsMap [goods.EffectHash] = tp;
                            }
                        } else {
                            _packsMap.Add(goods.EffectHash, tp);
                        }
                    } else {
                        _packsMap.TryGetValue(tp.ThingId, out storeTP);
                        if (storeTP == null) {
                            string duplicatedKey = string.Empty;
                            // Only material keys are compared, and the first same-type match is
                            // used.
                            foreach (KeyValuePair<string, TreasurePack> kv in _packsMap) {
                                if (Config.Inst.MaterialHash.Contains(kv.Key) && BlacksmithCommon.Inst.IsSameTypeMaterial(tp.ThingId, kv.Value.ThingId)) {
                                    duplicatedKey = kv.Key;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(duplicatedKey)) {
                                config.Material mtc = Config.Inst.MaterialHash [tp.ThingId];
                                config.Material orgMtc = Config.Inst.MaterialHash [duplicatedKey];
                                if (UICommon.Inst.GetQualityGrade(mtc.Quality) > UICommon.Inst.GetQualityGrade(orgMtc.Quality)) {
                                    _packsMap.Remove(duplicatedKey);
                                    _packsMap.Add(tp.ThingId, tp);
                                }
                            } else {
                                _packsMap.Add(tp.ThingId, tp);
                            }
                        }
                    }
                }
                List<TreasurePack> rewardPackList = _packsMap.Values.ToList();
                UIUitls.SetList(this.UI.rewardList, delegate(int index, GObject item) {
                    global::UI.components.UICommonReward reward = (global::UI.components.UICommonReward)item;
                    string thingId = rewardPackList [index].ThingId;
                    int num = rewardPackList [index].Number;
                    reward.InitWithData(thingId, num);
                }, delegate(EventContext context) {
                    global::UI.components.UICommonReward curReward = (global::UI.components.UICommonReward)context.data;
                    // The visible span runs from _scrollPosX to _scrollPosX plus viewWidth.
                    // Example: posX 100 and viewWidth 400 make the border 500. An item at x 450
                    // with width 80 ends at 530, so its popup is deferred until scrolling ends.
                    float listRightBorder = this._scrollPosX + this.UI.rewardList.scrollPane.viewWidth;
                    if (curReward.x + curReward.width > listRightBorder || curReward.x < this._scrollPosX) {
                        this._rewardNeedScrollOnClick = true;
                        this._rewardTidOnClick = curReward.CommonId;
                        this._rewardObjOnClick = curReward;
                        // Touches stay blocked until onScrollEnd restores them, so another click
                        // cannot overwrite the pending tid.
                        this.UI.rewardList.touchable = false;
                    } else {
                        this.PopupV(global::UI.components.UIThingInfoPop.CreateInstance().InitWithTid(curReward.CommonId, true), curReward);
                    }
                });
                this.UI.rewardList.numItems = rewardPackList.Count;
            }
        }

        void SetLockState()
        {
            nornera.proto.Technology tech = Data.Inst.TechnologyByTid(_unlockTech);
            // No tech record, or level 0, selects the locked page.
            this.UI.lockControl.selectedPage = (tech == null || tech.level == 0) ? "true" : "false";
        }

        private void SetMonsterInfo()
        {
            if (_monsterInfo != null) {
                // The combo stays active while huntTimes is above 0 and the current time is before
                // time plus HuntBatterLastTime.
                int batterEndTime = _monsterInfo.time + Config.Inst.Constants.HuntBatterLastTime;
                if (_monsterInfo.huntTimes > 0 && batterEndTime > GameUtils.NowUTC()) {
                    this.UI.huntControl.SetSelectedPage("after");
                    UIUitls.Set(this.UI.huntTimesLabel, _monsterInfo.huntTimes);
                    // Initial + (n-1)·step + n(n-1)/2·increase; n(n-1) is always even, so the
                    // integer halving is exact. Example: n 3, initial 10, step 5, increase 2 gives
                    // 10+10+6 = 26%.
                    float bonus = Config.Inst.Constants.HuntBatterInitialDamageBonus + (_monsterInfo.huntTimes - 1) * Config.Inst.Constants.HuntBatterDamageBonus +
                        _monsterInfo.huntTimes * (_monsterInfo.huntTimes - 1) / 2 * (Config.Inst.Constants.HuntBatterIncreaseDamageBonus);
                    UIUitls.Set(this.UI.bonusLabel, (bonus + "%"));
                    // Fills the countdown label at once instead of waiting for the next tick.
                    this.TimeProgress();
                } else {
                    this.UI.huntControl.SetSelectedPage("before");
                }
                int level = _monsterInfo.level;
                ConfigList<config.WorldMonster> worldMonsterConfigList = Config.Inst.WorldMonsterHashList[_monsterInfo.mid];
                float maxHp = worldMonsterConfigList [level - 1].Health;
                float residueHp = maxHp - _monsterInfo.loseHealth;
                this.UI.healthPb.value = residueHp;
                this.UI.healthPb.max = maxHp;
                float percent = residueHp / maxHp * 100;
                // Truncates to two decimals with a floor of 0.01. Example: 1 of 30000 HP is
                // 0.0033%, which shows as 0.01%.
                float display = Mathf.Max(0.01f, Mathf.Floor(percent * 100) / 100);
                this.UI.healthPb.GetChild("title").text = GameUtils.FormatStr("{0:F2}%", new object[]{ display });
                UIUitls.Set(this.UI.locationLabel, GameUtils.xy2StringKingdom(_monsterInfo.kingdom, _monsterInfo.xy));
            }
        }

        private void ControlAttackTimes(int tempHuntBoost)
        {
            // Multi-attack controls appear only when stamina covers at least two attacks;
            // otherwise the buy-stamina button shows instead.
            if (_maxHuntDmgBoost > 1) {
                this.UI.attackTimesBtn.visible = true;
                this.UI.reduceBtn.visible = true;
                this.UI.addBtn.visible = true;
                this.UI.timesGp.visible = true;
                this.UI.gainStaminaButton.visible = false;
                // Example: max 9, a request of 12 becomes 9 and a request of 1 becomes 2.
                tempHuntBoost = Mathf.Clamp(tempHuntBoost, 2, _maxHuntDmgBoost);
                this._huntDmgBoost = tempHuntBoost;
                _timesNeedStamina = _huntDmgBoost * _needStamina;
                UIUitls.Set(this.UI.atkTimesLabel, "x" + _huntDmgBoost);
                GTextField timesStamina = this.UI.attackTimesBtn.GetChild("label").asTextField;
                UIUitls.Set(timesStamina, _timesNeedStamina);
            } else {
                this.UI.attackTimesBtn.visible = false;
                this.UI.reduceBtn.visible = false;
                this.UI.addBtn.visible = false;
                this.UI.timesGp.visible = false;
                this.UI.gainStaminaButton.visible = true;
            }
        }

        public override void TimeProgress()
        {
            int curStamina = WorldCommon.Inst.CurrentStamina();
            // Refreshes only while stamina is below the limit and the stored recover time has
            // passed.
            if (curStamina < _staminaLimit && GameUtils.NowUTC() > data.Data.Inst.UserResource.staminaRecoverTime) {
                _recoverSetStaminaFlag = true;
                SetStamina();
            }
            if (this._monsterInfo != null && this.UI.huntControl.selectedPage.Equals("after")) {
                int batterEndTime = this._monsterInfo.time + config.Config.Inst.Constants.HuntBatterLastTime;
                int back = batterEndTime - GameUtils.NowUTC();
                if (back > 0) {
                    UIUitls.Set(this.UI.leftTimeLabel, GameUtils.FormatLeftTime(back));
                } else {
                    this.UI.huntControl.SetSelectedPage("before");
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] {
                DataType.USER_RESOURCE,
                DataType.TECHNOLOGYS
            };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType) {
            case DataType.USER_RESOURCE:
                // A user resource change recomputes the stamina bar and the multiplier maximum.
                RegisterDataHandler(SetStamina);
                break;
            case DataType.TECHNOLOGYS:
                // A technology change re-checks whether this level is unlocked.
                RegisterDataHandler(SetLockState);
                break;
            default:
                RegisterDataHandler(SetData);
                break;
            }
        }
    }
}
