/*
 * Shows the activity list, with special award events first and then valid common events, and opens
 * the matching detail screen when an item is clicked. Entries are identified by strings held in
 * eventIdList: special events by their configured id and common events as "id_eid". SetData
 * rebuilds the common part while keeping the special part. It runs when common-event or
 * point-event data changes, while ReLoadSpecialEvent rebuilds both parts. Upcoming events are
 * marked as checked locally when opened, which changes their sort priority in ActivityCommon.
 */
using System;
using System.Collections.Generic;
using config;
using data;
using FairyGUI;
using manager;
using nornera.proto;
using UI.guide;

namespace UI.activity
{
    public class ActivityView: BaseView<UIActivity>
    {
        /// <summary>
        /// Backs the list items by index: special ids first, then "id_eid" strings for common
        /// events.
        /// </summary>
        private List<string> eventIdList;
        /// <summary>
        /// Set only by ReLoadSpecialEvent to tell the next SetData that common entries were already
        /// cleared.
        /// </summary>
        private bool filteredCommonEvts;
        protected override UIActivity InitUI()
        {
            return UIActivity.CreateInstance();
        }

        protected override void Handle()
        {
            UI.detailButton.onClick.Set(() => {
                UIActivityInfo info = UIActivityInfo.CreateInstance();
                info.Init(eventIdList);
                Popup(info, UI.detailButton);
            });
        }

        protected override void BeforeData()
        {
            eventIdList = new List<string>();
            ReAddSpecialEvent();

            UIUitls.SetList(UI.activityList, (int index, GObject item) => {
                var activity = item as UIActivityItem;
                var eid = eventIdList[index];
                if (ActivityCommon.Inst.IsSpecialEvent(eid)) {
                    activity.InitWithSpecialEvent(eid);
                } else {
                    // Only the part before the first underscore is parsed, giving the common
                    // event's numeric id.
                    int eventId;
                    var items = eid.Split('_');
                    if (items.Length > 0 && int.TryParse(items[0], out eventId)) {
                        var commonEVent = Data.Inst.CommonEventById(eventId);
                        activity.InitWithEvent(commonEVent);
                    }
                }
            }, (context) => {
                var activity = context.data as UIActivityItem;
                if (ActivityCommon.Inst.IsSpecialEvent(activity.eid)) {
                    Params param = new Params();
                    param.Add("eid", activity.eid);
                    param.Add("claimAward", activity.ClaimAward);
                    UIManager.OpenFull<SpecialEventView>(param);
                } else {
                    // A "true" level-limit page blocks opening and shows the castle-level tip
                    // instead.
                    if (activity.levelLimit.selectedPage.Equals("true")) {
                        UIManager.Tips(MessageKey.Activity_castleLvLack);
                    } else {
                        
                        Params result = new Params();
                        var evId= activity.commonEvent.id;
                
                        result["eventId"] = evId;
                        UIManager.OpenFull<PointAwardView>(result);
                        // Marking an upcoming event checked raises its StatePriority from 0 to 2,
                        // so it moves behind started events the next time the list is built.
                        if (activity.commonEvent.state == CommonEvent.EventState.STATE_UPCOMING) {
                            if (!LocalCache.Inst.EventIsChecked(evId)) {

                                LocalCache.Inst.AddEventCheck(evId);
                            }
                        }
                    }
                }
            }, false);
        }

        protected override void SetData()
        {
            // Common entries from the previous build are removed first so they are not duplicated;
            // special entries stay at the front.
            if (filteredCommonEvts == false) {
                RemoveAllCommonEvent();
            }
            var evts = ActivityCommon.Inst.GetValidEvents();

            foreach (var data in evts) {
                var eid = data.id + "_" + data.eid;
                eventIdList.Add(eid);
            }
            var size = eventIdList.Count;
            UI.activityList.numItems = size;
            // The empty controller page is chosen by the text "true" or "false".
            UI.empty.selectedPage = (size == 0).ToString().ToLower();
            filteredCommonEvts = false;
        }

        private void RemoveAllCommonEvent()
        {
            if (eventIdList.Count == 0) {
                return;
            }
            // Walking backwards keeps RemoveAt from shifting entries that have not been checked
            // yet.
            for (var i = eventIdList.Count - 1; i >= 0; i--) {
                if (!ActivityCommon.Inst.IsSpecialEvent(eventIdList[i])) {
                    eventIdList.RemoveAt(i);
                }
            }
            return;
        }

        private void ReAddSpecialEvent()
        {
            var specialIdList = ActivityCommon.Inst.GetValidSpecialEvents();
            for (var i = 0; i < specialIdList.Count; i++) {
                eventIdList.Add(specialIdList[i]);
            }
            return;
        }

        public void RefreshData()
        {
            SetData();
        }

        /// <summary>
        /// Special events are queried again because one drops out once all of its awards are
        /// claimed. The flag lets SetData skip removal, since the list now holds only special ids.
        /// </summary>
        public void ReLoadSpecialEvent()
        {
            if (eventIdList.Count > 0) {
                eventIdList.Clear();
            }
            ReAddSpecialEvent();
            filteredCommonEvts = true;
            SetData();
        }

        public void RefreshSpecialAward(string eid)
        {
            foreach (var child in UI.activityList.GetChildren()) {
                var activity = child as UIActivityItem;
                if (activity != null && activity.eid.Equals(eid)) {
                    activity.RefreshSpecialAward();
                    break;
                }
            }
        }

        public override void TimeProgress()
        {
            foreach (var child in UI.activityList.GetChildren()) {
                var activity = child as UIActivityItem;
                activity.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new [] {DataType.COMMON_EVENTS, DataType.USER_POINT_EVENTS};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType) {
            case DataType.COMMON_EVENTS:
            case DataType.USER_POINT_EVENTS:
                RegisterDataHandler(SetData);
                break;
            }
        }
    }
}
