/*
 * Shows the reward tiers of one special event, either the nobility event or the castle fund event,
 * chosen by the "eid" view parameter. BeforeData reads the parameters and event config. SetData
 * builds one EventAwardData per configured award id, marks the ones already found in the user's
 * award logs, sorts them and binds them to UISpecialRewardItem rows. Data changes re-check the
 * logs through UpdateRewards. BeforeClose compares the final claim state with the "claimAward"
 * flag given at open to decide which ActivityView refresh to trigger.
 */
using data;
using System;
using System.Collections.Generic;
using config;
using UI.shop;

namespace UI.activity
{
    public class SpecialEventView : BaseView<UISpecialActivity>
    {
        /// <summary>
        /// Event id from the view parameters; it picks the SetData branch and is matched against
        /// award log entries.
        /// </summary>
        private string _eid;
        private Event _cfgEvent;
        private List<EventAwardData> _eventAwardList;
        /// <summary>
        /// Whether the opener reported an available reward for this event; BeforeClose compares it
        /// with availability at close time.
        /// </summary>
        private bool _initAwardState;

        protected override UISpecialActivity InitUI()
        {
            return UISpecialActivity.CreateInstance();
        }

        protected override void Handle()
        {
            UI.buyPackButton.onClick.Set(() =>
            {
                // The shop opens only when some purchase in the castle fund group is on sale; an
                // empty key makes the click do nothing.
                string purchaseKey = ShopUtil.Inst.AnyPurchaseKeyInSale(Config.Inst.PurchaseGroupIds.CastleFundId);
                if (purchaseKey != String.Empty)
                    UIManager.OpenFull<ShopView>(new Params { { "purchaseKey", purchaseKey } });
            });

            UI.detailButton.onClick.Set(() => UIManager.PlainPopup(_cfgEvent.Detail, UI.detailButton));
        }

        protected override void BeforeData()
        {
            _eid = ViewParam.GetString("eid");
            _initAwardState = ViewParam.GetBool("claimAward");
            _cfgEvent = Config.Inst.EventHash[_eid];
            _eventAwardList = new List<EventAwardData>();
            // Hides the detail button when the event has no detail text, so its handler never
            // opens an empty popup.
            UI.detailButton.visible = !string.IsNullOrEmpty(_cfgEvent.Detail);
            // The background uses the castle fund event's image for both event kinds.
            UI.backImg.icon = UIUitls.LoadJpg("activity", "img_" + Config.Inst.EventIds.CastleFundEventId);
        }

        protected override void SetData()
        {
            UIUitls.Set(UI.activityNameLabel, _cfgEvent.Title);
            // Only the two known event ids fill the list; any other eid leaves it empty and shows
            // zero rows.
            if (_eid.Equals(Config.Inst.EventIds.NobilityEventId))
            {
                UI.descLabel.visible = true;
                UI.buyPackGroup.visible = false;
                UIUitls.Set(UI.descLabel, _cfgEvent.Description);
                // The top area takes the description's height so the reward list starts below the
                // text.
                UI.topHeightArea.height = UI.descLabel.height;

                // One entry per award id, with every thing configured for that tier added to the
                // same entry.
                foreach (var pair in Config.Inst.NobilityEventAwardHashList.ListDict)
                {
                    EventAwardData awardData = new EventAwardData();
                    awardData.eid = _eid;
                    awardData.awardId = pair.Key;
                    foreach (NobilityEventAward na in pair.Value.Array)
                    {
                        awardData.AddThingInfo(na.ThingId, na.Number);
                    }
                    // A tier counts as received once any log entry has the same eid and award id;
                    // the scan stops at the first match.
                    foreach (nornera.proto.EventAwardLog log in data.Data.Inst.EventAwardLogs)
                    {
                        if (log.eid.Equals(_eid) && log.awardId.Equals(pair.Key))
                        {
                            awardData.recieveAward = true;
                            break;
                        }
                    }
                    _eventAwardList.Add(awardData);
                }
            }
            else if (_eid.Equals(Config.Inst.EventIds.CastleFundEventId))
            {
                UI.descLabel.visible = false;
                UI.buyPackGroup.visible = true;
                string purchaeGroupTitle = Config.Inst.PurchaseGroupHash[Config.Inst.PurchaseGroupIds.CastleFundId].Title;
                // The check ignores case, while Replace looks for the lowercased title. Example:
                // title "Castle Fund" and description text "castle fund" gives "Castle Fund"
                // wrapped in size and colour markup.
                int index = _cfgEvent.Description.IndexOf(purchaeGroupTitle.ToLower(), StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                {
                    string descContent = _cfgEvent.Description.Replace(purchaeGroupTitle.ToLower(), GameUtils.FormatStr("[size=22][color=#fffa65,#ffba41]{0}[/color][/size]", purchaeGroupTitle));
                    UIUitls.Set(UI.packDescLabel, descContent);
                }
                else
                {
                    UIUitls.Set(UI.packDescLabel, _cfgEvent.Description);
                }
                // The top area is sized from the purchase group, so the list starts below it.
                UI.topHeightArea.height = UI.buyPackGroup.height - 6;
                // Controller pages are named "true" and "false", taken from the purchase flag.
                UI.packPurchased.selectedPage = data.Data.Inst.UserFirstLog.purchaseCastleFund ? "true" : "false";

                foreach (var pair in Config.Inst.CastleFundEventAwardHashList.ListDict)
                {
                    EventAwardData awardData = new EventAwardData();
                    awardData.eid = _eid;
                    awardData.awardId = pair.Key;
                    foreach (CastleFundEventAward caf in pair.Value.Array)
                    {
                        awardData.AddThingInfo(caf.ThingId, caf.Number);
                    }
                    foreach (nornera.proto.EventAwardLog log in data.Data.Inst.EventAwardLogs)
                    {
                        if (log.eid.Equals(_eid) && log.awardId.Equals(pair.Key))
                        {
                            awardData.recieveAward = true;
                            break;
                        }
                    }
                    _eventAwardList.Add(awardData);
                }
            }
            // Bounds are recomputed because visibility and heights changed above, before the list
            // is filled.
            UI.EnsureBoundsCorrect();
            // Sorting happens before binding because the renderer reads entries by list index.
            EventSort();
            UIUitls.SetList(UI.rewardList, (index, item) =>
            {
                UISpecialRewardItem rItem = item as UISpecialRewardItem;
                EventAwardData eAward = _eventAwardList[index];
                // Each row receives its tier plus the event's point description, which the row
                // uses as a format string.
                rItem.Init(eAward, _cfgEvent.PointDescription);
            });
            UI.rewardList.scrollItemToViewOnClick = false;
            UI.rewardList.numItems = _eventAwardList.Count;
        }

        /// <summary>
        /// Only flips entries to received, never back. It re-sorts, then reassigns numItems so the
        /// list runs its renderer again with the new order.
        /// </summary>
        private void UpdateRewards()
        {
            foreach (EventAwardData awardData in _eventAwardList)
            {
                foreach (nornera.proto.EventAwardLog log in data.Data.Inst.EventAwardLogs)
                {
                    if (log.eid.Equals(awardData.eid) && log.awardId.Equals(awardData.awardId))
                    {
                        awardData.recieveAward = true;
                        break;
                    }
                }
            }
            EventSort();
            UI.rewardList.numItems = _eventAwardList.Count;
        }

        /// <summary>
        /// Unclaimed tiers come before claimed ones because false compares lower than true. Ties go
        /// by numeric award id, and an id that does not parse counts as 0. Example: unclaimed "10"
        /// and "2" plus claimed "1" sort to "2", "10", "1".
        /// </summary>
        private void EventSort()
        {
            _eventAwardList.Sort((a, b) =>
            {
                int sortVar = a.recieveAward.CompareTo(b.recieveAward);
                if (sortVar == 0)
                {
                    int awardIDA, awardIDB;
                    int.TryParse(a.awardId, out awardIDA);
                    int.TryParse(b.awardId, out awardIDB);
                    sortVar = awardIDA.CompareTo(awardIDB);
                }
                return sortVar;
            });
        }

        public override void BeforeClose()
        {
            base.BeforeClose();
            int claimedCount = 0;
            // Claims are counted from the current logs, not from the cached flags, so claims made
            // after the last refresh still count.
            foreach (EventAwardData awardData in _eventAwardList)
            {
                foreach (nornera.proto.EventAwardLog log in data.Data.Inst.EventAwardLogs)
                {
                    if (log.eid.Equals(awardData.eid) && log.awardId.Equals(awardData.awardId))
                    {
                        claimedCount++;
                        break;
                    }
                }
            }
            // All tiers claimed reloads the activity's special event entry. This also holds for an
            // empty list, since 0 >= 0.
            if (claimedCount >= _eventAwardList.Count)
            {
                var activityView = UIManager.GetOpenedView<ActivityView>();
                activityView?.ReLoadSpecialEvent();
            }
            else
            {
                // The activity view refreshes this event's reward marker only when availability
                // differs from what it was at open.
                bool hasAward = ActivityCommon.Inst.HasAvaibleReward(_eid);
                if (hasAward != _initAwardState)
                {
                    var activityView = UIManager.GetOpenedView<ActivityView>();
                    activityView?.RefreshSpecialAward(_eid);
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new[] { DataType.EVENT_AWARD_LOGS, DataType.USER_FIRST_LOG, DataType.USER, DataType.BUILDINGS };
        }

        /// <summary>
        /// Every subscribed data type re-runs UpdateRewards. USER_FIRST_LOG also updates the
        /// purchased page at once, because rows show castle progress only after the fund is bought.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch(dataType)
            {
                case DataType.EVENT_AWARD_LOGS:
                    RegisterDataHandler(UpdateRewards);
                    break;
                case DataType.USER_FIRST_LOG:
                    UI.packPurchased.selectedPage = data.Data.Inst.UserFirstLog.purchaseCastleFund ? "true" : "false";
                    RegisterDataHandler(UpdateRewards);
                    break;
                case DataType.USER:
                    RegisterDataHandler(UpdateRewards);
                    break;
                case DataType.BUILDINGS:
                    RegisterDataHandler(UpdateRewards);
                    break;
            }
        }
    }
}
