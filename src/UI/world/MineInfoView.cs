/*
 * Displays one world mine passed in as "elementInfo". It shows the title and whether nobody, the
 * local user or another player is collecting, then fetches live details from the server: drops,
 * location, collector and remaining reserve. A DOTween tween targeted at the reserve label drives
 * per-frame reserve and carry updates, and it is killed by that target. TimeProgress switches the
 * view to "none" once the collecting troop is full, and closes the view when the reserve is used
 * up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using nornera;
using data;
using DG.Tweening;
using UnityEngine;
using FairyGUI;
using config;
using nornera.proto;

namespace UI.world
{
    public class MineInfoView : BaseView<UIMineInfo>
    {
        /// <summary>
        /// Set only when the "elementInfo" parameter is a WorldMine; while it is null, SetData
        /// sends no request.
        /// </summary>
        private WorldMine _worldMine;
        private MineInfo _mineInfo;
        /// <summary>
        /// Total resources configured for this resource type and level; SetMine sets it before the
        /// response needs it.
        /// </summary>
        private int configResNumber;
        /// <summary>
        /// Reserve left when the response arrived: configResNumber minus the amount already
        /// collected.
        /// </summary>
        private int initResReserve;
        /// <summary>
        /// Carry capacity of the collecting troop, used to clamp the animated drop count.
        /// </summary>
        private int selfTroopsCarry;
        /// <summary>
        /// End time of the local user's troop, set only when that troop is found in local data.
        /// </summary>
        private int selfTroopsEndTime;

        public MineInfoView()
        {
        }

        protected override UIMineInfo InitUI()
        {
            return UIMineInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            object obj = ViewParam.GetObject("elementInfo");
            if (obj != null && obj is WorldMine) {
                _worldMine = obj as WorldMine;
            }
        }

        protected override void SetData()
        {
            if (_worldMine != null) {
                // Runs before the request, so typeControl's page is already chosen when
                // SetMineInfo reads it.
                SetMine();
                nornera.proto.MineInfoReq req = new nornera.proto.MineInfoReq {
                    mineId = _worldMine.id
                };
                HandleProcess((short)MsgId.ID_MINE_INFO, req.ToArray(), (byte[] pbByteArray) => {
                    nornera.proto.MineInfoResp resp = ProtoUtils.ParseFrom<nornera.proto.MineInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS) {
                        _mineInfo = resp.mineInfo;
                        SetMineInfo();
                    } else {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        private void SetMine()
        {
            UIUitls.Set(this.UI.dialogTitleLabel, Config.Inst.WorldResourceNameHash[_worldMine.resourceId].Name + " Lv." + _worldMine.level);
            (this.UI.resMapIcon as UIMapTypeIcon).InitWithMap(MAP_TYPE.MINE, _worldMine.resourceId);
            // Config levels are 1-based: level 1 reads index 0.
            WorldResource resource = Config.Inst.WorldResourceHashList[_worldMine.resourceId][_worldMine.level - 1];
            this.configResNumber = resource.Number;
            // A collectingUid of 0 means nobody is collecting.
            if (_worldMine.collectingUid == 0) {
                this.UI.typeControl.SetSelectedPage("none");
            } else if (_worldMine.collectingUid == Data.Inst.User.uid) {
                this.UI.typeControl.SetSelectedPage("self");
            } else {
                this.UI.typeControl.SetSelectedPage("other");
            }
        }

        private void SetMineInfo()
        {
            if (_mineInfo != null) {
                string str = string.Empty;
                List<WorldResourceDrop> wrdItems = Config.Inst.WorldResourceDropHashList[_mineInfo.resourceId].Array;
                // Each jewelry id is added to the joined green-coloured list once, even if several
                // drop rows name it.
                Dictionary<string, bool> isDuplicated = new Dictionary<string, bool>();
                foreach (WorldResourceDrop wd in wrdItems) {
                    if (!string.IsNullOrEmpty(wd.Jewelry)) {
                        if (isDuplicated.ContainsKey(wd.Jewelry)) {
                            continue;
                        }
                        isDuplicated.Add(wd.Jewelry, true);
                        if (str == string.Empty) {
                            str = "[color=#10aa00]" + Config.Inst.GoodsHash[wd.Jewelry].Name + "[/color]";
                        } else {
                            str += ", [color=#10aa00]" + Config.Inst.GoodsHash[wd.Jewelry].Name + "[/color]";
                        }
                    }
                }
                if (str != string.Empty) {
                    UIUitls.Set(this.UI.descTxt, Locale.Text(LocaleKey.WorldMine_drops, new object[]{ str }));
                }
                // Example: configResNumber 1000 and collectedNumber 300 give initResReserve 700.
                this.initResReserve = this.configResNumber - _mineInfo.collectedNumber;
                UIUitls.Set(this.UI.locationLabel, GameUtils.xy2StringKingdom(_mineInfo.kingdom, _mineInfo.xy));
                if (this.UI.typeControl.selectedPage.Equals("none")) {
                    UIUitls.Set(this.UI.userName, this.LocaleText(LocaleKey.Common_none));
                    UIUitls.Set(this.UI.reserveLabel, initResReserve);
                    DOTween.Kill(this.UI.reserveLabel);
                } else {
                    UIUitls.Set(this.UI.userName, GameUtils.FormatTagAndName(_mineInfo.unionTag, _mineInfo.name));
                    Troops self = Data.Inst.TroopsById(_mineInfo.troopsId);
                    if (self != null) {
                        this.selfTroopsEndTime = self.endTime;
                    }
                    this.selfTroopsCarry = _mineInfo.carry;
                    // Whole seconds since the troop started, times speed. Example: 10 s at speed 5
                    // gives 50. The tween starts only if reserve is left beyond 50 and 50 is below
                    // carry.
                    int collect = (GameUtils.NowUTC() - _mineInfo.troopsStartTime) * _mineInfo.collectSpeed;
                    if (this.initResReserve - collect > 0 && collect < _mineInfo.carry) {
                        int number = this.initResReserve;
                        // The tweened number itself is not read. The tween acts as a per-frame
                        // driver that lasts as many seconds as the whole reserve needs at
                        // collectSpeed, and OnUpdate recomputes the drop from milliseconds.
                        DOTween.To(
                            () => {
                                return number;
                            },
                            x => {
                                number = x;
                            },
                            0,
                            this.initResReserve * 1f / _mineInfo.collectSpeed).OnUpdate(
                            () => {
                                // Example: 2500 ms elapsed at speed 4 gives dropNum 10, then
                                // clamped to 0 to carry.
                                long deltaTime = GameUtils.NowMillUTC() - _mineInfo.troopsStartTime * 1000L;
                                int dropNum = (int)(deltaTime * _mineInfo.collectSpeed / 1000f);
                                dropNum = Mathf.Clamp(dropNum, 0, selfTroopsCarry);
                                UIUitls.Set(this.UI.reserveLabel, initResReserve - dropNum);
                                if (this.UI.typeControl.selectedPage.Equals("self")) {
                                    UIUitls.Set(this.UI.carryLabel, GameUtils.FormatThousandNumber(dropNum) + "/" + GameUtils.FormatThousandNumber(selfTroopsCarry));
                                }
                            }).SetTarget(this.UI.reserveLabel);
                    }
                    // Runs the tick once at once, so the countdown and full-troop check appear
                    // without waiting.
                    this.TimeProgress();
                }
            }
        }

        public override void TimeProgress()
        {
            // Does nothing until mine info has arrived, or while nobody is collecting.
            if (this._mineInfo != null && !this.UI.typeControl.selectedPage.Equals("none")) {
                if (this.UI.typeControl.selectedPage.Equals("self")) {
                    int back = this.selfTroopsEndTime - GameUtils.NowUTC();
                    if (back > 0) {
                        UIUitls.Set(this.UI.leftTimeLabel, GameUtils.FormatLeftTime(back));
                    }
                }
                // The drop is capped at carry, so it can reach _mineInfo.carry but never pass it.
                int drop = Mathf.Min(this.selfTroopsCarry, (GameUtils.NowUTC() - _mineInfo.troopsStartTime) * _mineInfo.collectSpeed);
                if (this.initResReserve - drop > 0) {
                    // Reached once the troop is full: the tween is stopped and the view shows no
                    // collector with a fixed reserve.
                    if (drop >= _mineInfo.carry) {
                        DOTween.Kill(this.UI.reserveLabel);
                        this.UI.typeControl.SetSelectedPage("none");
                        UIUitls.Set(this.UI.userName, this.LocaleText(LocaleKey.Common_none));
                        UIUitls.Set(this.UI.reserveLabel, initResReserve - drop);
                    }
                } else {
                    // No reserve remains after the drop, so the view closes.
                    UIManager.CloseCurrent();
                }
            }
        }
    }
}
