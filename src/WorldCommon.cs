/*
 * Shared world-map helpers in a lazily created singleton. They cover footprint and temple-area
 * tests, stamina regeneration, union-castle durability at a given time, title checks and territory
 * lookups. Further helpers show the protection-break confirmation and build MarchingTroops records
 * from alerts, the player's own troops or rally tasks so the world scene can centre on them. A
 * four-cell object at xy is treated as covering xy, xy - 1, xy - 1000 and xy - 1001. When
 * navigation is needed first, the built troop waits in _toTargetTroop until a callback positions
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using manager;
using nornera.proto;
using UI;
using UnityEngine;
using buff;
using data;
using config;

public class WorldCommon
{
  /// <summary>
  /// Created on the first read of Inst and reused afterwards.
  /// </summary>
  private static WorldCommon _inst;
  /// <summary>
  /// Troop waiting to be positioned after a scene jump. It is cleared once used; the three jump
  /// methods share it, so a newer jump replaces an older pending one.
  /// </summary>
  private MarchingTroops _toTargetTroop;
  public static WorldCommon Inst
  {
    get
    {
      if (_inst == null)
      {
        _inst = new WorldCommon();
      }
      return _inst;
    }
  }

  /// <summary>
  /// These map types occupy four cells rather than one, which decides the footprint used for
  /// distances and territory tests.
  /// </summary>
  public bool Is4Grid(MAP_TYPE mapType)
  {
    return mapType == MAP_TYPE.CASTLE ||
      mapType == MAP_TYPE.UNION_CASTLE ||
      mapType == MAP_TYPE.MONSTER;
  }

  /// <summary>
  /// The half-width rounds up: SpecialArea 5 gives 3, so a temple at X = 100 covers x from 98 to
  /// 103 (lower bound exclusive, upper inclusive), and the same for y. True if the point lies in
  /// any temple's area.
  /// </summary>
  public bool IsTempleSpecial(int xy)
  {
    Vector2 xyCoor = GameUtils.DecodeLocation(xy);

    foreach (config.Temple temple in config.Config.Inst.TempleHash.Values())
    {
      int xyRange = (int)Math.Ceiling(temple.SpecialArea / 2f);
      int left = temple.X - xyRange;
      int right = temple.X + xyRange;
      int up = temple.Y - xyRange;
      int down = temple.Y + xyRange;

      if (xyCoor.x > left && xyCoor.x <= right && xyCoor.y > up && xyCoor.y <= down)
      {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Every cell of the four-cell footprint must be inside a temple area; a non-positive xy returns
  /// false.
  /// </summary>
  public bool IsTempleSpecialAllIn4Grid(int xy)
  {
    if (xy > 0)
    {
      // 1个坐标、4个坐标全部特殊区域判定
      int[] xyPoints = { xy, xy - 1, xy - 1000, xy - 1001 };
      foreach (int xyPoint in xyPoints)
      {
        if (!IsTempleSpecial(xyPoint))
        {
          return false;
        }
      }
      return true;
    }
    return false;
  }

  /// <summary>
  /// Stamina regenerates at StaminaRecover per hour since staminaRecoverTime, floored and capped.
  /// Recovering 10 per hour over 5400 s adds floor(15) = 15; a stored 90 with limit 100 gives
  /// min(100, 105) = 100. A recover time in the future adds nothing.
  /// </summary>
  public int CurrentStamina()
  {
    int maxStamina = OtherBuff.Inst.StaminaLimit();
    int timePassAddStamina = 0;
    int secondDec = GameUtils.NowUTC() - Data.Inst.UserResource.staminaRecoverTime;
    if (secondDec > 0)
    {
      int oneTimeCanRecover = OtherBuff.Inst.StaminaRecover();
      timePassAddStamina = Mathf.FloorToInt(oneTimeCanRecover * (secondDec / 3600f));
    }
    return Mathf.Min(maxStamina, Data.Inst.UserResource.stamina + timePassAddStamina);
  }

  /// <summary>
  /// Takes either castle message type; null or any other type returns 0. A timeEndValue of 0 or
  /// less means now. Outside the normal state: origin 1000, secondRate 0.5, repairing for 600 s
  /// gives 1300, then clamped to 0..UnionCastleHeatlh; destroying subtracts instead.
  /// </summary>
  public int GetUnionCastleHealth(object elementObj, int timeEndValue = 0)
  {
    if (elementObj == null)
    {
      return 0;
    }

    if (timeEndValue <= 0)
    {
      timeEndValue = GameUtils.NowUTC();
    }

    if (elementObj is WorldUnionCastle)
    {
      WorldUnionCastle worldCastle = elementObj as WorldUnionCastle;

      if (worldCastle.unionCastleState == WorldUnionCastle.UnionCastleState.STATE_NORMAL)
      {
        return worldCastle.originHealth;
      }
      else
      {
        int rate = worldCastle.unionCastleState ==
          WorldUnionCastle.UnionCastleState.STATE_DESTROYING ? -1 : 1;
        float villageHealth = worldCastle.originHealth +
                              rate * worldCastle.secondRate *
                              (timeEndValue - worldCastle.stateStartTime);
        return Mathf.Clamp((int)villageHealth, 0, config.Config.Inst.Constants.UnionCastleHeatlh);
      }
    }
    else if (elementObj is UnionCastleInfo)
    {
      UnionCastleInfo castleInfo = elementObj as UnionCastleInfo;

      if (castleInfo.unionCastleState == UnionCastleInfo.UnionCastleState.STATE_NORMAL)
      {
        return castleInfo.originHealth;
      }
      else
      {
        int rate = castleInfo.unionCastleState ==
          UnionCastleInfo.UnionCastleState.STATE_DESTROYING ? -1 : 1;
        float villageHealth = castleInfo.originHealth +
                              rate * castleInfo.secondRate *
                              (timeEndValue - castleInfo.stateStartTime);
        return Mathf.Clamp((int)villageHealth, 0, config.Config.Inst.Constants.UnionCastleHeatlh);
      }
    }

    return 0;
  }

  /// <summary>
  /// True if the user holds the king or queen title. Otherwise it returns false, reporting the
  /// privilege error only when showError is set.
  /// </summary>
  public bool CheckAwardTitlePrivilege(bool showError = false) 
  {
    foreach(UserVassalTitle uvt in Data.Inst.UserVassalTitles)
    {
      if(uvt.tid.Equals(config.Config.Inst.VassalTitleIds.KingId) || 
          uvt.tid.Equals(config.Config.Inst.VassalTitleIds.QueenId))
      {
        return true;
      }
    }

    if(showError)
    {
      UIManager.Inst.ReportNetError(RetCode.AWARD_INSUFFICIENT_PRIVILEGE);
    }
    return false;
  }

  /// <summary>
  /// Same as the award check but accepts only the king title; it reports the same error code.
  /// </summary>
  public bool CheckKingPrivilege(bool showError = false) 
  {
    foreach(UserVassalTitle uvt in Data.Inst.UserVassalTitles)
    {
      if(uvt.tid.Equals(config.Config.Inst.VassalTitleIds.KingId))
      {
        return true;
      }
    }

    if(showError)
    {
      UIManager.Inst.ReportNetError(RetCode.AWARD_INSUFFICIENT_PRIVILEGE);
    }
    return false;
  }

  /// <summary>
  /// The city counts as in territory only when all four of its cells match territories in the
  /// city's kingdom. The result is the user's own union id, not the owner of the matched territory,
  /// and 0 otherwise.
  /// </summary>
  public int GetCityInTerritoryUnionId()
  {
    int count = 0;
    string kingdom = Data.Inst.City.kingdom;
    int cityXy = Data.Inst.City.xy;
    if (cityXy > 0)
    {
      int[] xyPoints = { cityXy, cityXy - 1, cityXy - 1000, cityXy - 1001 };
      foreach (int xyPoint in xyPoints)
      {
        UnionTerritory territory = null;
        foreach (UnionTerritory temp in data.Data.Inst.UnionTerritorys)
        {
          if (temp.kingdom.Equals(kingdom) && temp.xy == xyPoint)
          {
            territory = temp;
            break;
          }
        }

        if (territory != null)
        {
          count++;
        }
      }

      if (count == xyPoints.Length)
      {
        // 联盟领地
        return Data.Inst.User.unionId;
      }
    }

    return 0;
  }

  /// <summary>
  /// Every checked cell, four or one, must match a territory in the given kingdom. The id returned
  /// comes from the last matched cell, which is xy - 1001 in the four-cell case.
  /// </summary>
  public int GetTerritoryId(int xy, string kingdom, bool is4Grid = false)
  {
    int count = 0;
    int targetXy = xy;
    if (targetXy > 0)
    {
      UnionTerritory targetTerritory = null;
      int[] xyPoints = null;
      if (is4Grid)
      {
        xyPoints = new int[]{ targetXy, targetXy - 1, targetXy - 1000, targetXy - 1001 };
      }
      else
      {
        xyPoints = new int[]{ targetXy };
      }

      foreach (int xyPoint in xyPoints)
      {
        UnionTerritory territory = null;
        foreach (UnionTerritory temp in data.Data.Inst.UnionTerritorys)
        {
          if (temp.kingdom.Equals(kingdom) && temp.xy == xyPoint)
          {
            territory = temp;
            targetTerritory = temp;
            break;
          }
        }

        if (territory != null)
        {
          count++;
        }
      }

      if (count == xyPoints.Length && targetTerritory != null)
      {
        return targetTerritory.id;
      }
    }
    return 0;
  }

  /// <summary>
  /// Takes the first fury row whose castle-level range contains the player's highest castle level.
  /// A positive LastTime selects the fury warning and passes LastTime / 60 (7200 gives 120);
  /// otherwise the plain protection warning is used. taskAction is handed to the dialog.
  /// </summary>
  public void ConfirmBreakProtect(System.Action taskAction = null)
  {
    int protectLastTime = 0;
    int maxCastleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(
                                Config.Inst.BuildingIds.CastleId);
    foreach (config.FuryLastTime furyTime in Config.Inst.FuryLastTimeList.Array)
    {
      if (maxCastleLevel >= furyTime.MinCastleLevel &&
        maxCastleLevel <= furyTime.MaxCastleLevel)
      {
        protectLastTime = furyTime.LastTime;
        break;
      }
    }

    if (protectLastTime > 0)
    {
      UIManager.Inst.Confirm(MessageKey.March_protectedFuryTip, taskAction, null, protectLastTime / 60);
    }
    else
    {
      UIManager.Inst.Confirm(MessageKey.March_protectedTip, taskAction);
    }
  }

  /// <summary>
  /// Runs after navigation and clears the pending troop so a later callback cannot reposition it.
  /// </summary>
  private void JumpToOtherTroopsCallBack()
  {
    if (_toTargetTroop != null)
    {
      ObjectUtils.WorldSceneLogic().Position2Troops(_toTargetTroop, true);
      _toTargetTroop = null;
    }
  }

  /// <summary>
  /// Another player's troop is rebuilt from an alert and its detail reply. Soldiers are written as
  /// "sid,count," pairs with a trailing comma, and both ends are flagged as four-cell footprints.
  /// Without a world scene, the jump navigates to the city's kingdom first and positions the troop
  /// in the callback.
  /// </summary>
  public void JumpToOtherTroops(AlertInfo alertInfo, GetAlertDetailResp detailResp)
  {
    MarchingTroops marchingTroops = new MarchingTroops();
    marchingTroops.id = alertInfo.troopId;
    marchingTroops.uid = detailResp.uid;
    marchingTroops.xy = alertInfo.xy;
    marchingTroops.targetXy = alertInfo.targetXy;

    int soldierNums = 0;
    StringBuilder dataBuilder = new StringBuilder();
    foreach (GetAlertDetailResp.SoldierInfo soldier in detailResp.soldiers)
    {
      dataBuilder.Append(soldier.sid);
      dataBuilder.Append(",");
      dataBuilder.Append(soldier.number);
      dataBuilder.Append(",");
      soldierNums += soldier.number;
    }
    marchingTroops.soldiers = dataBuilder.ToString ();
    marchingTroops.soldierNumber = soldierNums;
    marchingTroops.state = MarchingTroops.TroopState.STATE_MARCH;
    marchingTroops.source4Grid = true;
    marchingTroops.target4Grid = true;
    if (!string.IsNullOrEmpty(detailResp.heroId))
    {
      marchingTroops.hid = detailResp.heroId;
    }
    if (!string.IsNullOrEmpty(detailResp.dragonId))
    {
      marchingTroops.gid = detailResp.dragonId;
    }

    marchingTroops.name = detailResp.userName;
    marchingTroops.unionTag = detailResp.unionTag;
    marchingTroops.endTime = alertInfo.endTime;
    marchingTroops.unionId = detailResp.unionId;
    marchingTroops.speed = alertInfo.speed;
    // Only transport and scout alerts keep their task; every other alert type becomes TASK_OTHER.
    marchingTroops.task = _formtTaskFromAlert(alertInfo.alertType);

    if (ObjectUtils.WorldSceneLogic() == null)
    {
      _toTargetTroop = marchingTroops;
      UICommon.Inst.GotoMarchingTroop(marchingTroops.xy, Data.Inst.City.kingdom, JumpToOtherTroopsCallBack);
    }
    else
    {
      ObjectUtils.WorldSceneLogic().Position2Troops(marchingTroops, true);
    }
  }

  /// <summary>
  /// The four-cell flag is set for just one end, whichever is the player's city, with the source
  /// checked first. If the scene shows a kingdom other than the city's, the jump navigates there
  /// first and then positions the troop with the same menuTrigger.
  /// </summary>
  public void JumpToMyTroops(Troops troops, bool menuTrigger = false)
  {
    MarchingTroops marchingTroops = new MarchingTroops();
    marchingTroops.id = troops.id;
    marchingTroops.uid = Data.Inst.User.uid;
    marchingTroops.xy = troops.xy;
    marchingTroops.targetXy = troops.targetXy;
    marchingTroops.soldiers = troops.soldiers;
    marchingTroops.soldierNumber = troops.soldierNum;
    marchingTroops.state = FormatTroopState(troops.state);

    if (troops.xy == Data.Inst.City.xy)
    {
      marchingTroops.source4Grid = true;
    }
    else if (troops.targetXy == Data.Inst.City.xy)
    {
      marchingTroops.target4Grid = true;
    }

    if (troops.heroId > 0)
    {
      // Hero and dragon are resolved from local data by id; an unknown id leaves the field unset.
      nornera.proto.Hero hero = Data.Inst.HeroById(troops.heroId);
      if (hero != null)
      {
        marchingTroops.hid = hero.hid;
      }
    }

    if (troops.dragonId > 0)
    {
      nornera.proto.Dragon dragon = Data.Inst.DragonById(troops.dragonId);
      if (dragon != null)
      {
        marchingTroops.gid = dragon.gid;
      }
    }

    marchingTroops.name = Data.Inst.User.name;
    marchingTroops.unionId = Data.Inst.User.unionId;
    if (Data.Inst.User.unionId > 0)
    {
      marchingTroops.unionTag = Data.Inst.Union.tag;
    }
    marchingTroops.endTime = troops.endTime;
    marchingTroops.speed = troops.speed;
    marchingTroops.battleStartTime = troops.battleStartTime;
    marchingTroops.task = _formtTask(troops.task, troops.rallyTaskId);

    WorldSceneLogic worldLogic = ObjectUtils.WorldSceneLogic();
    if (!worldLogic.kingdom.Equals(Data.Inst.City.kingdom))
    {
      _toTargetTroop = marchingTroops;
      UICommon.Inst.GotoMarchingTroop(marchingTroops.xy, Data.Inst.City.kingdom, () =>
      {
        if (_toTargetTroop != null)
        {
          ObjectUtils.WorldSceneLogic().Position2Troops(_toTargetTroop, menuTrigger);
          _toTargetTroop = null;
        }
      });
    }
    else
    {
      ObjectUtils.WorldSceneLogic().Position2Troops(marchingTroops, menuTrigger);
    }
  }

  /// <summary>
  /// Draws a rally as one marching troop, and only when a rally task exists for troopsId. Speed is
  /// the four-cell-aware distance over the original march span, so 30 units over 600 s gives 0.05
  /// per second. Hero and dragon come from the last list entry that has one, and the name from the
  /// initiator's entry.
  /// </summary>
  public void TroopsJumpToMap(int troopsId, int initiateXy,
                              List<TroopsData> troopsDataList, bool menuTrigger = false)
  {
    RallyTask rallyTask = Data.Inst.RallyTaskByTroopsId(troopsId);
    if (rallyTask != null)
    {
      MarchingTroops marchingTroops = new MarchingTroops();
      marchingTroops.id = troopsId;
      marchingTroops.uid = rallyTask.initiateUid;
      marchingTroops.xy = initiateXy;
      marchingTroops.targetXy = rallyTask.targetXy;
      marchingTroops.source4Grid = true;

      MAP_TYPE mapType = UICommon.Inst.FormatMapType2(rallyTask.targetMapType);
      marchingTroops.target4Grid = Is4Grid(mapType);
      float distance = TroopsCommon.Inst.CalcMarchingDistance(mapType, initiateXy, rallyTask.targetXy);
      marchingTroops.speed = distance / (rallyTask.originalEndTime - rallyTask.stateStartTime);
      marchingTroops.endTime = rallyTask.stateEndTime;
      marchingTroops.state = MarchingTroops.TroopState.STATE_MARCH;
      marchingTroops.task = MarchingTroops.TroopTask.TASK_RALLY_MARCH;
      marchingTroops.unionId = Data.Inst.User.unionId;
      marchingTroops.unionTag = Data.Inst.Union.tag;

      Dictionary<string, int> totalSoldiersDict = new Dictionary<string, int>();
      for (int i = 0; i < troopsDataList.Count; i++)
      {
        TroopsData troopsData = troopsDataList[i];
        if (troopsData.hero != null)
        {
          marchingTroops.hid = troopsData.hero.hid;
        }

        if (troopsData.dragon != null)
        {
          marchingTroops.gid = troopsData.dragon.gid;
        }

        if (troopsData.uid == rallyTask.initiateUid)
        {
          marchingTroops.name = troopsData.name;
        }

        if (!string.IsNullOrEmpty(troopsData.soldiers))
        {
          string[] soldierStrs = troopsData.soldiers.Split(',');
          // Stepping by two up to Length - 1 ignores the unpaired element left by a trailing
          // comma. Counts are summed per sid, so "a,10,b,5," and "a,3," give a 13, b 5 and 18 in
          // total.
          for (int j = 0; j < soldierStrs.Length - 1; j += 2)
          {
            string sid = soldierStrs[j];
            // Empty soldier ids are skipped so blank pairs do not become a key.
            if (!string.IsNullOrEmpty(sid))
            {
              int soldierNum;
              totalSoldiersDict.TryGetValue(sid, out soldierNum);
              totalSoldiersDict[sid] = soldierNum + int.Parse(soldierStrs[j + 1]);
            }
          }
        }
      }

      int allSoldiers = 0;
      StringBuilder tempSB = new StringBuilder();
      foreach (KeyValuePair<string, int> kv in totalSoldiersDict)
      {
        tempSB.Append(kv.Key);
        tempSB.Append(",");
        tempSB.Append(kv.Value);
        tempSB.Append(",");
        allSoldiers += kv.Value;
      }
      marchingTroops.soldiers = tempSB.ToString();
      marchingTroops.soldierNumber = allSoldiers;

      WorldSceneLogic worldLogic = ObjectUtils.WorldSceneLogic();
      if (!worldLogic.kingdom.Equals(Data.Inst.City.kingdom))
      {
        _toTargetTroop = marchingTroops;
        UICommon.Inst.GotoMarchingTroop(marchingTroops.xy, Data.Inst.City.kingdom, () =>
        {
          if (_toTargetTroop != null)
          {
            ObjectUtils.WorldSceneLogic().Position2Troops(_toTargetTroop, menuTrigger);
            _toTargetTroop = null;
          }
        });
      }
      else
      {
        ObjectUtils.WorldSceneLogic().Position2Troops(marchingTroops, menuTrigger);
      }
    }
  }

  /// <summary>
  /// Any state not listed maps to STAY.
  /// </summary>
  private MarchingTroops.TroopState FormatTroopState(Troops.TroopState state)
  {
    switch (state)
    {
      case Troops.TroopState.STATE_MARCH:
        return MarchingTroops.TroopState.STATE_MARCH;
      case Troops.TroopState.STATE_STAY:
        return MarchingTroops.TroopState.STATE_STAY;
      case Troops.TroopState.STATE_RETURN:
        return MarchingTroops.TroopState.STATE_RETURN;
    }
    return MarchingTroops.TroopState.STATE_STAY;
  }

  /// <summary>
  /// The explicit task types are checked first; a rally march is chosen only when none of them
  /// matches and rallyTaskId is positive. Everything else is TASK_OTHER.
  /// </summary>
  private MarchingTroops.TroopTask _formtTask(Troops.TroopTask task, int rallyTaskId)
  {
    if (task == Troops.TroopTask.TASK_TRANSPORT)
    {
      return MarchingTroops.TroopTask.TASK_TRANSPORT;
    }
    else if (task == Troops.TroopTask.TASK_SCOUT)
    {
      return MarchingTroops.TroopTask.TASK_SCOUT;
    }
    else if (task == Troops.TroopTask.TASK_REINFORCE)
    {
      return MarchingTroops.TroopTask.TASK_REINFORCE;
    }
    else if (task == Troops.TroopTask.TASK_RALLY)
    {
      return MarchingTroops.TroopTask.TASK_RALLY;
    }
    else if (task == Troops.TroopTask.TASK_CAPTURE_RETURN)
    {
      return MarchingTroops.TroopTask.TASK_CAPTURE_RETURN;
    }
    else if (rallyTaskId > 0)
    {
      // 集结行军
      return MarchingTroops.TroopTask.TASK_RALLY_MARCH;
    }
    return MarchingTroops.TroopTask.TASK_OTHER;
  }

  // 根据alert种类判断部队任务类型
  private MarchingTroops.TroopTask _formtTaskFromAlert(AlertType alertType)
  {
    switch (alertType)
    {
      case AlertType.TRANSPORT:
        return MarchingTroops.TroopTask.TASK_TRANSPORT;
      case AlertType.SCOUT:
        return MarchingTroops.TroopTask.TASK_SCOUT;
      default:
        return MarchingTroops.TroopTask.TASK_OTHER;
    }
  }
}
