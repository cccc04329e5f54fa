/*
 * Computes castle officer appointments: which hero sits in each position slot, what bonus a hero
 * gives at a position, which positions can take officers now, and an automatic appointment plan.
 * Each position has two slots, indexed 0 and 1. Each slot's unlock rule is looked up by the
 * position key followed by the slot index. Bonuses are built as CastlePosEffectData entries: a
 * self bonus from the hero's develop or assist attribute, plus bonuses from skills tied to the
 * position. AutoAppointDataListDict chains AutoPositionsIdle, CheckAppointPositionIdle and
 * FindMaxHero to pick, slot by slot, the unassigned hero with the highest summed bonus.
 */
using System.Collections.Generic;
using nornera.proto;
using UI.castle;

/// <summary>
/// One bonus line for a castle position: a buff id, its value and a description, with an optional
/// skill id when the bonus comes from a hero skill.
/// </summary>
public class CastlePosEffectData
{
    private string buff;
    private float effectValue;
    private string description;
    private string skillId;

    /// <summary>
    /// Builds a self bonus; skillId stays null, so IsSkillEffect returns false and IsSameData only
    /// matches other self bonuses.
    /// </summary>
    public CastlePosEffectData(string buff, float value, string des)
    {
        this.buff = buff;
        effectValue = value;
        description = des;
    }

    public CastlePosEffectData(string buff, float value, string des, string skillId)
    {
        this.buff = buff;
        effectValue = value;
        description = des;
        this.skillId = skillId;
    }

    /// <summary>
    /// Identifies the bonus: the buff alone for entries without a skill, otherwise buff and skill
    /// joined, so buff b1 with skill s2 gives b1-s2.
    /// </summary>
    public string Key {
        get {
            if (string.IsNullOrEmpty(skillId)) {
                return buff;
            }
            return this.buff + "-" + this.skillId;
        }
    }

    public string Buff {
        get {
            return this.buff;
        }
    }

    public float EffectValue {
        get {
            return this.effectValue;
        }
    }

    public string Description {
        get {
            return this.description;
        }
    }

    public string SkillId {
        get {
            return this.skillId;
        }
    }

    /// <summary>
    /// Decides whether two bonuses are the same line, so PositionTotalEffects can merge them. A
    /// self bonus never matches a skill bonus. Two self bonuses match on buff and description; two
    /// skill bonuses also need the same skill id.
    /// </summary>
    public bool IsSameData(CastlePosEffectData p2)
    {
        if (this.skillId == null && p2.skillId == null) {
            return this.buff.Equals(p2.buff) && this.description.Equals(p2.description);
        }
        if (this.skillId != null && p2.skillId != null) {
            return this.buff.Equals(p2.buff) && this.description.Equals(p2.description) && this.skillId.Equals(p2.skillId);
        }
        return false;
    }

    /// <summary>
    /// Changes the value in place; PositionTotalEffects uses it to add the second slot's value onto
    /// the first slot's entry.
    /// </summary>
    public void AddEffectValue(float deltaAdd)
    {
        this.effectValue += deltaAdd;
    }

    public bool IsSkillEffect()
    {
        return this.skillId != null;
    }
}

public class CastleCommon
{

    /// <summary>
    /// Created on the first access to Inst and reused afterwards.
    /// </summary>
    private static CastleCommon _instance;
    public static CastleCommon Inst {
        get {
            if (_instance == null) {
                _instance = new CastleCommon();
            }
            return _instance;
        }
    }

    //获取指定位置的指定槽位上官员
    public CityOfficer GetSpecificOfficer(int index, CityOfficer.OfficerPosition position)
    {
        // Returns the first officer record in that slot of that position, or null when the slot is
        // empty.
        foreach(var officer in data.Data.Inst.CityOfficers){
            if(officer.index == index && officer.position == position) {
                return officer;
            }
        }
        return null;
    }

    //得到指定位置的指定槽位上的英雄
    public int GetOfficerHeroId(int index, CityOfficer.OfficerPosition position)
    {
        foreach(var officer in data.Data.Inst.CityOfficers){
            if(officer.index == index && officer.position == position) {
                return officer.heroId;
            }
        }
        // -1 means no officer in that slot; callers test for heroId > 0.
        return -1;
    }

    //判断武将是否已经任命过
    public bool HeroIsAppointed(int heroId)
    {
        foreach(var officer in data.Data.Inst.CityOfficers){
            if(officer.heroId == heroId) {
                return true;
            }
        }
        return false;
    }

    //获得英雄当前任命状态
    public CityOfficer GetHeroAppointPosition(int heroId)
    {
        foreach(var officer in data.Data.Inst.CityOfficers){
            if(officer.heroId == heroId) {
                return officer;
            }
        }
        return null;
    }

    //是否是五星
    public bool HeroIsFiveStar(int heroId)
    {
        var heroData = data.Data.Inst.HeroById(heroId);
        if (heroData != null) {
            return heroData.star >= 5;
        }
        return false;
    }

    public float PostionSelfEffect(string pid, int heroId)
    {
        // Stays 0 when the position is not configured, or when its type is neither develop nor
        // assist.
        float result = 0.0f;

        if (config.Config.Inst.CastlePositionHash.Contains(pid)) {
            var heroData = data.Data.Inst.HeroById(heroId);
            var attrParam = HeroCommon.Inst.HeroTotalAttrParams(heroData.hid, Hero.HeroQuality.QUALITY_WHITE);
            var cfgCastlePos = config.Config.Inst.CastlePositionHash[pid];
            string type = cfgCastlePos.Type;
            if (type.Equals("develop")) {
                // The attribute is read as a percentage and scaled by the position rate: develop
                // 250 with rate 2 gives 250 / 100 * 2 = 5.
                result = attrParam.GetFloat("develop") / 100.0f * cfgCastlePos.HeroAddOnRate;
            } else if (type.Equals("assist")) {
                result = attrParam.GetFloat("assist") / 100.0f * cfgCastlePos.HeroAddOnRate;
            }
        }
        return result;
    }

    /// <summary>
    /// Collects the skill bonuses a hero brings to position pid: the hero's own skill, plus the
    /// unlocked extra skills whose configured castle position equals pid. Only the first buff of a
    /// skill's comma list becomes the entry's buff.
    /// </summary>
    private List<CastlePosEffectData> _positionSkillEffects(string pid, int heroId)
    {
        var li = new List<CastlePosEffectData>();
        Hero heroData = data.Data.Inst.HeroById(heroId);
        config.Hero cfgHero = config.Config.Inst.HeroHash[heroData.hid];
        // 英雄技能
        if (!string.IsNullOrEmpty(cfgHero.SkillId)) {
            var cfgSkill = config.Config.Inst.SkillHash[cfgHero.SkillId];
            string castlePos = cfgSkill.CastlePosition;
            if (!string.IsNullOrEmpty(castlePos) && castlePos.Equals(pid)) {
                string desp = _getPositionDescription(cfgSkill);
                float skillEffect = HeroCommon.Inst.HeroSkillEffect(heroData.hid, cfgHero.SkillId);
                string[] buffs = cfgSkill.Buffs.Split(',');
                var skillEffectData = new CastlePosEffectData(buffs[0], skillEffect, desp, cfgHero.SkillId);
                li.Add(skillEffectData);
            }
        }

        // 解锁技能
        if (!string.IsNullOrEmpty(cfgHero.UnlockSkillIds)) {
            string[] unLockSkillIds = cfgHero.UnlockSkillIds.Split(',');
            // The i-th unlock skill id is paired with the i-th SkillUnlockList entry, which holds
            // its star requirement. Ids beyond that list's length are ignored, so with ids a,b,c
            // and two entries, c is never checked.
            int maxUnlockNum = config.Config.Inst.SkillUnlockList.Array.Count;
            for (int i = 0; i < unLockSkillIds.Length; ++i) {
                if (i >= maxUnlockNum) {
                    break;
                }
                config.SkillUnlock cfgSkillUnlock = config.Config.Inst.SkillUnlockList[i];
                // The skill is not unlocked yet at the hero's current star.
                if(heroData.star < cfgSkillUnlock.UnlockStar) {
                    continue;
                }
                var cfgSkill = config.Config.Inst.SkillHash[unLockSkillIds[i]];
                var castlePos = cfgSkill.CastlePosition;
                if (string.IsNullOrEmpty(castlePos)) {
                    continue;
                }
                if (castlePos.Equals(pid)) {
                    string describe = _getPositionDescription(cfgSkill);
                    var skillEffect = HeroCommon.Inst.HeroSkillEffect(heroData.hid, cfgSkill.Id);
                    string[] buffs = cfgSkill.Buffs.Split(',');
                    var skillEffectData = new CastlePosEffectData(buffs[0], skillEffect, describe, cfgSkill.Id);
                    li.Add(skillEffectData);
                }
            }
        }
        return li;
    }

    /// <summary>
    /// Only skills on the protect position whose buff list exactly equals the position's own buff
    /// list borrow the position description; all others get an empty description.
    /// </summary>
    private string _getPositionDescription(config.Skill cfgSkill)
    {
        if (cfgSkill.CastlePosition.Equals(((int)CityOfficer.OfficerPosition.POSITION_PROTECT).ToString())) {
            var cfgPos = config.Config.Inst.CastlePositionHash[cfgSkill.CastlePosition];
            if (cfgSkill.Buffs.Equals(cfgPos.Buffs)) {
                return cfgPos.Description;
            }
        }
        return string.Empty;
    }

    //获得当前官员任命的加成
    public List<CastlePosEffectData> PositionEffect(string pid, int heroId)
    {
        // The self bonus comes first, then the skill bonuses; an empty Buffs on the position means
        // no self bonus.
        List<CastlePosEffectData> result = new List<CastlePosEffectData>();
        var cfg = config.Config.Inst.CastlePositionHash[pid];

        //自身效果
        if(!string.IsNullOrEmpty(cfg.Buffs)) {
            var selfEffect = PostionSelfEffect(pid, heroId);
            string[] cfgBuffs = cfg.Buffs.Split(',');
            // Only the first configured buff labels the self bonus.
            var selfEffectData = new CastlePosEffectData(cfgBuffs[0], selfEffect, cfg.Description);
            result.Add(selfEffectData);
        }

        // 技能效果
        var skills = _positionSkillEffects(pid, heroId);
        foreach(var skill in skills) {
            result.Add(skill);
        }

        return result;
    }

    //官员任命的总体加成
    public List<CastlePosEffectData> PositionTotalEffects(CityOfficer.OfficerPosition position)
    {
        List<CastlePosEffectData> result = new List<CastlePosEffectData>();
        // Turns the position enum value into the string key of the position tables, so a position
        // with value 3 becomes 3.
        string spos = ((int)position).ToString().Trim();
        var cfg = config.Config.Inst.CastlePositionHash[spos];
        // Slot 0 entries are taken as they are. Each PositionEffect call builds new entry objects,
        // so the merging below does not touch entries held elsewhere.
        var gov = GetSpecificOfficer(0, position);
        if (gov != null) {
            var poses = PositionEffect(spos, gov.heroId);
            foreach(var p in poses) {
                result.Add(p);
            }
        }
        var com = Inst.GetSpecificOfficer(1, position);
        if(com != null) {
            var poses = PositionEffect(spos, com.heroId);
            foreach(var p in poses) {
                // A slot 1 entry that equals a slot 0 entry by IsSameData adds its value onto that
                // entry; otherwise it is appended. Two heroes with the same skill on one position
                // thus give one line with the summed value.
                bool isContain = false;
                foreach(var result2 in result) {
                    if(result2.IsSameData(p)) {
                        isContain = true;
                        result2.AddEffectValue(p.EffectValue);
                        break;
                    }
                }
                if(!isContain) {
                    result.Add(p);
                }
            }
        }
        return result;
    }

    //判断官员职位任命时槽位是否空闲
    public bool CheckAppointPositionIdle(string pid)
    {
        // A position counts as busy while the work it boosts is running; positions not listed here
        // are always idle.
        bool idle = true;
        if (pid.Equals(((int)CityOfficer.OfficerPosition.POSITION_RESEARCH).ToString())) {
            foreach(var t in data.Data.Inst.Technologys) {
                // Research is busy while any technology is upgrading.
                if(t.state == Technology.TechnologyState.STATE_UPGRADING) {
                    idle = false;
                    break;
                }
            }
        } else if (pid.Equals(((int)CityOfficer.OfficerPosition.POSITION_BUILDING).ToString())) {
            foreach(var b in data.Data.Inst.Buildings) {
                // Building is busy while any building is in a state other than normal.
                if(b.state != Building.BuildingState.STATE_NORMAL) {
                    idle = false;
                    break;
                }
            }
        } else if (pid.Equals(((int)CityOfficer.OfficerPosition.POSITION_CURE).ToString())) {
            // Cure and recruit take the latest end time over all their queues and are busy while
            // it lies ahead of the current UTC time. With no queues the maximum stays 0 and the
            // position is idle.
            int maxEndTime = 0;
            foreach(var h in data.Data.Inst.SoldierHeals) {
                maxEndTime = UnityEngine.Mathf.Max(maxEndTime, h.stateEndTime);
            }
            if(maxEndTime > 0 && maxEndTime > GameUtils.NowUTC()) {
                idle = false;
            }
        } else if (pid.Equals(((int)CityOfficer.OfficerPosition.POSITION_RECRUIT).ToString())) {
            int maxEndTime = 0;
            foreach(var r in data.Data.Inst.SoldierRecruits) {
                maxEndTime = UnityEngine.Mathf.Max(maxEndTime, r.stateEndTime);
            }
            if(maxEndTime > 0 && maxEndTime > GameUtils.NowUTC()) {
                idle = false;
            }
        }
        return idle;
    }

    //得到所有空闲职位
    public List<string> AutoPositionsIdle()
    {
        // Returns the position keys that still have a slot open to auto appointment, sorted by
        // OrderNum. grooveNum starts at two slots. It loses one per slot whose unlock building
        // level is not reached, then, only if the position is busy, one per officer already there.
        // A position with no running work keeps its occupied slots counted, so its officers can be
        // replaced.
        List<string> result = new List<string>();
        foreach (var v in config.Config.Inst.CastlePositionHash.Dict.Keys) {
            int grooveNum = 2;
            for (int j = 0; j < 2; j++) {
                // The slot key is the position key plus the slot index, so 3 and 0 give 30.
                string key = (v + j).Trim();
                var cfgUnlock = config.Config.Inst.CastlePositionUnlockHash[key];
                int buildLevel = BuildingCommon.Inst.GetBuildingMaxLevel(cfgUnlock.BuildingId);
                if (buildLevel < cfgUnlock.Level) {
                    grooveNum--;
                }
                if (grooveNum == 0) {
                    break;
                }
            }

            bool isIdle = CheckAppointPositionIdle(v);
            if (!isIdle && grooveNum > 0) {
                foreach (var o in data.Data.Inst.CityOfficers) {
                    string pid = ((int)o.position).ToString();
                    if (pid.Equals(v)) {
                        grooveNum--;
                    }
                    if (grooveNum == 0) {
                        break;
                    }
                }
            }

            if (grooveNum > 0) {
                result.Add(v);
            }
        }

        result.Sort(delegate(string a, string b) {
            return config.Config.Inst.CastlePositionHash[a].OrderNum.CompareTo(config.Config.Inst.CastlePositionHash[b].OrderNum);
        });
        return result;
    }

    /// <summary>
    /// Total value a hero would give at a position, summing every self and skill entry; FindMaxHero
    /// ranks heroes by it.
    /// </summary>
    public float GetEffect(string pid, int heroId)
    {
        List<CastlePosEffectData> li = PositionEffect(pid, heroId);
        float res = 0.0f;
        foreach(var ped in li) {
            res += ped.EffectValue;
        }
        return res;
    }

    //得到未被任命的武将
    public int FindMaxHero(string pid, List<int> selectedHeros)
    {
        // Starts at 0, so a hero is chosen only when its total is above 0, and 0 is returned when
        // no hero qualifies.
        float effect = 0;
        int heroId = 0;
        foreach(var hero in data.Data.Inst.Heros){
            var op = GetHeroAppointPosition(hero.id);
            // A hero already sitting at a busy position is left out; heroes at idle positions may
            // be moved.
            if (op != null) {
                string heroPostian = ((int)op.position).ToString();
                bool heroIdle = CheckAppointPositionIdle(heroPostian);
                if (!heroIdle) {
                    continue;
                }
            }
            bool isSelected = false;
            foreach(int hid in selectedHeros) {
                if(hid == hero.id) {
                    isSelected = true;
                    break;
                }
            }
            if(!isSelected) {
                float res = GetEffect(pid, hero.id);
                // The strict comparison keeps the earliest hero on ties.
                if(res > effect) {
                    effect = res;
                    heroId = hero.id;
                }
            }
        }
        return heroId;
    }

    //解锁槽位的数量
    public int TotalUnlockPosition()
    {
        // Counts, over slots 0 and 1 of every configured position, the slots whose unlock building
        // level is reached; a slot with no unlock entry counts as unlocked.
        int res = 0;
        for (int i = 0; i < 2; i++) {
            foreach(string v in config.Config.Inst.CastlePositionHash.Dict.Keys) {
                bool isUnlock = true;
                string key = (v + i).Trim();
                if(config.Config.Inst.CastlePositionUnlockHash.Contains(key)){
                    var cfgpu = config.Config.Inst.CastlePositionUnlockHash[key];
                    int buildLevel = BuildingCommon.Inst.GetBuildingMaxLevel(cfgpu.BuildingId);
                    if(buildLevel < cfgpu.Level) {
                        isUnlock = false;
                    }
                }
                if(isUnlock) {
                    res++;
                }
            }
        }
        return res;
    }

    public Dictionary<string, List<CityOfficerData>> AutoAppointDataListDict()
    {
        // Plans appointments as a map from position key to a list of CityOfficerData. Slot 0 is
        // filled for all positions before any slot 1, in the OrderNum order from
        // AutoPositionsIdle, so the strongest heroes go to first slots. selectedHeros keeps one
        // hero from being planned twice.
        var dataDict = new Dictionary<string, List<CityOfficerData>>();
        List<int> selectedHeros = new List<int>();
        var idlePositions = AutoPositionsIdle();
        for (int i = 0; i < 2; i++) {
            foreach (string v in idlePositions) {
                bool isUnlock = true;
                string key = (v + i).Trim();
                var cfgpu = config.Config.Inst.CastlePositionUnlockHash[key];
                int buildLevel = BuildingCommon.Inst.GetBuildingMaxLevel(cfgpu.BuildingId);
                if (buildLevel < cfgpu.Level) {
                    isUnlock = false;
                }

                //判断槽位是否空闲
                if (isUnlock) {
                    // On a busy position a slot with a sitting officer is kept; on an idle
                    // position that slot is planned again.
                    bool isIdle = CheckAppointPositionIdle(v);
                    if (!isIdle) {
                        foreach (var o in data.Data.Inst.CityOfficers) {
                            string pid = ((int)o.position).ToString();
                            if (pid.Equals(v) && o.index == i) {
                                isUnlock = false;
                                break;
                            }
                        }
                    }
                }

                if (isUnlock){
                    //找到最高属性英雄
                    int heroId = FindMaxHero(v, selectedHeros);
                    //有英雄可任命
                    if (heroId > 0) {
                        // Each position's list is created on its first planned slot and appended
                        // to after that.
                        List<CityOfficerData> dataList = null;
                        dataDict.TryGetValue(v, out dataList);
                        CityOfficerData cod;
                        cod = new CityOfficerData();
                        cod.positonKey = v;
                        cod.grooveIndex = i;
                        cod.heroId = heroId;
                        if (dataList == null) {
                            dataList = new List<CityOfficerData>();
                            dataList.Add(cod);
                            dataDict.Add(v, dataList);
                        } else {
                            dataList.Add(cod);
                        }

                        // Marks the hero as used so later FindMaxHero calls skip it.
                        selectedHeros.Add(heroId);
                    }
                }
            }
        }
        return dataDict;
    }

    //判断任命时，任意槽位是否可用
    public bool OfficerAppointAvailable(CityOfficer.OfficerPosition position, int grooveIndex = 0, bool allGroove = false)
    {
        // True only when a matching slot is open and at least one hero has no officer record. With
        // allGroove, slot 0 and then slot 1 are tried, and the first open one is enough.
        bool bIdle = false;
        if (allGroove) {
            for (int i = 0; i < 2; ++i) {
                bIdle = OfficerGrooveIsIdle(position, i);
                if (bIdle) {
                    break;
                }
            }
        }
        else {
            bIdle = OfficerGrooveIsIdle(position, grooveIndex);
        }

        if (bIdle) {
            foreach (var h in data.Data.Inst.Heros) {
                var officer = data.Data.Inst.CityOfficerByHero(h.id);
                if (officer == null) {
                    return true;
                }
            }
        }
        return false;
    }

    //判断任命时，职位和槽位是否可用
    public bool OfficerGrooveIsIdle(CityOfficer.OfficerPosition position, int grooveIndex)
    {
        // The slot key is the position value followed by the slot index, the same form used in
        // AutoPositionsIdle.
        string key = ((int)position).ToString() + grooveIndex.ToString();
        string buildId = config.Config.Inst.CastlePositionUnlockHash[key].BuildingId;
        int level = config.Config.Inst.CastlePositionUnlockHash[key].Level;
        Building building = BuildingCommon.Inst.GetMaxLevelBuilding(buildId);
        // The slot is closed when no building of that id exists or its highest level is below the
        // unlock level.
        if (building == null || building.level < level) {
            return false;
        }
        var heroId = GetOfficerHeroId(grooveIndex, position);
        // Any hero id above 0 in the slot means it is occupied; -1 from GetOfficerHeroId means it
        // is empty.
        if (heroId > 0) {
            return false;
        }
        return true;
    }
}
