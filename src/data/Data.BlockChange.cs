/*
 * Looks up static records by id in sorted lists and applies server data bundles to the stored
 * fields of the shared Data object, raising change notifications as it goes. Each lookup makes a
 * probe object holding only the id and binary-searches its list with a matching comparer,
 * returning null when nothing matches. Each DataChange overload copies only the sections that
 * arrive non-null and leaves every other field as it was, so a message can carry a partial update.
 * The user-data overload also sends a before notification holding the old and new values and ends
 * with a closing signal; the union and custom overloads send only the after notification per
 * section.
 */
using UnityEngine;

namespace data
{
    public partial class Data
    {
        /// <summary>
        /// The search only works if CommonEvents is already sorted in the order CommonEventCompare
        /// uses; otherwise it can miss records that are present. If several entries share an id,
        /// any one of them may be returned.
        /// </summary>
        public nornera.proto.CommonEvent CommonEventById(int id)
        {
            nornera.proto.CommonEvent param = new nornera.proto.CommonEvent { id = id };
            // When the id is missing, List.BinarySearch returns the bitwise complement of the
            // insertion point. For example, with ids 3, 7 and 9, searching for 8 gives ~2, which
            // is -3, so the check below fails and null is returned.
            int index = CommonEvents.BinarySearch(param, new CommonEventCompare());
            if (index >= 0 && index < CommonEvents.Count)
            {
                return CommonEvents[index];
            }
            return null;
        }

        /// <summary>
        /// Same probe-and-search lookup as CommonEventById, over KingdomBuffs. It needs
        /// KingdomBuffs to be sorted in the order KingdomBuffCompare uses, and it returns null when
        /// the id is missing.
        /// </summary>
        public nornera.proto.KingdomBuff KingdomBuffById(int id)
        {
            nornera.proto.KingdomBuff param = new nornera.proto.KingdomBuff { id = id };
            int index = KingdomBuffs.BinarySearch(param, new KingdomBuffCompare());
            if (index >= 0 && index < KingdomBuffs.Count)
            {
                return KingdomBuffs[index];
            }
            return null;
        }

        /// <summary>
        /// Same lookup again, over Marquees with MarqueeCompare. The same rule applies: the list
        /// must be sorted in the comparer's order.
        /// </summary>
        public nornera.proto.Marquee MarqueeById(int id)
        {
            nornera.proto.Marquee param = new nornera.proto.Marquee { id = id };
            int index = Marquees.BinarySearch(param, new MarqueeCompare());
            if (index >= 0 && index < Marquees.Count)
            {
                return Marquees[index];
            }
            return null;
        }

        /// <summary>
        /// Applies sections in a fixed order, and each one runs to the end before the next begins.
        /// A listener reacting to one section therefore sees the earlier sections already updated
        /// and the later ones still old. msgId is only passed along in the before notifications, so
        /// listeners can tell which server message caused the change.
        /// </summary>
        public void DataChange(nornera.proto.UserData userData, short msgId)
        {
            if (userData.user != null)
            {
                // The original value is read from the field before it is overwritten on the next
                // line. That lets listeners compare old and new values. If the assignment came
                // first, original and current would be the same object.
                DataNotification.Inst.SendBeforeDataChange(DataType.USER, new Params { { "msgId", msgId }, { "original", User }, { "current", userData.user } });
                User = userData.user;
                // The after notification carries only the data type, so listeners must read the
                // new value back from the field. That is why the assignment has to happen before
                // this call.
                DataNotification.Inst.SendDataChange(DataType.USER);
            }
            if (userData.userResource != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_RESOURCE, new Params { { "msgId", msgId }, { "original", UserResource }, { "current", userData.userResource } });
                UserResource = userData.userResource;
                DataNotification.Inst.SendDataChange(DataType.USER_RESOURCE);
            }
            if (userData.userRole != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_ROLE, new Params { { "msgId", msgId }, { "original", UserRole }, { "current", userData.userRole } });
                UserRole = userData.userRole;
                DataNotification.Inst.SendDataChange(DataType.USER_ROLE);
            }
            if (userData.city != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.CITY, new Params { { "msgId", msgId }, { "original", City }, { "current", userData.city } });
                City = userData.city;
                DataNotification.Inst.SendDataChange(DataType.CITY);
            }
            if (userData.userPower != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_POWER, new Params { { "msgId", msgId }, { "original", UserPower }, { "current", userData.userPower } });
                UserPower = userData.userPower;
                DataNotification.Inst.SendDataChange(DataType.USER_POWER);
            }
            if (userData.heroCallLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.HERO_CALL_LOG, new Params { { "msgId", msgId }, { "original", HeroCallLog }, { "current", userData.heroCallLog } });
                HeroCallLog = userData.heroCallLog;
                DataNotification.Inst.SendDataChange(DataType.HERO_CALL_LOG);
            }
            if (userData.evilDragonLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.EVIL_DRAGON_LOG, new Params { { "msgId", msgId }, { "original", EvilDragonLog }, { "current", userData.evilDragonLog } });
                EvilDragonLog = userData.evilDragonLog;
                DataNotification.Inst.SendDataChange(DataType.EVIL_DRAGON_LOG);
            }
            if (userData.marketRefreshLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.MARKET_REFRESH_LOG, new Params { { "msgId", msgId }, { "original", MarketRefreshLog }, { "current", userData.marketRefreshLog } });
                MarketRefreshLog = userData.marketRefreshLog;
                DataNotification.Inst.SendDataChange(DataType.MARKET_REFRESH_LOG);
            }
            if (userData.wallState != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.WALL_STATE, new Params { { "msgId", msgId }, { "original", WallState }, { "current", userData.wallState } });
                WallState = userData.wallState;
                DataNotification.Inst.SendDataChange(DataType.WALL_STATE);
            }
            if (userData.alertFilter != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.ALERT_FILTER, new Params { { "msgId", msgId }, { "original", AlertFilter }, { "current", userData.alertFilter } });
                AlertFilter = userData.alertFilter;
                DataNotification.Inst.SendDataChange(DataType.ALERT_FILTER);
            }
            if (userData.userDonationLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_DONATION_LOG, new Params { { "msgId", msgId }, { "original", UserDonationLog }, { "current", userData.userDonationLog } });
                UserDonationLog = userData.userDonationLog;
                DataNotification.Inst.SendDataChange(DataType.USER_DONATION_LOG);
            }
            if (userData.taskRefreshLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.TASK_REFRESH_LOG, new Params { { "msgId", msgId }, { "original", TaskRefreshLog }, { "current", userData.taskRefreshLog } });
                TaskRefreshLog = userData.taskRefreshLog;
                DataNotification.Inst.SendDataChange(DataType.TASK_REFRESH_LOG);
            }
            if (userData.userHelpLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_HELP_LOG, new Params { { "msgId", msgId }, { "original", UserHelpLog }, { "current", userData.userHelpLog } });
                UserHelpLog = userData.userHelpLog;
                DataNotification.Inst.SendDataChange(DataType.USER_HELP_LOG);
            }
            if (userData.userChallengeLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_CHALLENGE_LOG, new Params { { "msgId", msgId }, { "original", UserChallengeLog }, { "current", userData.userChallengeLog } });
                UserChallengeLog = userData.userChallengeLog;
                DataNotification.Inst.SendDataChange(DataType.USER_CHALLENGE_LOG);
            }
            if (userData.userDataStatistics != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_DATA_STATISTICS, new Params { { "msgId", msgId }, { "original", UserDataStatistics }, { "current", userData.userDataStatistics } });
                UserDataStatistics = userData.userDataStatistics;
                DataNotification.Inst.SendDataChange(DataType.USER_DATA_STATISTICS);
            }
            if (userData.reliefResource != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.RELIEF_RESOURCE, new Params { { "msgId", msgId }, { "original", ReliefResource }, { "current", userData.reliefResource } });
                ReliefResource = userData.reliefResource;
                DataNotification.Inst.SendDataChange(DataType.RELIEF_RESOURCE);
            }
            if (userData.userPersonalData != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_PERSONAL_DATA, new Params { { "msgId", msgId }, { "original", UserPersonalData }, { "current", userData.userPersonalData } });
                UserPersonalData = userData.userPersonalData;
                DataNotification.Inst.SendDataChange(DataType.USER_PERSONAL_DATA);
            }
            if (userData.dailyLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.DAILY_LOG, new Params { { "msgId", msgId }, { "original", DailyLog }, { "current", userData.dailyLog } });
                DailyLog = userData.dailyLog;
                DataNotification.Inst.SendDataChange(DataType.DAILY_LOG);
            }
            if (userData.userFirstLog != null)
            {
                DataNotification.Inst.SendBeforeDataChange(DataType.USER_FIRST_LOG, new Params { { "msgId", msgId }, { "original", UserFirstLog }, { "current", userData.userFirstLog } });
                UserFirstLog = userData.userFirstLog;
                DataNotification.Inst.SendDataChange(DataType.USER_FIRST_LOG);
            }
            // Sent even when every section was null, so listeners can wait for this signal and
            // handle one whole batch instead of reacting to each section.
            DataNotification.Inst.SendDataChange(DataType.DATA_CHANGE_END);
        }

        /// <summary>
        /// Unlike the user-data overload, no before notification is sent and no closing
        /// DATA_CHANGE_END follows. Listeners here only learn the type that changed, after the
        /// field already holds the new value, and cannot see the previous value through the
        /// notification.
        /// </summary>
        public void DataChange(nornera.proto.UnionData unionData)
        {
            // A null section means nothing for that part arrived in this message. The field keeps
            // its current value and no notification is sent for it.
            if (unionData.union != null)
            {
                Union = unionData.union;
                DataNotification.Inst.SendDataChange(DataType.UNION);
            }
            if (unionData.unionBigGift != null)
            {
                UnionBigGift = unionData.unionBigGift;
                DataNotification.Inst.SendDataChange(DataType.UNION_BIG_GIFT);
            }
            if (unionData.unionCastle != null)
            {
                UnionCastle = unionData.unionCastle;
                DataNotification.Inst.SendDataChange(DataType.UNION_CASTLE);
            }
            if (unionData.unionDaily != null)
            {
                UnionDaily = unionData.unionDaily;
                DataNotification.Inst.SendDataChange(DataType.UNION_DAILY);
            }
        }

        /// <summary>
        /// Only commonSwitch is handled; whatever else CustomData holds is not read here. As with
        /// union data, the field is replaced before the notification, and no closing signal is
        /// sent.
        /// </summary>
        public void DataChange(nornera.proto.CustomData customData)
        {
            if (customData.commonSwitch != null)
            {
                CommonSwitch = customData.commonSwitch;
                DataNotification.Inst.SendDataChange(DataType.COMMON_SWITCH);
            }
        }
    }
}
