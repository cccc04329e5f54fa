/*
 * Shows one activity row: icon and title, a state page (upcoming, running, ended or special), a
 * countdown and, for point-based events, a progress bar toward the next reward threshold for the
 * player's castle level. Normal events enter through InitWithEvent, which reads config and user
 * point data and records when the current state ends. Special events enter through
 * InitWithSpecialEvent and only switch between claim and join. TimeProgress rebuilds the countdown
 * from the recorded end time and can be called again on its own to keep it current.
 */
using System;
using System.Collections.Generic;
using UI.components;
using FairyGUI;
using UnityEngine;
using config;
using data;
using nornera.proto;


namespace UI.activity {
    public class UIActivityItem : GButton {
        public string eid;
        public CommonEvent commonEvent;

        /// <summary>
        /// End time of the current state, in the same units as GameUtils.NowUTC; 0 turns the
        /// countdown off.
        /// </summary>
        private int stateEndTime;

        public Controller state;
        public Controller textControl;
        public Controller levelLimit;

        public GLoader actIcon;
        public GTextField titleLabel;
        public GTextField needPointLabel;
        public GGroup nextPointGp;
        public UIScoreProgress pointPb;
        public GTextField leftTimeLabel;
        public GTextField startLeftTimeLabel;
        public GTextField minCastleLabel;

        public const string URL = "ui://t5vm5jngukmr2";

        /// <summary>
        /// True when the text page is "claim", which RefreshSpecialAward sets when a reward is
        /// available.
        /// </summary>
        public bool ClaimAward {
            get { return textControl.selectedPage.Equals("claim"); }
        }

        /// <summary>
        /// Both init paths set eid before calling this, since the icon and the title both come from
        /// it.
        /// </summary>
        private void _init() {
            config.Event evt = Config.Inst.EventHash[eid];
            actIcon.url = UIUitls.LoadJpg("activity", "l_" + eid);
            UIUitls.Set(titleLabel, evt.Title);
        }

        public void InitWithEvent(CommonEvent cEvent) {
            commonEvent = cEvent;
            eid = commonEvent.eid;
            _init();
            SetUIData();
        }

        public void InitWithSpecialEvent(string eid) {
            this.eid = eid;
            _init();
            state.selectedPage = "special";
            RefreshSpecialAward();
        }

        public void RefreshSpecialAward() {
            this.textControl.selectedPage = ActivityCommon.Inst.HasAvaibleReward(eid) ? "claim" : "join";
        }

        private void SetUIData() {
            this.textControl.SetSelectedPage("none");
            Dictionary<int, List<EventPointAward>> pointMapper = null;
            UserPointEvent upe = null;
            int castleLvl = 1;
            // Lowest castle-level key in the award map; stays -1 until a key is found.
            int minLevel = -1;
            bool showCastleLimit = false;
            // Only events with a known point-award map get the level check and the progress bar.
            if(!string.IsNullOrEmpty(commonEvent.pointAward) && Config.Inst.pointAwardListDict.TryGetValue(commonEvent.pointAward, out pointMapper)) {
                upe = Data.Inst.UserPointEventByEventId(commonEvent.id);
                int maxCastleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                // Without user point data the castle is taken as max level, so the limit then
                // shows only if the lowest key exceeds that level.
                castleLvl = upe == null ? maxCastleLevel : upe.castleLevel;
                foreach(var pm in pointMapper) {
                    if(minLevel < 0) {
                        minLevel = pm.Key;
                    } else if(pm.Key < minLevel) {
                        minLevel = pm.Key;
                    }
                }
                // E.g. keys {0, 5, 10} give minLevel 0 and the limit never shows; keys {5, 10}
                // with castle level 3 show it.
                showCastleLimit = minLevel > 0 && castleLvl < minLevel;
            }
            // The bool becomes the page name "true" or "false".
            this.levelLimit.selectedPage = showCastleLimit.ToString().ToLower();
            switch(commonEvent.state) {
                case CommonEvent.EventState.STATE_UPCOMING:
                    this.state.selectedPage = "coming";
                    this.stateEndTime = commonEvent.startTime;
                    break;
                case CommonEvent.EventState.STATE_START:
                    this.state.selectedPage = "start";
                    this.nextPointGp.visible = !showCastleLimit;
                    this.pointPb.visible = !showCastleLimit;
                    this.stateEndTime = commonEvent.endTime;
                    if(!showCastleLimit && pointMapper != null) {
                        List<EventPointAward> epaList = null;
                        // Uses the tier for the exact castle level and falls back to key 0 as a
                        // default tier.
                        pointMapper.TryGetValue(castleLvl, out epaList);
                        if(epaList == null) {
                           pointMapper.TryGetValue(0, out epaList); 
                        }
                        if(epaList != null) {
                            List<int> points = ActivityCommon.Inst.ConvertToPointList(epaList);
                            // E.g. thresholds [100, 300, 600] with 250 earned: next is 300 and 50
                            // is shown; at 600 or more, next stays 0 and 0 is shown.
                            int currentPoint = upe == null ? 0 : upe.point;
                            int next = 0;
                            //目标分数取刚大于当前分数的 rewardGroup
                            foreach(int p in points) {
                                if(currentPoint < p) {
                                    next = p;
                                    break;
                                }
                            }
                            int needPoint = Mathf.Max(0, next - currentPoint);
                            if(this.eid.Equals(Config.Inst.EventIds.CumulativeChargeEventId)) {
                                // Points for this event are divided by 100 and shown as a dollar
                                // amount, e.g. 12345 becomes "$123.45".
                                UIUitls.Set(needPointLabel, "$" + ((float)needPoint / 100).ToString("###,##0.##"));
                            } else {
                                UIUitls.Set(needPointLabel, needPoint);
                            }
                            // Recomputes the group bounds after the label text changes.
                            nextPointGp.EnsureBoundsCorrect();
                            // Dividers are built only once; later refreshes just move the bar.
                            if(!this.pointPb.initComplete) {
                                this.pointPb.InitWithPoints(currentPoint, points, false);
                            } else {
                                this.pointPb.UpdatePoint(currentPoint);
                            }
                        }
                    }
                    break;
                case CommonEvent.EventState.STATE_END:
                    this.state.selectedPage = "end";
                    this.stateEndTime = 0;
                    UIUitls.Set(this.leftTimeLabel, Locale.Text(LocaleKey.Event_endIn));
                    break;
                default:
                    this.stateEndTime = 0;
                    break;
            }
            // The level number is drawn larger and centred on the running page, and smaller and
            // top-aligned on the other pages.
            if(showCastleLimit) {
                if(this.state.selectedPage.Equals("start")) {
                    this.minCastleLabel.verticalAlign = FairyGUI.VertAlignType.Middle;
                    UIUitls.Set(this.minCastleLabel, Locale.Text(LocaleKey.Activity_minCastleLevel,
                        GameUtils.FormatStr("[size=24][color=#df2500]{0}[/color][/size]", "Lv." + minLevel)));
                } else {
                    this.minCastleLabel.verticalAlign = FairyGUI.VertAlignType.Top;
                    UIUitls.Set(this.minCastleLabel, Locale.Text(LocaleKey.Activity_minCastleLevel,
                        GameUtils.FormatStr("[size=22][color=#df2500]{0}[/color][/size]", "Lv." + minLevel)));
                }
            }
            this.TimeProgress();
        }

        /// <summary>
        /// Writes text only while time is left; at or past the end time the last text stays.
        /// </summary>
        public void TimeProgress() {
            if(this.stateEndTime > 0) {
                int seconds = this.stateEndTime - GameUtils.NowUTC();
                if(seconds > 0) {
                    if(this.state.selectedPage.Equals("start")) {
                        UIUitls.Set(this.startLeftTimeLabel, Locale.Text(LocaleKey.Common_leftTime,
                            GameUtils.FormatLeftTime(seconds)));
                    } else if(this.state.selectedPage.Equals("coming")) {
                        UIUitls.Set(this.leftTimeLabel, Locale.Text(LocaleKey.Event_startIn,
                            GameUtils.FormatLeftTime(seconds)));
                    } else if(this.state.selectedPage.Equals("end")) {
                        UIUitls.Set(this.leftTimeLabel, Locale.Text(LocaleKey.Event_endIn,
                            GameUtils.FormatLeftTime(seconds)));
                    }
                }
            }
        }


        public static UIActivityItem CreateInstance() {
            manager.UIManager.Inst.AddPackage(typeof(UIActivityItem).Namespace);
            return (UIActivityItem)UIPackage.CreateObject ("activity", "ActivityItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            
            // Controllers and children are bound by position, so these indices must match the
            // package layout.
            state = this.GetControllerAt(0);
            textControl = this.GetControllerAt(1);
            levelLimit = this.GetControllerAt(2);
            
            actIcon = (GLoader)this.GetChildAt(1);
            titleLabel = (GTextField)this.GetChildAt(3);
            needPointLabel = (GTextField)this.GetChildAt(6);
            nextPointGp = (GGroup)this.GetChildAt(7);
            pointPb = (UIScoreProgress)(this.GetChildAt(8));
            leftTimeLabel = (GTextField)this.GetChildAt(11);
            startLeftTimeLabel = (GTextField)this.GetChildAt(14);
            minCastleLabel = (GTextField)this.GetChildAt(16);
        }
    }
}
