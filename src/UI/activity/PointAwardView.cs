/*
 * Shows a point-based event: its title, optional rank and detail buttons, the point categories
 * that earn points, and the point rewards with the player's progress. BeforeData reads the event
 * from the view params, picks one of two layouts, builds the category list and binds the reward
 * list renderer; UpdateEventPoint then picks the award tier for the player's castle level and sets
 * the item count. When COMMON_EVENTS or USER_POINT_EVENTS change, HandleDataChange registers
 * UpdateEventData or UpdateEventPoint to rerun.
 */
using FairyGUI;
using UnityEngine;
using data;
using config;
using manager;
using nornera.proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.activity;

namespace UI.activity
{
    public class PointAwardView : BaseView<UIScoreRewardActivity>
    {
        private int _eventId;
        private CommonEvent _commonEvent;
        private config.Event _cfgEvent;
        /// <summary>
        /// Point award lists keyed by castle level, taken from Config.pointAwardListDict under this
        /// event's pointAward key.
        /// </summary>
        private Dictionary<int/*城堡等级*/, List<EventPointAward>> castlePointListDict;
        /// <summary>
        /// The tier chosen by UpdateEventPoint; the reward list renderer reads it at render time.
        /// </summary>
        private List<EventPointAward> pointAwardList;
        private int eventCurrPoint;

        public PointAwardView()
        {

        }

        protected override UIScoreRewardActivity InitUI()
        {
            return UIScoreRewardActivity.CreateInstance();
        }

        protected override void Handle()
        {
            UI.rankButton.onClick.Set(delegate()
            {
                // The current params carry eventId, which RankAwardView reads, and gain the eid
                // and rankAward keys it also reads.
                Params param = ViewParam;
                param["eid"] = _commonEvent.eid;
                param["rankAward"] = _commonEvent.rankAward;
                UIManager.OpenFull<RankAwardView>(param);
            });

            UI.detailButton.onClick.Set(delegate()
            {
                UIManager.PlainPopup(_cfgEvent.Detail, UI.detailButton);
            });
        }

        protected override void BeforeData()
        {
            _eventId = ViewParam.GetInt("eventId");
            _commonEvent = Data.Inst.CommonEventById(_eventId);
            // Indexing EventHash throws if the event id has no config entry.
            _cfgEvent = Config.Inst.EventHash[_commonEvent.eid];
            UIUitls.Set(UI.activityNameLabel, _cfgEvent.Title);
            UI.rankButton.visible = !string.IsNullOrEmpty(_commonEvent.rankAward);
            // The two charge events use the picture header, with the config detail text shown
            // inline instead of behind the detail button.
            if (_commonEvent.eid == Config.Inst.EventIds.ContinuousRechargingEventId || _commonEvent.eid == Config.Inst.EventIds.CumulativeChargeEventId)
            {
                UI.uiType.selectedPage = "topImg";
                UI.backImg.icon = UIUitls.LoadJpg("activity", "img_" + _commonEvent.eid);
                UI.detailButton.visible = false;
                UIUitls.Set(UI.packDescLabel, _cfgEvent.Detail);
            }
            else
            {
                UI.uiType.selectedPage = "topBlock";
                UI.detailButton.visible = !string.IsNullOrEmpty(_cfgEvent.Detail);
                if (!UI.rankButton.visible)
                {
                    // With no rank button the score bar takes its space, growing 100 wider than
                    // its initial width.
                    UI.scorePb.width = UI.scorePb.initWidth + 100;
                }
            }
            bool hasRules =false;
            float rewardListWidth = UI.rewardList.initWidth;

            if (!String.IsNullOrEmpty(_commonEvent.ruleCategories))
            {
                string[] categoryArr = _commonEvent.ruleCategories.Split(',');
                List<EventPointCategory> ruleCategoryShowList = new List<EventPointCategory>();
                if (categoryArr.Length > 0)
                {
                    for (int i = 0; i < categoryArr.Length; i++)
                    {
                        // Each id must exist in EventPointCategoryHash or the lookup throws;
                        // categories without an icon are left out.
                        EventPointCategory category = Config.Inst.EventPointCategoryHash[categoryArr[i]];
                        if (!string.IsNullOrEmpty(category.Icon))
                            ruleCategoryShowList.Add(category);
                    }
                }

                hasRules = ruleCategoryShowList.Count > 0;
                if (hasRules)
                {
                    UIUitls.SetList(UI.originList, delegate(int index, GObject item)
                    {
                        GButton btn = item as GButton;
                        EventPointCategory category = ruleCategoryShowList[index];
                        btn.title = category.Title;
                        var icon = btn.GetChild("icon");
                        (icon as UIEventRuleIcon).InitWithRule(category.Icon);
                    }, delegate(EventContext context)
                    {
                        GButton btn = context.data as GButton;
                        // Maps the clicked child back to its item index, which can differ from the
                        // child index when the list is virtual.
                        var childIndex = UI.originList.GetChildIndex(btn);
                        var index = UI.originList.ChildIndexToItemIndex(childIndex);
                        EventPointCategory category = ruleCategoryShowList[index];
                        // Categories with no rules text open no popup.
                        if (!string.IsNullOrEmpty(category.Rules))
                        {
                            UIPointRulesPop tempObj = UIPointRulesPop.CreateInstance();
                            tempObj.Init(category.Rules);
                            UIManager.Popup(tempObj, btn);
                        }
                    });
                    UI.showRule.selectedPage = "true";
                    UI.originList.numItems = ruleCategoryShowList.Count;
                }

            }
            if (!hasRules)
            {
                UI.showRule.selectedPage = "false";
                // Without the category column the reward list takes a fixed width of 942.
                rewardListWidth = 942;
            }
            UI.rewardList.SetSize(rewardListWidth, UI.rewardList.height);
            UI.EnsureBoundsCorrect();
            // The reward list is only set up when the event names a point award that exists in
            // config.
            if (!string.IsNullOrEmpty(_commonEvent.pointAward) && Config.Inst.pointAwardListDict.TryGetValue(_commonEvent.pointAward, out castlePointListDict))
            {
                UIUitls.SetList(UI.rewardList, delegate(int index, GObject item)
                {
                    UIScoreRewardItem cmp = item as UIScoreRewardItem;
                    EventPointAward cfgPointAward = pointAwardList[index];
                    // Items show progress text only in the picture layout; the width passed in
                    // sets how wide each item's thing grid can be.
                    cmp.InitWithAward(cfgPointAward, _cfgEvent, UI.uiType.selectedPage.Equals("topImg"), eventCurrPoint, rewardListWidth);
                });

                UpdateEventPoint();
            }
        }

        protected override void SetData()
        {

        }

        private void UpdateEventData()
        {
            // Reloads the event record after a COMMON_EVENTS change, then runs TimeProgress.
            _commonEvent = Data.Inst.CommonEventById(_eventId);
            TimeProgress();
        }


        private void UpdateEventPoint()
        {
            if (castlePointListDict != null)
            {
                
                UserPointEvent userEvent = Data.Inst.UserPointEventByEventId(_eventId);
                int castleMaxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                int castleCurrLevel = userEvent == null ? castleMaxLevel : userEvent.castleLevel;
                // Without a user record the max castle level is used; if that level has no tier,
                // the level-0 tier is the fallback.
                castlePointListDict.TryGetValue(castleCurrLevel, out pointAwardList);
                if (pointAwardList ==null)
                {
                    castlePointListDict.TryGetValue(0, out pointAwardList);
                }
                if (pointAwardList != null)
                {
                    eventCurrPoint = userEvent == null ? 0 : userEvent.point;
                    if (UI.uiType.selectedPage.Equals("topBlock"))
                    {
                        // needPoint becomes the first threshold above the current points; if all
                        // are reached it stays 0 and the difference clamps to 0. E.g. thresholds
                        // 100, 300, 600 and 250 points give 300 and a shortfall of 50.
                        int needPoint = 0;
                        List<int> pointList = ActivityCommon.Inst.ConvertToPointList(pointAwardList);
                        foreach (int p in pointList)
                        {
                            if (eventCurrPoint < p)
                            {
                                needPoint =p;
                                break;
                            }
                        }
                        int diffPoint = Mathf.Max(0, needPoint - eventCurrPoint);
                        UIUitls.Set(UI.curScoreLabel, eventCurrPoint);
                        UIUitls.Set(UI.needScoreLabel, diffPoint);
                        // The bar is built with the thresholds once; later calls only move its
                        // point.
                        if (!UI.scorePb.initComplete)
                        {
                            UI.scorePb.InitWithPoints(eventCurrPoint, pointList, true);
                        }
                        else
                        {
                            UI.scorePb.UpdatePoint(eventCurrPoint);
                        }
                    }
                    
                    UI.rewardList.scrollItemToViewOnClick = false;
                    // Setting the count re-renders the items with the new eventCurrPoint.
                    UI.rewardList.numItems = pointAwardList.Count;
                }
            }
        }

        public override void TimeProgress()
        {
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.COMMON_EVENTS, DataType.USER_POINT_EVENTS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.COMMON_EVENTS:
                    RegisterDataHandler(UpdateEventData);
                    break;
                case DataType.USER_POINT_EVENTS:
                    RegisterDataHandler(UpdateEventPoint);
                    break;
            }
        }
    }
}
