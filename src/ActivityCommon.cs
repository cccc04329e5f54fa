/*
 * Answers activity questions by combining server event data (Data.Inst), configuration tables
 * (Config.Inst) and the local "checked" cache. It picks the event to feature, builds the ordered
 * list of shown common events, and decides which of the two special award events (nobility and
 * castle fund) still have unclaimed awards. Events count only when their eid appears in
 * Config.Inst.EventHash and their state is upcoming, started or, for lists, ended. Award claims
 * are read from Data.Inst.EventAwardLogs, keyed by event id and award id. The single instance is
 * created lazily on first access to Inst, with no locking.
 */
using System;
using System.Collections.Generic;
using config;
using data;
using nornera.proto;

public class ActivityCommon
{
    private static ActivityCommon _instance;

    public ActivityCommon()
    {}

    public static ActivityCommon Inst
    {
        get {
            if (_instance == null) {
                _instance = new ActivityCommon();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 获取较早截至且在【开启状态】或【已开始但未上线】的一条活动。
    /// </summary>
    public CommonEvent GetMainShortestValidEvent()
    {
        // Candidates are gathered first so the two passes below can prefer started events over
        // upcoming ones.
        CommonEvent targetEvt = null;
        List<CommonEvent> tempList = new List<CommonEvent>();
        foreach (var data in Data.Inst.CommonEvents) {
            if(Config.Inst.EventHash.Contains(data.eid)){
                if (data.state == CommonEvent.EventState.STATE_UPCOMING || data.state == CommonEvent.EventState.STATE_START) {
                    tempList.Add(data);
                }
            }
        }

        // Among started events the one ending soonest wins; because the comparison is strict, the
        // first one seen is kept on a tie.
        foreach (var data in tempList) {
            if (data.state == CommonEvent.EventState.STATE_START) {
                if (targetEvt == null) {
                    targetEvt = data;
                } else if (data.endTime < targetEvt.endTime) {
                    targetEvt = data;
                }
            }
        }

        // An upcoming event is returned only when no configured event has started; null comes back
        // when neither kind exists.
        if (targetEvt != null) {
            return targetEvt;
        }

        // For upcoming events the earliest start wins. For example, start times 500 and 300 select
        // the event with 300.
        foreach (var data in tempList) {
            if (data.state == CommonEvent.EventState.STATE_UPCOMING) {
                if (targetEvt == null) {
                    targetEvt = data;
                } else if (data.startTime < targetEvt.startTime) {
                    targetEvt = data;
                }
            }
        }
        return targetEvt;
    }

    /// <summary>
    /// 获取可用的活动列表，即：服务器有数据的，活动配置表有数据的
    /// 按状态优先级升序，优先级相同时按id升序
    /// </summary>
    public List<CommonEvent> GetValidEvents()
    {
        var commonEventList = new List<CommonEvent>();
        foreach (var data in Data.Inst.CommonEvents) {
            if (Config.Inst.EventHash.Contains(data.eid)) {
                if (data.state == CommonEvent.EventState.STATE_UPCOMING || data.state == CommonEvent.EventState.STATE_START ||
                    data.state == CommonEvent.EventState.STATE_END) {
                    commonEventList.Add(data);
                }
            }
        }

        // StatePriority puts unchecked upcoming events first (0), then started (1), then checked
        // upcoming (2), then ended (3); equal priorities fall back to ascending id.
        commonEventList.Sort((a,b) => {
            var result = StatePriority(a).CompareTo(StatePriority(b));
            if (result == 0) {
                result = a.id.CompareTo(b.id);
            }
            return result;
        });
        return commonEventList;
    }

    public List<string> GetValidSpecialEvents()
    {
        var eventIdList = new List<string>();
        // num counts the award keys of the nobility table that have at least one claim log for the
        // nobility event; the inner break keeps duplicate logs from counting twice.
        var num = 0;
        foreach (var pair  in Config.Inst.NobilityEventAwardHashList.ListDict) {
            foreach (var log in Data.Inst.EventAwardLogs) {
                if (log.eid.Equals(Config.Inst.EventIds.NobilityEventId) && log.awardId.Equals(pair.Key)) {
                    num ++;
                    break;
                }
            }
        }
        // The event stays listed while any award key is unclaimed. For example, 5 keys with 3
        // claimed gives 3 < 5, so it is added.
        if (num < Config.Inst.NobilityEventAwardHashList.Keys().Count) {
            eventIdList.Add(Config.Inst.EventIds.NobilityEventId);
        }

        // The same count is repeated for the castle fund table against the castle fund event id.
        num = 0;
        foreach (var pair  in Config.Inst.CastleFundEventAwardHashList.ListDict) {
            foreach (var log in Data.Inst.EventAwardLogs) {
                if (log.eid.Equals(Config.Inst.EventIds.CastleFundEventId) && log.awardId.Equals(pair.Key)) {
                    num ++;
                    break;
                }
            }
        }

        if (num < Config.Inst.CastleFundEventAwardHashList.Keys().Count) {
            eventIdList.Add(Config.Inst.EventIds.CastleFundEventId);
        }
        
        // Ordering is by string comparison of the two special ids, not by the order they were
        // added.
        eventIdList.Sort((a,b) => {
            return String.Compare(a, b);
        });
        return eventIdList;
    }

    /// <summary>
    /// Returns the smallest integer key of the inner dictionary found under pointAward, or -1 when
    /// pointAward is not configured or its dictionary is empty. For example, keys 10, 5 and 8 give
    /// 5.
    /// </summary>
    public int GetRequireMinCastle(string pointAward)
    {
        Dictionary<int, List<EventPointAward>> pointAwardListDict;
        if (Config.Inst.pointAwardListDict.TryGetValue(pointAward, out pointAwardListDict)) {
            List<int> pointAwardCastle = new List<int>();
            foreach (var pair in pointAwardListDict) {
                pointAwardCastle.Add(pair.Key);
            }
            if (pointAwardCastle.Count > 0) {
                pointAwardCastle.Sort((int a, int b) => {
                    return a.CompareTo(b);
                });
                return pointAwardCastle[0];
            } else {
                return -1;
            }
        } else {
            return -1;
        }
    }

    /// <summary>
    /// Returns the Point values of the awards in ascending order; a null input gives a new empty
    /// list instead of null.
    /// </summary>
    public List<int> ConvertToPointList(List<EventPointAward> pointAwardList)
    {
        if (pointAwardList != null) {
            var pointList = new List<int>();
            foreach (var award in pointAwardList) {
                pointList.Add(award.Point);
            }
            pointList.Sort((int a, int b) => {
                return a.CompareTo(b);
            });
            return pointList;
        } else {
            return new List<int>();
        }
    }

    /// <summary>
    /// Upcoming events the player has not yet checked keep the default 0, so they sort ahead of
    /// everything else in GetValidEvents; opening one in ActivityView marks it checked and moves it
    /// to 2. Any other state also stays 0.
    /// </summary>
    public int StatePriority(CommonEvent eventA)
    {
        int result = 0;
        if (eventA.state == CommonEvent.EventState.STATE_UPCOMING) {
            if (LocalCache.Inst.EventIsChecked(eventA.id)) {
                result = 2;
            } 
        }
        else if (eventA.state == CommonEvent.EventState.STATE_START) {
            result = 1;
        }
        else if (eventA.state == CommonEvent.EventState.STATE_END) {
            result = 3;
        }
        return result;
    }

    /// <summary>
    /// eid must not be null, since Equals is called on it.
    /// </summary>
    public bool IsSpecialEvent(string eid)
    {
        if (eid.Equals(Config.Inst.EventIds.NobilityEventId) || eid.Equals(Config.Inst.EventIds.CastleFundEventId)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Collects the award ids already claimed for eid as dictionary keys, so repeated logs for one
    /// award are stored once.
    /// </summary>
    private Dictionary<string, bool> GetClaimedReward(string eid)
    {
        var awardDict = new Dictionary<string, bool>();
        foreach (var award in Data.Inst.EventAwardLogs) {
            if (eid == award.eid) {
                if (!awardDict.ContainsKey(award.awardId)) {
                    awardDict.Add(award.awardId, true);
                }
            }
        }
        return awardDict;
    }

    /// <summary>
    /// Both branches treat award keys as numeric thresholds and report true when some unlocked
    /// threshold has no claim log. For example, nobility "3" with keys "1", "3" and "5" and only
    /// "1" claimed unlocks "1" and "3", and "3" is unclaimed, so the result is true. int.Parse
    /// throws on non-numeric keys or nobility. Event ids other than the two special ones give
    /// false.
    /// </summary>
    public bool HasAvaibleReward(string eid)
    {
        if (eid  == Config.Inst.EventIds.NobilityEventId) {
            var noble = Data.Inst.User.nobility;
            Dictionary<string, bool> available = new Dictionary<string, bool>();
            var awardLogs = GetClaimedReward(eid);
            foreach (var award in Config.Inst.NobilityEventAwardHashList.Keys()) {
                if (int.Parse(noble) >= int.Parse(award)) {
                    available.Add(award, true);
                }
            }
            foreach (var item in available) {
                if (!awardLogs.ContainsKey(item.Key)) {
                    return true;
                }
            }
            return false;
        } else if (eid == Config.Inst.EventIds.CastleFundEventId) {
            // Castle fund awards count only after the fund was purchased; the unlock level is the
            // castle's highest building level from BuildingCommon.
            var userData = Data.Inst.UserFirstLog;
            if (userData.purchaseCastleFund == false) {
                return false;
            }
            var castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            Dictionary<string, bool> available = new Dictionary<string, bool>();
            var awardLogs = GetClaimedReward(eid);
            foreach (var award in Config.Inst.CastleFundEventAwardHashList.Keys()) {
                if (castleLevel >= int.Parse(award)) {
                    available.Add(award, true);
                }
            }
            foreach (var item in available) {
                if (!awardLogs.ContainsKey(item.Key)) {
                    return true;
                }
            }
        }
        return false;
    }
}
