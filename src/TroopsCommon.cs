/*
 * Keeps one shared helper for the player's marching troops. It filters the troop list in Data.Inst
 * and works out capacity limits from building levels, using the Config upgrade tables. It also
 * computes march distance, base speed and march time, then passes those numbers to the buff
 * helpers. Other methods check a new march against queue size, distance and task rules, and rank
 * heroes for a march. No state is kept between calls, since every method reads the Data and Config
 * singletons again. Each Check method shows its own error and returns false, so callers only need
 * to stop on false.
 */
using System;
using System.Collections.Generic;
using data;
using config;
using nornera.proto;
using manager;
using UI.main;
using buff;
using UI.warehouse;
using UnityEngine;

public class TroopsCommon
{
	private static TroopsCommon _inst;

	public static TroopsCommon Inst {
		get {
			// The single instance is built on the first read of Inst and reused after that.
			if (_inst == null) 
			{
				_inst = new TroopsCommon ();
			}
			return _inst;
		}
	}

	//out city troops
	public List<Troops> GetOutCityTroops()
	{
		var list = new List<Troops> ();
		foreach (var item in Data.Inst.Troopss) 
		{
			// A troop is kept if it is a rally troop or has no rally task (rallyTaskId 0). A troop
			// that carries a rallyTaskId under another task is left out, so troops inside a rally
			// add only its rally troop.
			if (item.task == Troops.TroopTask.TASK_RALLY) 
			{
				list.Add (item);
			} else if (item.rallyTaskId == 0) 
			{
				list.Add (item);
			}
		}
		return list;
	}

	//out city march troops
	public List<Troops> GetOutCityMarchTroops()
	{
		var outList = GetOutCityTroops ();
		var list = new List<Troops> ();
		foreach (var item in outList) 
		{
			bool isRallyMarchState = false;
			var rallyTask = Data.Inst.RallyTaskById (item.rallyTaskId);
			// A rally troop in STATE_STAY is counted as marching once its rally task has reached
			// STATE_MARCH. If the rally task is not found, the flag stays false.
			if (rallyTask != null && item.task == Troops.TroopTask.TASK_RALLY && item.state == Troops.TroopState.STATE_STAY) 
			{
				if(rallyTask.state == RallyTask.RallyState.STATE_MARCH)
				{
					isRallyMarchState = true;
				}
			}
			// Any troop that is not in STATE_STAY counts as marching, whatever its task.
			if (item.state != Troops.TroopState.STATE_STAY || isRallyMarchState) 
			{
				list.Add (item);
			}
		}
		return list;
	}

	public int FindMyTroopsOtherXy(Troops myTroops)
	{
		// The default is the troop's own targetXy. A staying rally troop uses its rally task's
		// target instead, and keeps targetXy if the task is missing. A returning troop, rally or
		// not, reports its xy field.
		int otherXy = myTroops.targetXy;
		if(myTroops.task == Troops.TroopTask.TASK_RALLY)
		{
			if(myTroops.state == Troops.TroopState.STATE_STAY)
			{
				var rallyTask = Data.Inst.RallyTaskById(myTroops.rallyTaskId);
				if(rallyTask != null)
				{
					otherXy = rallyTask.targetXy;
				}
			}else if(myTroops.state == Troops.TroopState.STATE_RETURN)
			{
				otherXy = myTroops.xy;
			}
		}else if(myTroops.state == Troops.TroopState.STATE_RETURN)
		{
			otherXy = myTroops.xy;
		}
		return otherXy;
	}

	public int MaxLeadTroopsNum(int heroId, string task="")
	{
		var castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.CastleId);
		// The castle level indexes a zero-based upgrade list, so level 3 reads entry 2. It expects
		// a castle of level 1 or higher.
		var castle = Config.Inst.CastleUpgradeList[castleLevel-1];
		int maxLeadNum = castle.MarchingTroops;

		if(heroId > 0)
		{
			// Leadership is read from the hero's total attributes and floored before it is added.
			// For example, a base of 1000 with leadership 250.7 gives 1250. A heroId of 0 skips
			// the hero entirely.
			var totalAttr = HeroCommon.Inst.HeroTotalAttrParams(Data.Inst.HeroById(heroId).hid, nornera.proto.Hero.HeroQuality.QUALITY_WHITE);

			maxLeadNum += Mathf.FloorToInt(totalAttr.GetFloat("leadership"));
		}
		// Only the exact TASK_COLLECT name selects gathering capacity. Any other text, including
		// the default empty string, goes through marching capacity.
		if(task.Equals(Troops.TroopTask.TASK_COLLECT.ToString()))
		{
			return MilitaryBuff.Inst.GatheringCapacity(heroId, maxLeadNum);
		}else{
			return MilitaryBuff.Inst.MarchingCapacity(heroId, maxLeadNum);
		}
	}

	public int MaxRallyTroopsNum(int heroId)
	{
		var massLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.MassId);
		// The capacity comes from the upgrade entry for the highest mass building level, again
		// indexed as level minus one.
		var mass = Config.Inst.MassUpgradeList[massLevel-1];
		int maxTroops = mass.RallyCapacity;
		return MilitaryBuff.Inst.RallyMarchingCapacity(heroId, maxTroops);
	}

	public int MaxReinforceTroopsNum()
	{
		var embassyLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.EmbassyId);
		// The reinforce limit comes from the highest embassy level, indexed as level minus one,
		// before building buffs are applied.
		var embassy = Config.Inst.EmbassyUpgradeList[embassyLevel-1];
		int maxTroops = embassy.ReinforceLimit;
		return BuildingBuff.Inst.MaxReinforceSoldiers (maxTroops);
	}
	//caculate gather speed
	public int CalcGatherSpeed(Troops troops)
	{
		int speed = 0;
		int carryNum = 0;
		if (!string.IsNullOrEmpty (troops.soldiers))
		{
			// The soldiers string is a flat comma list of id,count pairs, such as "a,100,b,3".
			// Length/2 drops an odd trailing entry.
			var soldiers = troops.soldiers.Split(new char[]{','});
			for (int i = 0; i < soldiers.Length/2; i++)
			{
				string sid = soldiers[i*2];
				int soldierCount = int.Parse(soldiers[i*2+1]);
				float carry = Config.Inst.SoldierHash[sid].Carry;
				// Each soldier type's carry is rounded up on its own before summing. For example,
				// 100 soldiers at 2.5 give 250 and 3 at 0.5 give 2, for a total of 252.
				carryNum += Mathf.CeilToInt(soldierCount*carry);
			}
		}
		carryNum = MilitaryBuff.Inst.ArmyWeight (troops.heroId, carryNum, false);
		int time = troops.endTime - troops.startTime;
		// Speed is the buffed load divided by the troop's endTime - startTime, rounded up. For
		// example, a load of 252 over 100 gives 3.
		speed = Mathf.CeilToInt(carryNum*1f/time);

		return speed;
	}

	//calculate troops march distance
	public float CalcMarchingDistance(MAP_TYPE targetMapType, int xy1, int xy2)
	{
		// The start point is always read as a castle tile. If Is4Grid holds for a map type, that
		// side is shifted by -0.5 on both axes before the straight-line distance is taken. For
		// example, a 4-grid castle at (10,10) becomes (9.5,9.5), and against an unshifted target
		// at (13,14) the distance is sqrt(3.5²+4.5²) ≈ 5.70.
		bool is4Grid1 = WorldCommon.Inst.Is4Grid (MAP_TYPE.CASTLE);
		bool is4Grid2 = WorldCommon.Inst.Is4Grid (targetMapType);
		Vector2 xyObj1 = GameUtils.DecodeLocation(xy1);
		Vector2 xyObj2 = GameUtils.DecodeLocation(xy2);
		float x1 = is4Grid1 ? xyObj1.x - 0.5f : xyObj1.x;
		float y1 = is4Grid1 ? xyObj1.y - 0.5f : xyObj1.y;
		float x2 = is4Grid2 ? xyObj2.x - 0.5f : xyObj2.x;
		float y2 = is4Grid2 ? xyObj2.y - 0.5f : xyObj2.y;
		return Mathf.Sqrt ((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
	}

	public int CalcTroopsMarchTime(int heroId, string task, float distance, string soldiers="", string rallyTimeId="", bool isRally=false)
	{
		config.Constants constant = Config.Inst.Constants;
		// Scout and transport ignore the soldiers and the hero. Scout time is the distance times
		// ScoutTimeRate, rounded up.
		if(task.Equals(Troops.TroopTask.TASK_SCOUT.ToString()))
		{
			return Mathf.CeilToInt(distance * constant.ScoutTimeRate);
		}else if(task.Equals(Troops.TroopTask.TASK_TRANSPORT.ToString()))
		{
			int transportTime = Mathf.CeilToInt(distance * constant.TransportTimeRate);
			// Transport turns its rate-based time back into a speed before the buff call. For
			// example, distance 10 at rate 3 gives a time of 30 and a speed of 10/30.
			return MilitaryBuff.Inst.TroopTransportTime(distance, distance/transportTime);
		}
		// The base speed is the slowest soldier speed divided by MarchTimeRate. With no soldiers,
		// the slowest speed is float.MaxValue.
		float originSpeed = CalcOriginTroopsSpeed (soldiers);
		float marchTimeRate = constant.MarchTimeRate;
		originSpeed = originSpeed*1f / marchTimeRate;
		// Tasks are matched by enum name strings. A rally with a rallyTimeId uses the rally time,
		// and a rally without one uses the join-rally time.
		if(task.Equals(Troops.TroopTask.TASK_COLLECT.ToString()))
		{
			return MilitaryBuff.Inst.GatherMarchTime(heroId, distance, originSpeed);
		}else if(task.Equals(Troops.TroopTask.TASK_DIGG.ToString()))
		{
			return MilitaryBuff.Inst.TreasureMarchTime(heroId, distance, originSpeed);
		}else if(task.Equals(Troops.TroopTask.TASK_REINFORCE.ToString()))
		{
			return MilitaryBuff.Inst.ReinforceMarchTime(distance, originSpeed);
		}else if(task.Equals(Troops.TroopTask.TASK_ATTACK_MONSTER.ToString()))
		{
			return MilitaryBuff.Inst.TroopHuntTime(heroId, distance, originSpeed);
		}else if(task.Equals(Troops.TroopTask.TASK_RALLY.ToString()) && !string.IsNullOrEmpty(rallyTimeId))
		{
			return MilitaryBuff.Inst.TroopRallyTime(heroId, distance, originSpeed);
		}else if(task.Equals(Troops.TroopTask.TASK_RALLY.ToString()))
		{
			return MilitaryBuff.Inst.JoinRallyMarchTime(distance, originSpeed);
		}

		// Every task not matched above falls back to rally or ordinary march time, depending on
		// isRally.
		if(isRally)
		{
			return MilitaryBuff.Inst.TroopRallyTime(heroId, distance, originSpeed);
		}else{
			return MilitaryBuff.Inst.TroopsMarchTime(heroId, distance, originSpeed);
		}
		
	}

	//origin troops speed
	public float CalcOriginTroopsSpeed(string soldiers)
	{
		// The value starts at float.MaxValue so that the first type with a positive count sets the
		// minimum. Types with a count of 0 are skipped. For example, "a,10,b,0" with speeds 5 and
		// 3 gives 5, not 3. If no count is positive, float.MaxValue is returned.
		var speed = float.MaxValue;
		if (!string.IsNullOrEmpty (soldiers))
		{
			var soldierPairList = soldiers.Split(new char[]{','});
			for (int i = 0; i < soldierPairList.Length/2; i++)
			{
				string sid = soldierPairList[i*2];
				int soldierCount = int.Parse(soldierPairList[i*2+1]);
				config.Soldier soldier = Config.Inst.SoldierHash[sid];
				if(soldierCount > 0)
				{
					float oneSpeed = soldier.Speed;
					if(oneSpeed < speed)
					{
						speed = oneSpeed;
					}
				}
			}
		}
		return speed;
	}

	//troops speed
	public float CalcTroopsSpeed(int heroId, string task, string soldiers, bool isRally=false)
	{
		// Every branch passes the general march-speed buff ids plus one task-specific rate id, and
		// the plain march case passes only the general ones.
		var originSpeed = CalcOriginTroopsSpeed (soldiers);
		BuffIds buffId = Config.Inst.BuffIds;
		if(task.Equals(Troops.TroopTask.TASK_COLLECT.ToString()))
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.GatherMarchSpeedRateId);

		}else if(task.Equals(Troops.TroopTask.TASK_DIGG.ToString()))
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.TreasureMarchSpeedRateId);

		}else if(task.Equals(Troops.TroopTask.TASK_REINFORCE.ToString()))
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.ReinforceMarchSpeedRateId);
		}else if(task.Equals(Troops.TroopTask.TASK_ATTACK_MONSTER.ToString()))
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.HuntMarchSpeedRateId);
		}else if(task.Equals(Troops.TroopTask.TASK_RALLY.ToString()))
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.JoinRallyMarchSpeedRateId);
		}
		
		if(isRally)
		{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId, buffId.RallyMarchSpeedRateId);
		}else{
			return CommonBuff.Inst.ValueWithBuffOutBattle(heroId, originSpeed, buffId.MarchSpeedRateId, buffId.MarchSpeedReduceRateId);
		}
		
	}

	//hero speed
	public float CalcHeroTroopSpeed(int heroId, string task)
	{
		// Only gather, dig and hunt have hero-specific march speeds. Every other task uses the
		// general hero march speed.
		if(task.Equals(Troops.TroopTask.TASK_COLLECT.ToString()))
		{
			return CustomBuff.Inst.HeroGatherMarchSpeed(heroId);
		}else if(task.Equals(Troops.TroopTask.TASK_DIGG.ToString()))
		{
			return CustomBuff.Inst.HeroTreasureMarchSpeed(heroId);
		}else if(task.Equals(Troops.TroopTask.TASK_ATTACK_MONSTER.ToString()))
		{
			return CustomBuff.Inst.HeroHuntMarchSpeed(heroId);
		}
		
		return CustomBuff.Inst.HeroMarchSpeed(heroId);
	}

	public int MaxTroopQueue()
	{
		var nobility = Data.Inst.User.nobility;
		// The number of march slots is read from the config entry for the user's current nobility.
		return Config.Inst.NobilityHash [nobility].MarchNumber;
	}

	//check troops queue
	public bool CheckTroopsQueue()
	{
		// Busy slots are counted with the same rule as GetOutCityTroops, so troops inside a rally
		// add only its rally troop. If 3 are busy and MarchNumber is 3, the queue window opens and
		// the check fails.
		var curSize = Data.Inst.Troopss.FindAll ((Troops troops) => {
			return troops.rallyTaskId == 0 || troops.task == Troops.TroopTask.TASK_RALLY;
		}).ToArray().Length;
		var max = MaxTroopQueue ();

		if (curSize >= max)
		{
			UIManager.Inst.OpenWindow<MarchQueueLackView>();
			return false;
		}
		return true;
	}

	public bool CheckDistance(int targetXy)
	{
		// An xy of 0 on either side counts as having no location and fails with the same far-away
		// code.
		if (Data.Inst.City.xy == 0 || targetXy == 0) {
			UIManager.Inst.ReportNetError(RetCode.TROOPS_TARGET_FARAWAY);
			return false;
		}
		var dis = GameUtils.CalcLineLength (Data.Inst.City.xy, targetXy);
		// This uses GameUtils.CalcLineLength, not CalcMarchingDistance. A distance exactly equal
		// to MaxMarchDistance still passes.
		bool isExceed = (float)dis > Config.Inst.Constants.MaxMarchDistance;
		if (isExceed) {
			UIManager.Inst.ReportNetError(RetCode.TROOPS_TARGET_FARAWAY);
			return false;
		}
		return true;
	}

	public bool CheckTroopsTask(Troops.TroopTask troopsTask, int targetXy = -1)
	{
		switch (troopsTask) {
		// Transport and reinforce both need an embassy of level 1 or higher.
		case Troops.TroopTask.TASK_TRANSPORT:
			{
				int embassyLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.EmbassyId);
				if (embassyLevel < 1) {
					UIManager.Inst.ReportNetError(RetCode.TROOPS_EMBASSY_EXIST);
					return false;
				}
			}
			break;
		case Troops.TroopTask.TASK_REINFORCE:
			{
				int embassyLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.EmbassyId);
				if (embassyLevel < 1) {
					UIManager.Inst.ReportNetError(RetCode.TROOPS_EMBASSY_EXIST);
					return false;
				}
				// TargetIsReinforced shows its own error, so this line only returns.
				if (TargetIsReinforced (targetXy)) {
					return false;
				}
			}
			break;
		case Troops.TroopTask.TASK_RALLY:
			{
				// A single pass over the rally tasks checks two things. A rally the player started
				// blocks a new rally outright, even one with the same target. Another rally on
				// this target blocks with a conflict tip instead. The loop stops at the first hit,
				// so if both kinds exist, whichever comes first decides the message.
				bool hasOwn = false;
				bool hasTarget = false;
				foreach (var item in Data.Inst.RallyTasks) 
				{
					if (item.initiateUid.Equals (Data.Inst.User.uid)) 
					{
						hasOwn = true;
					}else if(item.targetXy == targetXy)
					{
						hasTarget = true;
					}
					if(hasOwn || hasTarget)
					{
						break;
					}
				}
				if (hasOwn) {
					UIManager.Inst.ReportNetError(RetCode.TROOPS_RALLY_UNIQUE);
					return false;
				}
				if (hasTarget) {
					UIManager.Inst.Tips(MessageKey.March_conflict, GameTips.TIPSICON.ALERT);
					return false;
				}

				// The mass building is checked only after the rally conflicts, so a conflict
				// message takes priority over the missing-building error.
				int massLevel = BuildingCommon.Inst.GetBuildingMaxLevel (Config.Inst.BuildingIds.MassId);
				if (massLevel < 1) {
					UIManager.Inst.ReportNetError(RetCode.TROOPS_RALLY_MASS);
					return false;
				}
			}
			break;
		// All other tasks have no task-specific rule.
		default:
			break;
		}
		return true;
	}

	public bool CheckTroopsQueueAndFaraway(int targetXy)
	{
		// This works like CheckTroopsValid without the task rules, but it checks distance without
		// the -1 guard, so a targetXy of 0 fails.
		if (!CheckTroopsQueue())
		{
			return false;
		}

		if (!CheckDistance (targetXy)) 
		{
			return false;
		}
		return true;
	}

	public bool CheckTroopsValid(Troops.TroopTask troopsTask, int targetXy = -1)
	{

		if (!CheckTroopsQueue())
		{
			return false;
		}

		// The default targetXy of -1 skips the distance check but is still passed on to
		// CheckTroopsTask. There, a rally compares it against rally targets and a reinforce
		// compares it against troop targets.
		if (targetXy > -1 && !CheckDistance (targetXy)) 
		{
			return false;
		}

		if (!CheckTroopsTask (troopsTask, targetXy)) 
		{
			return false;
		}
		return true;
	}

	public bool TargetIsReinforced(int targetXy)
	{
		foreach (var item in Data.Inst.Troopss) 
		{
			// Any of the player's reinforce troops aimed at this xy matches, whatever its state.
			// The error is shown here on the first match.
			if (item.task == Troops.TroopTask.TASK_REINFORCE && item.targetXy == targetXy) {
				UIManager.Inst.ReportNetError (RetCode.REINFORCE_SAME_MEMBER);
				return true;
			}
		}
		return false;
	}

	/////------common--------////
	public int MarchHeroCompare(string task, nornera.proto.Hero heroA, nornera.proto.Hero heroB, string resourceId="", MAP_TYPE targeMapType = MAP_TYPE.BLANK)
	{
		// This is a comparer that sorts heroes best-first. Each key is negated so that larger
		// values come earlier, and 0 means the tie goes to the next key.
		int result = 0;
		if(task.Equals(Troops.TroopTask.TASK_COLLECT.ToString()))
		{
			//    gather    //
			var resourceAGatherSpeed = CustomBuff.Inst.HeroGatherSpeed(heroA.id, resourceId);
			var resourceBGatherSpeed = CustomBuff.Inst.HeroGatherSpeed(heroB.id, resourceId);
			// Gathering ranks by gather speed for the given resourceId, then by gather march
			// speed.
			result = -resourceAGatherSpeed.CompareTo(resourceBGatherSpeed);
			if(result == 0)
			{
				var gatherA = CustomBuff.Inst.HeroGatherMarchSpeed(heroA.id);
				var gatherB = CustomBuff.Inst.HeroGatherMarchSpeed(heroB.id);
				result = -gatherA.CompareTo(gatherB);
			}
		}else if(task.Equals(Troops.TroopTask.TASK_DIGG.ToString()))
		{
			//    dig    //
			var digA = CustomBuff.Inst.HeroDiggingSpeed(heroA.id);
			var digB = CustomBuff.Inst.HeroDiggingSpeed(heroB.id);
			result = -digA.CompareTo(digB);
			if(result == 0)
			{
				var digSpeedA = CustomBuff.Inst.HeroTreasureMarchSpeed(heroA.id);
				var digSpeedB = CustomBuff.Inst.HeroTreasureMarchSpeed(heroB.id);
				result = -digSpeedA.CompareTo(digSpeedB);
			}
		}else if(task.Equals(Troops.TroopTask.TASK_ATTACK_MONSTER.ToString()))
		{
			//    hunt    //
			var huntAttA = CustomBuff.Inst.HeroHuntDamage(heroA.id);
			var huntAttB = CustomBuff.Inst.HeroHuntDamage(heroB.id);
			result = -huntAttA.CompareTo(huntAttB);
			if(result == 0)
			{
				var huntSpeedA = CustomBuff.Inst.HeroHuntMarchSpeed(heroA.id);
				var huntSpeedB = CustomBuff.Inst.HeroHuntMarchSpeed(heroB.id);
				result = -huntSpeedA.CompareTo(huntSpeedB);
			}
		}else if(task.Equals(Troops.TroopTask.TASK_RALLY.ToString()) && targeMapType == MAP_TYPE.BARBARIAN)
		{
			//    barbarian attack
			var damageA = CustomBuff.Inst.HeroBarbarianATK(heroA.id);
			var damageB = CustomBuff.Inst.HeroBarbarianATK(heroB.id);
			result = -damageA.CompareTo(damageB);
			if(result == 0)
			{
				var speedA = CustomBuff.Inst.HeroRallyMarchSpeed(heroA.id);
				var speedB = CustomBuff.Inst.HeroRallyMarchSpeed(heroB.id);
				result = -speedA.CompareTo(speedB);
			}
		}else{
			// HeroIsLeader results are compared with the greater value first.
			result = -HeroCommon.Inst.HeroIsLeader(heroA.hid).CompareTo(HeroCommon.Inst.HeroIsLeader(heroB.hid));
		}
		
		// Remaining ties are broken by military score, quality and star, all descending. A final
		// ascending string.Compare on hid gives distinct heroes a fixed order.
		if (result == 0) 
		{
			result = -HeroCommon.Inst.HeroMilitaryScore(heroA.hid).CompareTo(HeroCommon.Inst.HeroMilitaryScore(heroB.hid));
			if (result == 0) 
			{
				result = -((int)heroA.quality).CompareTo ((int)heroB.quality);
				if(result == 0)
				{
					result = - heroA.star.CompareTo(heroB.star);
					if(result == 0)
					{
						result = string.Compare(heroA.hid, heroB.hid);
					}
				}
			}
		}
		return result;
	}
}
