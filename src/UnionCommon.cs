/*
 * Shared union helpers, reached through the lazily created Inst singleton. They combine static
 * config tables with the player's live data in Data.Inst. They cover badge part lists that are
 * cached on first use and random badge building, default language lookup, grouping members by
 * position and officer slot, and privilege checks that prefer server privilege data over config
 * defaults. They also handle name and tag validation, gift experience, technology levels and
 * effects, donation costs and recovery timing, help requests the player can still answer, and
 * unexpired gifts. The only state is the singleton and the three cached part lists.
 */
using System.Collections.Generic;
using data;

public class UnionCommon {
    private static UnionCommon _instance;
    /// <summary>
    /// These are badge part id lists, built from config on first access by the properties below; a
    /// null result from GetList is not kept, so it is rebuilt on the next access.
    /// </summary>
    private List<string> backList;
    private List<string> totemList;
    private List<string> colorList;

    public UnionCommon() {
    }

    public static UnionCommon Inst {
        get {
            if (_instance == null) {
                _instance = new UnionCommon();
            }
            return _instance;
        }
    }

    public List<string> BackList {
        get {
            if (backList == null) {
                backList = GetList(config.Config.Inst.UnionFlagIds.BackgroundShapeId);
            }
            return backList;
        }
    }

    public List<string> TotemList {
        get {
            if (totemList == null) {
                totemList = GetList(config.Config.Inst.UnionFlagIds.BadgeId);
            }
            return totemList;
        }
    }

    public List<string> ColorList {
        get {
            if (colorList == null) {
                colorList = GetList(config.Config.Inst.UnionFlagIds.BackgroundColourId);
            }
            return colorList;
        }
    }

    public string FindDefaultLanguageId(ref string showLanguage) {
        // This is the SystemLanguage enum value as an int, compared with each language's
        // UnityCode.
        int unityLanguageCode = (int)UnityEngine.Application.systemLanguage;
        string defaultId = string.Empty;
        // The first language whose UnityCode matches returns at once. Otherwise the first one with
        // a nonzero IsDefault is remembered as the fallback, and the iteration order of Keys()
        // decides which one comes first.
        foreach (string uid in config.Config.Inst.UnionLanguageHash.Keys()) {
            config.UnionLanguage language = config.Config.Inst.UnionLanguageHash[uid];
            if (unityLanguageCode == language.UnityCode) {
                showLanguage = language.Name;
                return language.Id;
            }
            else {
                if (defaultId == string.Empty && language.IsDefault != 0) {
                    defaultId = language.Id;
                }
            }
        }
        // This is reached only when no language matched, and the display name comes from the
        // fallback's entry.
        showLanguage = config.Config.Inst.UnionLanguageHash[defaultId].Name;
        return defaultId;
    }

    public nornera.proto.UserInfo FindOfficerMember(List<nornera.proto.UserInfo> unionMembers, int unionOfficer) {
        if (unionMembers != null) {
            foreach (nornera.proto.UserInfo member in unionMembers) {
                // Returns the first member whose officer value equals unionOfficer, or null when
                // none does or the list is null.
                int memOfficer = (int)member.unionOfficer;
                if (memOfficer == unionOfficer) {
                    return member;
                }
            }
        }
        return null;
    }

    public List<nornera.proto.UserInfo> FindOfficerMembers(List<nornera.proto.UserInfo> unionMembers) {
        List<nornera.proto.UserInfo> memberList = new List<nornera.proto.UserInfo>();
        if (unionMembers != null) {
            foreach (nornera.proto.UserInfo member in unionMembers) {
                int memOfficer = (int)member.unionOfficer;
                // Any positive officer value counts, and a null list gives an empty list.
                if (memOfficer > 0) {
                    memberList.Add(member);
                }
            }
        }
        return memberList;
    }

    /// <summary>
    /// Groups members by position. The officer group's position holds a fixed list of officer slots, one
    /// per officer post, with null for an empty slot.
    /// </summary>
    public Dictionary<int, List<nornera.proto.UserInfo>> FindPosMembers(List<nornera.proto.UserInfo> unionMembers) {
        Dictionary<int, List<nornera.proto.UserInfo>> memberDict = new Dictionary<int, List<nornera.proto.UserInfo>>();
        List<nornera.proto.UserInfo> subList = new List<nornera.proto.UserInfo>();
        // Slot count equals the officer group's enum value (four posts), so officer rank n goes in slot n-1.
        for (int i = 0; i < (int)nornera.proto.User.UnionPos.UNION_POS_UNKNOWN; i++) {
            subList.Add(null);
        }
        // There is one entry per position from 0 up to UNION_POS_COUNT - 1; the UNION_POS_UNKNOWN
        // key gets the pre-filled slot list, and every other key gets an empty list.
        for (int pos = 0; pos < (int)nornera.proto.User.UnionPos.UNION_POS_COUNT; pos++) {
            if (pos == (int)nornera.proto.User.UnionPos.UNION_POS_UNKNOWN) {
                memberDict.Add(pos, subList);
            }
            else {
                List<nornera.proto.UserInfo> memberList = new List<nornera.proto.UserInfo>();
                memberDict.Add(pos, memberList);
            }
        }
        if (unionMembers != null) {
            int leaderPos = (int)nornera.proto.User.UnionPos.UNION_POS_UNKNOWN;
            foreach (nornera.proto.UserInfo member in unionMembers) {
                int memPos = (int)member.unionPos;
                int memOfficer = (int)member.unionOfficer;
                // An officer is placed only in its slot and not also under its own unionPos.
                // RemoveAt followed by Insert keeps the slot count fixed, so officer value 2
                // replaces slot 1.
                if (memOfficer != 0 && memberDict.ContainsKey(leaderPos)) {
                    memberDict[leaderPos].RemoveAt(memOfficer - 1);
                    memberDict[leaderPos].Insert(memOfficer - 1, member);
                }
                else if (memberDict.ContainsKey(memPos)) {
                    // Members without an officer value join the list for their unionPos, and a
                    // member whose pos has no key is dropped.
                    memberDict[memPos].Add(member);
                }
            }
        }
        return memberDict;
    }

    public int PrivilegePosCount(string pid) {
        // Counts the config position entries for the privilege pid, or returns 0 when pid is not a
        // known privilege or has no entries.
        if (config.Config.Inst.UnionPrivilegeHash.Contains(pid)) {
            config.ConfigList<config.UnionPrivilegePos> list;
            config.Config.Inst.UnionPrivilegePosHashList.ListDict.TryGetValue(pid, out list);
            if (list != null) {
                return list.Array.Count;
            }
        }
        return 0;
    }

    public bool FindInModifyUnionPos(string pid, int unionPos) {
        nornera.proto.UnionPrivilege unionPrivilege = Data.Inst.UnionPrivilegeByPid(pid);
        if (unionPrivilege != null) {
            string positions = unionPrivilege.positions;
            if (!string.IsNullOrEmpty(positions)) {
                positions.Replace(" ", string.Empty);
                // positions is a comma-separated list: "1,3" with unionPos 3 returns true. Empty
                // entries from doubled or trailing commas are skipped.
                string[] modifyPosition = positions.Split(',');
                for (int i = 0; i < modifyPosition.Length; i++) {
                    if (modifyPosition[i] != string.Empty && int.Parse(modifyPosition[i]) == unionPos) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool CheckPrivilege(string pid, bool sameUnion = true) {
        int unionPos = (int)Data.Inst.User.unionPos;
        int unionOfficer = (int)Data.Inst.User.unionOfficer;
        // When sameUnion is false, the result is false before any lookup.
        if (!sameUnion) {
            return false;
        }
        // Any officer is checked as UNION_POS_LEADER, whatever their unionPos.
        unionPos = unionOfficer == 0 ? unionPos : (int)nornera.proto.User.UnionPos.UNION_POS_LEADER;
        bool enable = false;
        nornera.proto.UnionPrivilege unionPrivilege = Data.Inst.UnionPrivilegeByPid(pid);
        // Privilege data held in Data.Inst for pid overrides the config defaults; the config
        // position list decides only when that data is absent.
        if (unionPrivilege != null) {
            enable = FindInModifyUnionPos(pid, unionPos);
        }
        else {
            config.ConfigList<config.UnionPrivilegePos> list;
            config.Config.Inst.UnionPrivilegePosHashList.ListDict.TryGetValue(pid, out list);
            if (list != null) {
                foreach (config.UnionPrivilegePos item in list.Array) {
                    if (item.UnionPos == unionPos) {
                        enable = true;
                        break;
                    }
                }
            }
        }
        return enable;
    }

    public MessageKey CheckUnionNameAndTagError(string unionName, string unionTag) {
        // The checks run in order and return the first failure: an invalid name or tag, then the
        // name length, then the tag length, each checked against its min and max inclusive.
        // MessageKey.None means both pass.
        if (!GameUtils.IsValidName(unionName) || !GameUtils.IsValidName(unionTag)) {
            return MessageKey.ChangeNameTag_empty;
        }
        if (unionName.Length < config.Config.Inst.Constants.MinUnionNameLength
            || unionName.Length > config.Config.Inst.Constants.MaxUnionNameLength) {
            return MessageKey.ChangeNameTag_length;
        }
        if (unionTag.Length < config.Config.Inst.Constants.MinUnionTagLength
            || unionTag.Length > config.Config.Inst.Constants.MaxUnionTagLength) {
            return MessageKey.ChangeNameTag_length;
        }
        return MessageKey.None;
    }

    public int GetGiftMaxLevel() {
        return config.Config.Inst.UnionGiftLevelList.Array.Count;
    }

    /// <summary>
    /// The Exp values are treated as running totals: the span of level n is its Exp minus that of
    /// level n-1, and expNow is rebased to the progress within that span. For example, Exp 100 for
    /// level 2 and 250 for level 3, with expNow 180 at level 3, gives expNow 80 and a return of
    /// 150. Level 1 returns its own Exp and leaves expNow untouched, and a level above the list
    /// count returns 0.
    /// </summary>
    public int GetGiftMaxExp(ref int expNow, int level) {
        int maxLevel = GetGiftMaxLevel();
        if (maxLevel >= level) {
            if (level == 1) {
                return config.Config.Inst.UnionGiftLevelList[1].Exp;
            }
            int lastExp = config.Config.Inst.UnionGiftLevelList[level - 1].Exp;
            expNow = expNow - lastExp;
            return config.Config.Inst.UnionGiftLevelList[level].Exp - lastExp;
        }
        return 0;
    }

    public List<config.UnionTechnology> GetUnionTechnologysByStage(int stage) {
        List<config.UnionTechnology> techStages = new List<config.UnionTechnology>();
        foreach (config.UnionTechnology tech in config.Config.Inst.UnionTechnologyHash.Dict.Values) {
            if (tech.Stage == stage) {
                techStages.Add(tech);
            }
        }
        // Sorting is by numeric Id, so "2" comes before "10", unlike string order.
        techStages.Sort((x, y) => { return int.Parse(x.Id) - int.Parse(y.Id); });
        return techStages;
    }

    public List<nornera.proto.UnionTechnology> GetRecommendUnionTechnologys() {
        List<nornera.proto.UnionTechnology> recommends = new List<nornera.proto.UnionTechnology>();
        foreach (nornera.proto.UnionTechnology utech in Data.Inst.UnionTechnologys) {
            if (utech.recommend) {
                recommends.Add(utech);
            }
        }
        return recommends;
    }

    //联盟科技总等级
    public int TechnologyTotalLevel() {
        int lvSum = 0;
        foreach (nornera.proto.UnionTechnology utech in Data.Inst.UnionTechnologys) {
            lvSum += utech.level;
        }
        return lvSum;
    }

    /// <summary>
    /// Returns 0 for a technology that is absent from the union data.
    /// </summary>
    public int UnionTechnologyLevel(string tid) {
        nornera.proto.UnionTechnology utech = Data.Inst.UnionTechnologyByTid(tid);
        if (utech != null) {
            return utech.level;
        }
        return 0;
    }

    /// <summary>
    /// The max level is the number of upgrade entries for tid, or 0 when config has none.
    /// </summary>
    public int TechnologyUpgradeMaxLevel(string tid) {
        config.ConfigList<config.UnionTechnologyUpgrade> configList;
        config.Config.Inst.UnionTechnologyUpgradeHashList.ListDict.TryGetValue(tid, out configList);
        if (configList != null) {
            return configList.Array.Count;
        }
        return 0;
    }

    public int DonateNeedDiamond() {
        int diamond = config.Config.Inst.Constants.DonationInitialDiamond;
        // Earlier diamond donations raise the price only when the log's day is the current UTC
        // day. For example, initial 10, increase 5 and 3 donations today give 25, which is then
        // capped at MaxDonationDiamond.
        if (GameUtils.TodayUTC().Equals(Data.Inst.UserDonationLog.diamondDonationDay)) {
            diamond += Data.Inst.UserDonationLog.diamondDonationTimes * config.Config.Inst.Constants.DonationIncreaseDiamond;
        }
        diamond = UnityEngine.Mathf.Min(diamond, config.Config.Inst.Constants.MaxDonationDiamond);
        return diamond;
    }

    public int DonateLeftResourceTimes() {
        // Adds one to the stored times for each full recovery period since donationStartTime,
        // capped at DonationResourceTimes. For example, 2 stored, a period of 3600 and 7500
        // seconds elapsed give 2 + 2 = 4.
        int leftTimes = Data.Inst.UserDonationLog.donationTimes + (GameUtils.NowUTC() - Data.Inst.UserDonationLog.donationStartTime) / config.Config.Inst.Constants.DonationRecoverTime;
        leftTimes = UnityEngine.Mathf.Min(leftTimes, config.Config.Inst.Constants.DonationResourceTimes);
        return leftTimes;
    }

    public bool DonationResourceTimesIsMax() {
        return DonateLeftResourceTimes() >= config.Config.Inst.Constants.DonationResourceTimes;
    }

    public int DonateRecoverGoneTime() {
        // Gives the seconds into the current recovery period, e.g. 7500 % 3600 = 300. The Max
        // keeps the negative remainder from a start time later than now at 0.
        int goneTime = (GameUtils.NowUTC() - Data.Inst.UserDonationLog.donationStartTime) % config.Config.Inst.Constants.DonationRecoverTime;
        return UnityEngine.Mathf.Max(0, goneTime);
    }

    public int GetBarbarianGoodsFieldNumber() {
        int fieldNum = config.Config.Inst.Constants.BarbarianGoodsInitialField;
        string tid = config.Config.Inst.UnionTechnologyIds.BarbarianGoodsFieldId;
        int utLv = UnionTechnologyLevel(tid);
        int totlaLv = TechnologyUpgradeMaxLevel(tid);
        // The bonus applies only for a level from 1 to the upgrade count. Entry utLv - 1 holds the
        // current level's upgrade, and its EffectValue is truncated to an int, with null adding
        // nothing.
        if (utLv > 0 && utLv <= totlaLv) {
            var curLevelConfig = config.Config.Inst.UnionTechnologyUpgradeHashList[tid];
            float effectValue = (curLevelConfig[utLv - 1].EffectValue != null) ? (float)curLevelConfig[utLv - 1].EffectValue : 0.0f;
            fieldNum += (int)effectValue;
        }
        return fieldNum;
    }

    public List<nornera.proto.UnionHelp> GetAllyUnionHelps() {
        List<nornera.proto.UnionHelp> allyHelps = new List<nornera.proto.UnionHelp>();
        foreach (nornera.proto.UnionHelp uHelp in Data.Inst.UnionHelps) {
            // Skips the player's own requests, the ones the player already helped with (found by
            // matching the uid string in the comma-separated helpUids), and the ones whose helper
            // count has reached maxHelpNumber.
            if (uHelp.uid != Data.Inst.User.uid) {
                string[] helpUids = uHelp.helpUids.Split(',');
                bool myHelped = false;
                foreach (string uid in helpUids) {
                    if (uid.Equals(Data.Inst.User.uid.ToString())) {
                        myHelped = true;
                        break;
                    }
                }
                if (!myHelped && helpUids.Length < uHelp.maxHelpNumber) {
                    allyHelps.Add(uHelp);
                }
            }
        }
        return allyHelps;
    }

    #region 联盟成员比较
    public UI.union.WhoCheck WhoIsCheck(int unionId) {
        // unionId 0 and non-leaders of the player's own union both count as UNION_MEMBER, and any
        // other nonzero id is UNION_OTHER.
        if (unionId != 0) {
            if (unionId == Data.Inst.User.unionId) {
                if (Data.Inst.User.unionPos != nornera.proto.User.UnionPos.UNION_POS_LEADER) {
                    return UI.union.WhoCheck.UNION_MEMBER;
                }
                return UI.union.WhoCheck.UNION_LEADER;
            }
            return UI.union.WhoCheck.UNION_OTHER;
        }
        return UI.union.WhoCheck.UNION_MEMBER;
    }
    #endregion

    #region 徽章
    public int GetIndexByPartId(string partId, BadgeType type) {
        // Returns the position of partId in the matching part list, or -1 when it is absent or for
        // any other BadgeType.
        switch (type) {
            case BadgeType.BACK: return BackList.IndexOf(partId);
            case BadgeType.TOTEM: return TotemList.IndexOf(partId);
            case BadgeType.COLOR: return ColorList.IndexOf(partId);
        }
        return -1;
    }

    private List<string> GetList(string key) {
        List<config.UnionFlag> list = null;
        // Returns the PartId of each UnionFlag under key in config order, or null for an empty or
        // unknown key.
        if (!string.IsNullOrEmpty(key)) {
            if (config.Config.Inst.UnionFlagHashList.Contains(key)) {
                list = config.Config.Inst.UnionFlagHashList[key].Array;
                List<string> tempList = new List<string>();
                list.ForEach(x => tempList.Add(x.PartId));

                return tempList;
            }
        }
        return null;
    }

    public string CreateRandomUnionBadge() {
        // UnityEngine.Random.Range with int arguments excludes the maximum, so each index lies in
        // 0..Count-1. The parts are joined as "back,totem,color".
        int backIndex = UnityEngine.Random.Range(0, BackList.Count);
        int totemIndex = UnityEngine.Random.Range(0, TotemList.Count);
        int colorIndex = UnityEngine.Random.Range(0, ColorList.Count);

        return GameUtils.FormatStr("{0},{1},{2}", BackList[backIndex], TotemList[totemIndex], ColorList[colorIndex]);
    }
    #endregion

    public List<nornera.proto.UserUnionGift> AvailableGifts() {
        // Keeps the gifts whose expiredTime is still ahead of NowUTC and that have no thingId set.
        return Data.Inst.UserUnionGifts.FindAll(obj => GameUtils.NowUTC() < obj.expiredTime && string.IsNullOrEmpty(obj.thingId));
    }

}
