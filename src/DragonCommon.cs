/*
 * Answers dragon questions for the UI by combining the player's server data (owned dragons and
 * skills in data.Data.Inst) with the static config tables in config.Config.Inst. It is a lazily
 * created singleton reached through Inst. Most queries scan the owned dragon list or call a Data
 * lookup, and return 0, false or null when the dragon or skill is not owned. Requirement lists and
 * max levels are read from config alone. Power adds the dragon's upgrade-row power to the power of
 * each owned aura skill's upgrade row.
 */
using System.Collections.Generic;

using UI.dragoncave;

public class DragonCommon
{
	private static DragonCommon _instance;
	public DragonCommon()
	{}

	public static DragonCommon Inst
	{
		get
		{
			// Created on the first access to Inst; the constructor does no work, so every later
			// access returns the same instance.
			if(_instance == null)
			{
				_instance = new DragonCommon();
			}
			return _instance;
		}
	}
	//根据配置文件id查询该龙战士是否存在于服务器返回的用户数据中
	public bool DragonIsExist(string did)
	{
		// A linear scan that matches the config id against each owned dragon's gid, so a dragon
		// counts as existing only once the player owns it.
		foreach (var dragon in data.Data.Inst.Dragons) {
			if (dragon.gid == did) {
				return true;
			}
		}
		return false;
	}
	//检查龙战士是否已派遣
	public bool DragonIsAppointed(string did)
	{
		foreach (var dragon in data.Data.Inst.Dragons) {
			// Appointed means both owned and sitting in the military position; any other position
			// returns false.
			if (dragon.gid == did && dragon.position == nornera.proto.Dragon.DragonPosition.POSITION_MILITARY) {
				return true;
			}
		}
		return false;
	}
	//传入龙战士的配置id，查询龙战士的等级
	public int GetDragonLevel(string did)
	{
		nornera.proto.Dragon dragon = data.Data.Inst.DragonByDid (did);
		// A dragon the player does not own reports level 0, which sorts below every owned level.
		if (dragon != null) {
			return dragon.level;
		} else {
			return 0;
		}
	}
	//根据龙战士被动技能的配置id，查询龙战士被动技能的等级
	public int GetDragonAuraLevel(string aid)
	{
		nornera.proto.DragonSkill skillData = data.Data.Inst.DragonSkillBySid(aid);
		if (skillData != null) {
			return skillData.level;
		} else {
			return 0;
		}
	}
	//检查龙战士是否已解锁
	public bool DragonIsUnlock(string did)
	{
		config.Dragon configDragon = config.Config.Inst.DragonHash[did];
		bool unlocked = true;
		int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
		// Only the castle's highest level is compared; for example castle 5 against
		// UnlockCastleLevel 6 gives false, and castle 6 gives true.
		if (castleLevel < configDragon.UnlockCastleLevel) {
			unlocked = false;
		}
		return unlocked? true:false;
	}
	//查询当前龙战士的解锁所需
	public List<DragonRequireData> GetDragonRequirements(string did)
	{
		List<DragonRequireData> dragonRequirements = new List<DragonRequireData>();
		config.Dragon configDragon = config.Config.Inst.DragonHash[did];
		// Entries are added in a fixed order (castle, then dragon soul, then goods), and zero or
		// empty requirements add nothing, so a dragon with no requirements yields an empty list.
		if (configDragon.UnlockCastleLevel > 0) {
			DragonRequireData data = new DragonRequireData();
			data.type = "preBuildings";
			data.key = config.Config.Inst.BuildingIds.CastleId;
			data.value = configDragon.UnlockCastleLevel;
			dragonRequirements.Add(data);
		}
		if (configDragon.UnlockDragonSoul > 0) {
			DragonRequireData data = new DragonRequireData();
			data.type = "resources";
			data.key = config.Config.Inst.ResourceIds.DragonSoulId;
			data.value = configDragon.UnlockDragonSoul;
			dragonRequirements.Add(data);
		}
		if (!string.IsNullOrEmpty(configDragon.UnlockGoods)) {
			// UnlockGoods and UnlockGoodsNumber are parallel comma lists paired by index; for
			// example "a,b" with "3,1" yields two preGoods entries with values 3 and 1. The number
			// list needs at least as many entries as the key list, and each entry must parse as an
			// integer.
			string[] argsKeys = configDragon.UnlockGoods.Split(',');
			string[] argsValues = configDragon.UnlockGoodsNumber.Split(',');
			for (int i = 0; i < argsKeys.Length; i++) {
				DragonRequireData data = new DragonRequireData();
				data.type = "preGoods";
				data.key = argsKeys[i];
				data.value = int.Parse(argsValues[i]);
				dragonRequirements.Add(data);
			}
		}
		return dragonRequirements;
	}
	//传入龙的id，查询该条id的龙升级文件长度，如果没有，则返回0
	public int DragonUpgradeMaxLevel(string did)
	{
		if (config.Config.Inst.DragonUpgradeHashList.Contains(did)) {
			// The max level is the number of upgrade rows, because row index level-1 holds the
			// data for that level.
			return config.Config.Inst.DragonUpgradeHashList[did].Array.Count;
		} else {
			return 0;
		}
	}
	//传入技能id，查询该技能的升级表最大长度，如果没有，则返回0
	public int AuraUpgradeMaxLevel(string aid)
	{
		if (config.Config.Inst.DragonAuraUpgradeHashList.Contains(aid)) {
			return config.Config.Inst.DragonAuraUpgradeHashList[aid].Array.Count;
		} else {
			return 0;
		}
	}
	//根据传入的position查询该位置上的龙
	public nornera.proto.Dragon DragonByPosition(nornera.proto.Dragon.DragonPosition position)
	{
		foreach (var dragon in data.Data.Inst.Dragons) {
			if (dragon.position == position) {
				return dragon;
			}
		}
		return null;
	}
	//检查军事位置上是否已有派遣的龙
	public bool MilitaryPosIsAppointed()
    {
		foreach (var dragon in data.Data.Inst.Dragons) {
			if (dragon.position == nornera.proto.Dragon.DragonPosition.POSITION_MILITARY) {
				return true;
			}
		}
		return false;
	}
	//查询龙战士是否已解锁某被动技能
	public bool DragonAuraIsUnlock(string did, string aid)
	{
		nornera.proto.Dragon dragon = data.Data.Inst.DragonByDid(did);
		if (dragon == null) {
			return false;
		}
		// auraIds is a comma list of numeric skill instance ids; each one is resolved to a skill
		// and compared through the skill's config sid, not the instance id.
		if (string.IsNullOrEmpty(dragon.auraIds)) {
			return false;
		}
		string[] tempAurid = dragon.auraIds.Split(',');
		foreach (var idStr in tempAurid) {
			int idInt = int.Parse (idStr);
			nornera.proto.DragonSkill skillData = data.Data.Inst.DragonSkillById(idInt);
			if (skillData != null && skillData.sid == aid) {
				return true;
			}
		}
		return false;
	}
	//根据技能的表的id查询该技能是否已被拥有
	public bool AuraIsOwned(string aid)
	{
		nornera.proto.DragonSkill skillData = data.Data.Inst.DragonSkillBySid(aid);
		if (skillData != null) {
			return true;
		} else {
			return false;
		}
	}
	//传入龙的唯一id，查询该龙的战力值
	public int GetDragonPower(int dragonId)
	{
		nornera.proto.Dragon dragon = data.Data.Inst.DragonById(dragonId);
		if (dragon != null) {
			// Level 1 reads row 0, so the owned dragon's level must be at least 1 and at most the
			// row count.
			config.DragonUpgrade upgrade = config.Config.Inst.DragonUpgradeHashList [dragon.gid] [dragon.level - 1];
			int power = upgrade.Power;
			if (!string.IsNullOrEmpty (dragon.auraIds)) {
				string[] aurids = dragon.auraIds.Split (',');
				foreach (var aurid in aurids) {
					// Entries equal to "0" are skipped before parsing. Example: dragon row power
					// 100 plus aura rows of 20 and 30 gives 150.
					if (!aurid.Equals("0")) {
						int idInt = int.Parse (aurid);
						nornera.proto.DragonSkill skillData = data.Data.Inst.DragonSkillById (idInt);
						if (skillData != null) {
							config.DragonAuraUpgrade skillUpgarde = config.Config.Inst.DragonAuraUpgradeHashList [skillData.sid] [skillData.level - 1];
							power += skillUpgarde.Power;
						}
					}
				}
			}
			return power;
		} else {
			return 0;
		}
	}
}
