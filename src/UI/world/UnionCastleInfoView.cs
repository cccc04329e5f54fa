/*
 * Shows a union castle's details on the world map. BeforeData takes a WorldUnionCastle from the
 * view parameters, creates the caches and binds the troop list. SetData asks the server for the
 * castle's details and passes the reply to SetUnionCastleInfo. That method fills the name, level,
 * durability, state and countdown. When the current user may see the garrison, it also splits the
 * troops into the commander and the rest, parses their soldier strings, computes the remaining
 * reinforcement room and queues the commander's uid. GetUserInfoDatas fetches queued users for the
 * commander icon, and TimeProgress refreshes timers each tick.
 */
using System.Collections.Generic;
using nornera.proto;
using FairyGUI;
using config;
using manager;
using UnityEngine;
using data;
using buff;
using DG.Tweening;

namespace UI.world
{
  public class UnionCastleInfoView : BaseView<UIUnionCastleInfo>
  {
    /// <summary>
    /// Set only when the view parameter "elementInfo" is a WorldUnionCastle; while it stays null,
    /// SetData sends nothing.
    /// </summary>
    private WorldUnionCastle unionCastle;
    /// <summary>
    /// Latest server reply. It stays null until the first successful response, which is why both
    /// button handlers check it first.
    /// </summary>
    private UnionCastleInfo unionCastleInfo;
    /// <summary>
    /// Maps a troop owner's uid to (soldier id, count) and is rebuilt on every SetUnionCastleInfo.
    /// A troop with an empty soldiers string gets no entry, so the list renderer leaves its row
    /// untouched.
    /// </summary>
    private Dictionary<int, Dictionary<string, int>> userSoldiersDict;
    /// <summary>
    /// Uids still waiting for user info; GetUserInfoDatas empties the set as soon as it sends the
    /// request.
    /// </summary>
    private HashSet<int> uidRequests;
    /// <summary>
    /// Persists across refreshes, so a commander whose info was already fetched is not requested
    /// again.
    /// </summary>
    private Dictionary<int, UserInfo> userInfoDict;
    /// <summary>
    /// Garrison troops other than the commander's, in server order; it backs the rows of troopList.
    /// </summary>
    private List<TroopsData> tempTroopsDataList;
    /// <summary>
    /// The commander's troop, shown in the header and passed to TroopsDetailView by the detail
    /// button.
    /// </summary>
    private TroopsData commandTroopsData;
    // 可派遣兵数
    private int leftReinforceSoldiers;

    protected override UIUnionCastleInfo InitUI()
    {
      return UIUnionCastleInfo.CreateInstance();
    }

    /// <summary>
    /// The detail button does nothing until a commander troop is known. The replace button asks for
    /// the commander change with only the castle's union id.
    /// </summary>
    protected override void Handle()
    {
      UI.detailButton.onClick.Set(() =>
      {
        if (commandTroopsData != null)
        {
          Params param = new Params();
          param.Add("hero", commandTroopsData.hero);
          param.Add("dragon", commandTroopsData.dragon);
          param.Add("soldiers", commandTroopsData.soldiers);
          param.Add("ownerUnkown", true);
          UIManager.OpenWindow<TroopsDetailView>(param);
        }
      });
      UI.replaceButton.onClick.Set(() =>
      {
        if (unionCastleInfo != null)
        {
          Params param = new Params();
          param.Add("unionId", unionCastleInfo.unionId);
          SendCommand(CommandType.REPLACE_UNION_CASTLE_COMMANDER, param);
        }
      });
    }

    /// <summary>
    /// The list callbacks read unionCastleInfo and tempTroopsDataList lazily, so they work once
    /// SetUnionCastleInfo has filled them.
    /// </summary>
    protected override void BeforeData()
    {
      UI.backImg.icon = UIUitls.LoadJpg("union", "img_unionCastle");
      object temp = ViewParam.GetObject("elementInfo");
      if (temp is WorldUnionCastle)
      {
        unionCastle = temp as WorldUnionCastle;
        uidRequests = new HashSet<int>();
        userInfoDict = new Dictionary<int, UserInfo>();
        userSoldiersDict = new Dictionary<int, Dictionary<string, int>>();
        tempTroopsDataList = new List<TroopsData>();
        // Rows past the real troop count are drawn as empty items. Their "none" type makes a click
        // start a reinforcement march instead of expanding a troop.
        UIUitls.SetList(UI.troopList,
          (int index, GObject item) =>
          {
            UITroopItem troopItem = item as UITroopItem;
            if (index < tempTroopsDataList.Count)
            {
              TroopsData troopData = tempTroopsDataList[index];
              Dictionary<string, int> soldiersDict;
              userSoldiersDict.TryGetValue(troopData.uid, out soldiersDict);
              if (soldiersDict != null)
              {
                troopItem.InitWithData(troopData, soldiersDict, unionCastleInfo);
              }
            }
            else
            {
              troopItem.InitWithData(null, null, null);
            }
          },
          (EventContext context) =>
          {
            UITroopItem troopItem = context.data as UITroopItem;
            // Clicking a filled row only toggles its expanded view; no request is made.
            if (troopItem.Type.Equals("troop"))
            {
              troopItem.IsExtend = !troopItem.IsExtend;
            }
            else if (troopItem.Type.Equals("none") &&
              TroopsCommon.Inst.CheckTroopsValid(Troops.TroopTask.TASK_REINFORCE, unionCastleInfo.xy))
            {
              // 派遣部队
              if (leftReinforceSoldiers == 0)
              {
                // Zero remaining room, computed in SetUnionCastleInfo, blocks the march screen and
                // shows the full-garrison error instead.
                ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
              }
              else
              {
                Params para = new Params();
                para.Add("targetXy", unionCastleInfo.xy);
                para.Add("targetMapType", MAP_TYPE.UNION_CASTLE);
                para.Add("kingdom", unionCastleInfo.kingdom);
                para.Add("task", MarchTroopReq.TroopTask.TASK_REINFORCE);
                para.Add("leftReinforce", leftReinforceSoldiers);
                // 占领计算行军LOG
                bool militaryAct = data.Data.Inst.User.unionId == unionCastleInfo.occupyUnionId
                  && data.Data.Inst.User.unionId != unionCastleInfo.unionId;
                // True when the user's union occupies the castle while a different union owns it,
                // e.g. user union 7, occupier 7, owner 3.
                para["militaryAct"] = militaryAct;
                UIManager.OpenFull<military.MarchView>(para);
              }
            }
          }, false);
      }
    }

    /// <summary>
    /// The server reply is shown only on SUCCESS; any other code is reported and the view keeps its
    /// earlier data.
    /// </summary>
    protected override void SetData()
    {
      if (unionCastle != null)
      {
        UnionCastleInfoReq req = new UnionCastleInfoReq();
        req.unionId = unionCastle.unionId;
        HandleProcess((short)MsgId.ID_UNION_CASTLE_INFO,
          ProtoUtils.ToArray<UnionCastleInfoReq>(req),
          (byte[] pbByteArray) =>
          {
            UnionCastleInfoResp resp = ProtoUtils.ParseFrom<UnionCastleInfoResp>(pbByteArray);
            if (resp.code == RetCode.SUCCESS)
            {
              SetUnionCastleInfo(resp.unionCastleInfo);
            }
            else
            {
              ReportNetError(resp.code);
            }
          });
      }
    }

    /// <summary>
    /// A null reply returns before any field changes, so the previous display stays.
    /// </summary>
    public void SetUnionCastleInfo(UnionCastleInfo castleInfo)
    {
      if (castleInfo == null)
      {
        return;
      }
      unionCastleInfo = castleInfo;

      // Castle levels are 1-based and the config list is 0-based, so level 3 reads entry 2.
      config.UnionCastleLevel castleLevl = Config.Inst.UnionCastleLevelList[unionCastleInfo.level - 1];
      UIUitls.Set(UI.unionNameLabel, GameUtils.FormatStr("[{0}]{1}", castleInfo.unionTag, castleInfo.unionName));
      UIUitls.Set(UI.levelLabel, "Lv." + castleInfo.level);

      // 耐久度跑表不烦，所以用DOTween代替
      if (unionCastleInfo.unionCastleState != UnionCastleInfo.UnionCastleState.STATE_NORMAL)
      {
        // Destroying lowers durability (-1); any other non-normal state raises it (+1).
        int rate = unionCastleInfo.unionCastleState ==
          UnionCastleInfo.UnionCastleState.STATE_DESTROYING ? -1 : 1;
        float nowChangeHealth = 0;
        // The tween runs for the whole state span (changeHealth / secondRate seconds) only to
        // drive OnUpdate. The label is recomputed from the wall clock: originHealth 5000,
        // secondRate 2, destroying for 30 s gives 5000 - 60 = 4940, clamped to
        // 0..UnionCastleHeatlh.
        float changeHealth = unionCastleInfo.secondRate *
          (unionCastleInfo.stateEndTime - unionCastleInfo.stateStartTime);
        DOTween.To(()=> nowChangeHealth, x=> nowChangeHealth = x, changeHealth,
          changeHealth / unionCastleInfo.secondRate * 1).OnUpdate(()=>{
          long lastingTime = GameUtils.NowMillUTC() - unionCastleInfo.stateStartTime * 1000;
          int nowHealth = (int)(unionCastleInfo.originHealth + rate * unionCastleInfo.secondRate * lastingTime / 1000);
          nowHealth = Mathf.Clamp(nowHealth, 0, Config.Inst.Constants.UnionCastleHeatlh);

          UIUitls.Set(UI.durableLabel,
            GameUtils.FormatThousandNumber(nowHealth) + "/" +
            GameUtils.FormatThousandNumber(Config.Inst.Constants.UnionCastleHeatlh));
        }).SetTarget(UI.durableLabel);
      }
      else
      {
        // In the normal state, any running durability tween is stopped and the static value from
        // WorldCommon is shown.
        DOTween.Kill(UI.durableLabel);
        int nowHealth = WorldCommon.Inst.GetUnionCastleHealth(unionCastleInfo);
        UIUitls.Set(UI.durableLabel,
          GameUtils.FormatThousandNumber(nowHealth) + "/" +
          GameUtils.FormatThousandNumber(Config.Inst.Constants.UnionCastleHeatlh));
      }

      // The controller page index is the state enum's value. The countdown is written only for a
      // page above 0 with time still left.
      UI.state.selectedIndex = (int)unionCastleInfo.unionCastleState;

      int leftTime = unionCastleInfo.stateEndTime - GameUtils.NowUTC();
      if (UI.state.selectedIndex > 0 && leftTime > 0)
      {
        UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
      }

      // Users without garrison access see "??" for the soldier count and a hidden troop panel. The
      // list, the replace button and the user-info request are skipped.
      if (!_checkUnionCastleReinforces())
      {
        UIUitls.Set(UI.armyCapacityLabel, "??/" + GameUtils.FormatThousandNumber(castleLevl.ReinforceSoldiersNumber));
        UI.checkTroop.SetSelectedPage("false");
        return;
      }

      UI.checkTroop.SetSelectedPage("true");

      int allSoldiers = 0;
      TroopsData ownTroopsData = null;
      // Both collections are cleared before the rebuild so a refresh does not keep troops from the
      // last reply.
      tempTroopsDataList.Clear();
      userSoldiersDict.Clear();

      // The commander's uid is queued only when it is not already cached.
      if (unionCastleInfo.commanderUid > 0 && !userInfoDict.ContainsKey(unionCastleInfo.commanderUid))
      {
        uidRequests.Add(unionCastleInfo.commanderUid);
      }

      foreach (TroopsData troopsData in unionCastleInfo.troopsDatas)
      {
        if (troopsData.uid == data.Data.Inst.User.uid)
        {
          ownTroopsData = troopsData;
        }

        // The commander is shown in the header row and is left out of the list.
        if (troopsData.uid == unionCastleInfo.commanderUid)
        {
          commandTroopsData = troopsData;
        }
        else
        {
          tempTroopsDataList.Add(troopsData);
        }

        if (!string.IsNullOrEmpty(troopsData.soldiers))
        {
          Dictionary<string, int> soldiersDict = new Dictionary<string, int>();
          // The string is "sid,count,sid,count"; a trailing comma adds one unpaired element that
          // Length / 2 drops. "a,10,b,5," gives 2 pairs and 15 soldiers. A non-numeric count makes
          // int.Parse throw, and a repeated sid makes Add throw.
          string[] soldierStrs = troopsData.soldiers.Split(',');
          for (int i = 0; i < soldierStrs.Length / 2; i++)
          {
            string sid = soldierStrs[i * 2];
            int number = int.Parse(soldierStrs[i * 2 + 1]);
            soldiersDict.Add(sid, number);
            allSoldiers += number;
          }
          userSoldiersDict[troopsData.uid] = soldiersDict;
        }
      }

      // Floored at zero: a capacity of 10000 with 12000 stationed gives 0, which the list click
      // treats as full.
      leftReinforceSoldiers = Mathf.Max(0, castleLevl.ReinforceSoldiersNumber - allSoldiers);
      UIUitls.Set(UI.armyCapacityLabel, GameUtils.FormatThousandNumber(allSoldiers) + "/" +
        GameUtils.FormatThousandNumber(castleLevl.ReinforceSoldiersNumber));

      // The controller pages are named "true" and "false", matching the lowered bool text.
      UI.haveCommander.selectedPage = (unionCastleInfo.commanderUid > 0).ToString ().ToLower();
      int maxTroopsPlayers = Config.Inst.Constants.UnionCastleReinforcePlayers;
      if (unionCastleInfo.commanderUid > 0 && commandTroopsData != null)
      {
        int commandSoldiers = 0;
        Dictionary<string, int> commandUserSoldiersDict;
        userSoldiersDict.TryGetValue(unionCastleInfo.commanderUid, out commandUserSoldiersDict);

        if (commandUserSoldiersDict != null && commandUserSoldiersDict.Count > 0)
        {
          foreach (KeyValuePair<string, int> kv in commandUserSoldiersDict)
          {
            commandSoldiers += kv.Value;
          }
        }

        UIUitls.Set(UI.userNameLabel, commandTroopsData.name);
        UIUitls.Set(UI.troopsLabel, commandSoldiers);
        // The commander's header uses one of the player slots. With UnionCastleReinforcePlayers 5
        // and 2 other troops, the list shows 4 rows, 2 of them empty.
        UI.troopList.numItems = Mathf.Max(tempTroopsDataList.Count, maxTroopsPlayers - 1);
      }
      else
      {
        UI.troopList.numItems = Mathf.Max(tempTroopsDataList.Count, maxTroopsPlayers);
      }

      // Shown only when the user has a troop staying in the castle and is not already its
      // commander.
      UI.replaceButton.visible = ownTroopsData != null &&
        ownTroopsData.state == TroopsData.TroopsState.TROOPS_STATE_STAY &&
        ownTroopsData.uid != unionCastleInfo.commanderUid;

      GetUserInfoDatas();
    }

    /// <summary>
    /// Shows the replace button with no condition checked.
    /// </summary>
    public void CheckReplaceBtnShow()
    {
      UI.replaceButton.visible = true;
    }

    /// <summary>
    /// Queued uids go out in one request and are cleared first, so a later call does not resend
    /// them. Returned users are merged into the cache. When nothing is queued but troops exist, the
    /// icon is redrawn from the cache.
    /// </summary>
    private void GetUserInfoDatas()
    {
      if (uidRequests.Count > 0)
      {
        LoadUsersInfoReq req = new LoadUsersInfoReq();
        foreach (int uid in uidRequests)
        {
          req.searchUids.Add(uid);
        }
        uidRequests.Clear();
        HandleProcess((short)MsgId.ID_LOAD_USERS_INFO,
          ProtoUtils.ToArray<LoadUsersInfoReq>(req),
          (byte[] pbByteArray) =>
          {
            LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
            if (resp.code == RetCode.SUCCESS)
            {
              if (resp.userInfos != null && resp.userInfos.Count > 0)
              {
                foreach (UserInfo userInfo in resp.userInfos)
                {
                  userInfoDict[userInfo.uid] = userInfo;
                }
                SetUserInfos();
              }
            }
            else
            {
              ReportNetError(resp.code);
            }
          });
      }
      else if (unionCastleInfo.troopsDatas.Count > 0)
      {
        SetUserInfos();
      }
    }

    /// <summary>
    /// Only the commander's icon uses the fetched info; nothing is drawn if the commander is not
    /// cached yet.
    /// </summary>
    private void SetUserInfos()
    {
      if (unionCastleInfo.commanderUid > 0)
      {
        UserInfo userInfo;
        userInfoDict.TryGetValue(unionCastleInfo.commanderUid, out userInfo);
        if (userInfo != null)
        {
          (UI.userIcon as UIPlayerIcon).InitWithUserRole(userInfo);
        }
      }
    }

    /// <summary>
    /// Garrison access: with a commander and an occupying union, only members of the occupier may
    /// see it. With a commander and no occupier, only the commander may. With no commander, only
    /// members of the owning union may. No castle data yet means no access.
    /// </summary>
    private bool _checkUnionCastleReinforces()
    {
      if (unionCastleInfo != null)
      {
        if (unionCastleInfo.commanderUid > 0)
        {
          if (unionCastleInfo.occupyUnionId > 0)
          {
            return unionCastleInfo.occupyUnionId == data.Data.Inst.User.unionId;
          }
          else
          {
            return unionCastleInfo.commanderUid == data.Data.Inst.User.uid;
          }
        }
        else
        {
          return unionCastleInfo.unionId == data.Data.Inst.User.unionId;
        }
      }
      return false;
    }

    /// <summary>
    /// When the state time runs out, the view switches to the "normal" page and stops the tween.
    /// The castle data is not refetched.
    /// </summary>
    public override void TimeProgress()
    {
      // 倒计时
      if (unionCastleInfo != null && unionCastleInfo.unionCastleState != UnionCastleInfo.UnionCastleState.STATE_NORMAL)
      {
        int leftTime = unionCastleInfo.stateEndTime - GameUtils.NowUTC();
        if (leftTime > 0)
        {
          UIUitls.Set(UI.leftTimeLabel, GameUtils.FormatLeftTime(leftTime));
        }
        else
        {
          UI.state.SetSelectedPage("normal");
          DOTween.Kill(UI.durableLabel);
        }
      }
      // 领引用队伍的行军时间
      GObject[] items = UI.troopList.GetChildren();
      // Every child of troopList is cast to UITroopItem so each row can advance its own march
      // timer.
      foreach (GObject item in items)
      {
        UITroopItem troopItem = (UITroopItem)item;
        troopItem.TimeProgress();
      }
    }

    /// <summary>
    /// The tween is targeted at durableLabel, so it is killed here before the UI is released.
    /// </summary>
    public override void Dispose()
    {
      DOTween.Kill(UI.durableLabel);
      base.Dispose();
    }
  }
}
