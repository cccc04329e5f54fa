/*
 * Applies server delete messages to the lists cached on Data, and exposes the cached records and
 * lists through read properties that never return null. Each list-based DataDelete overload walks
 * a set of id lists. A block runs only when its id list is non-empty and its cached list is
 * non-null; it binary-searches each id, removes any match, sends a per-id delete notice through
 * DataNotification.Inst, then sends one change notice for that data type. Each property returns
 * its backing field or, when that is null, a fresh empty object that is not stored. Some list
 * getters also set a flag on OnDemandUserListData and set OnDemandRequest while their field is
 * still null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using nornera;
using nornera.proto;

namespace data
{
  public partial class Data
  {
    /// <summary>
    /// Removes the entries named in deleteListData from nine cached lists, one block per list in a
    /// fixed order: privileges, rally tasks, applications, technologies, helps, resource needs,
    /// reinforce tasks, vortexes, territories. The blocks are independent, so a null or empty id
    /// list skips only its own block. deleteListData itself must not be null, because every guard
    /// reads its fields. Ids not present in the cache are ignored and produce no delete notice.
    /// </summary>
    public void DataDelete(UnionDeleteListData deleteListData)
    {
      // When the cached list is null, the whole block is skipped, including its change
      // notification. The same happens when the id list is null or has no entries.
      if (UnionPrivileges != null && deleteListData.unionPrivilegeIds != null && deleteListData.unionPrivilegeIds.Count > 0)
      {
        // One comparer instance serves every search in this block. BinarySearch needs
        // UnionPrivileges to be kept sorted in this comparer's order; if it is not, an id that is
        // present can be reported as absent and left in place.
        UnionPrivilegeCompare comparer = new UnionPrivilegeCompare();
        int count = deleteListData.unionPrivilegeIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.unionPrivilegeIds[position];
          // A throwaway probe with only its id set stands in for the entry to find. Any other
          // field the comparer might read is left at the probe's construction value.
          UnionPrivilege deleteData = new UnionPrivilege();
          deleteData.id = deleteId;
          // Worked case, if the comparer orders by id: cached ids [3, 7, 9] with deleteId 7 give
          // index 1. deleteId 5 gives the bitwise complement of insertion point 1, which is -2, so
          // the branch below is skipped.
          int dataPosition = UnionPrivileges.BinarySearch(deleteData, comparer);
          // List<T>.BinarySearch reports "not found" as a negative number. Only a non-negative
          // index inside the list is treated as a hit.
          if (dataPosition >= 0 && dataPosition < UnionPrivileges.Count)
          {
            // RemoveAt shifts later entries down one slot, which keeps the list sorted for the
            // next id's search. For example, [3, 7, 9] minus index 1 becomes [3, 9].
            UnionPrivileges.RemoveAt(dataPosition);
            // Sent only for ids that were actually removed, and only after the removal has
            // happened.
            DataNotification.Inst.SendDataDelete(DataType.UNION_PRIVILEGES, deleteId);
          }
        }
        // Sent once per block after all ids are processed, even when none of them matched.
        // Listeners therefore get one change signal after any individual delete notices for this
        // type.
        DataNotification.Inst.SendDataChange(DataType.UNION_PRIVILEGES);
      }
      // Same pattern for RallyTasks with RallyTaskCompare: guard, search each id, remove and
      // notify on a hit, then send one change notification.
      if (RallyTasks != null && deleteListData.rallyTaskIds != null && deleteListData.rallyTaskIds.Count > 0)
      {
        RallyTaskCompare comparer = new RallyTaskCompare();
        int count = deleteListData.rallyTaskIds.Count;
        for (int position = 0; position < count; position ++)
        {
          // If the same id appears twice in rallyTaskIds, the first pass removes it and the second
          // search misses, so only one delete notice is sent. A second notice follows only if the
          // cached list itself held two entries with that id.
          int deleteId = deleteListData.rallyTaskIds[position];
          RallyTask deleteData = new RallyTask();
          deleteData.id = deleteId;
          int dataPosition = RallyTasks.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < RallyTasks.Count)
          {
            RallyTasks.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.RALLY_TASKS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.RALLY_TASKS);
      }
      // Application entries use the same pattern, with notifications tagged DataType.UNION_APPLYS.
      if (UnionApplys != null && deleteListData.unionApplyIds != null && deleteListData.unionApplyIds.Count > 0)
      {
        UnionApplyCompare comparer = new UnionApplyCompare();
        int count = deleteListData.unionApplyIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.unionApplyIds[position];
          UnionApply deleteData = new UnionApply();
          deleteData.id = deleteId;
          // Each search runs on the list as already shrunk by earlier removals in this loop, so an
          // index found for an earlier id is never reused.
          int dataPosition = UnionApplys.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < UnionApplys.Count)
          {
            UnionApplys.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.UNION_APPLYS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.UNION_APPLYS);
      }
      // Technologies follow the same steps, searched with UnionTechnologyCompare, which defines
      // the order UnionTechnologys must be kept in.
      if (UnionTechnologys != null && deleteListData.unionTechnologyIds != null && deleteListData.unionTechnologyIds.Count > 0)
      {
        UnionTechnologyCompare comparer = new UnionTechnologyCompare();
        int count = deleteListData.unionTechnologyIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.unionTechnologyIds[position];
          UnionTechnology deleteData = new UnionTechnology();
          deleteData.id = deleteId;
          int dataPosition = UnionTechnologys.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < UnionTechnologys.Count)
          {
            UnionTechnologys.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.UNION_TECHNOLOGYS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.UNION_TECHNOLOGYS);
      }
      // Help entries are handled the same way; ids absent from UnionHelps are skipped without a
      // notice.
      if (UnionHelps != null && deleteListData.unionHelpIds != null && deleteListData.unionHelpIds.Count > 0)
      {
        UnionHelpCompare comparer = new UnionHelpCompare();
        int count = deleteListData.unionHelpIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.unionHelpIds[position];
          UnionHelp deleteData = new UnionHelp();
          deleteData.id = deleteId;
          int dataPosition = UnionHelps.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < UnionHelps.Count)
          {
            UnionHelps.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.UNION_HELPS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.UNION_HELPS);
      }
      if (ResourceNeeds != null && deleteListData.resourceNeedIds != null && deleteListData.resourceNeedIds.Count > 0)
      {
        ResourceNeedCompare comparer = new ResourceNeedCompare();
        int count = deleteListData.resourceNeedIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.resourceNeedIds[position];
          ResourceNeed deleteData = new ResourceNeed();
          deleteData.id = deleteId;
          // An exception thrown here by the comparer or by a notification listener leaves the
          // earlier blocks' removals in place and stops all later blocks, since nothing in this
          // method undoes work already done.
          int dataPosition = ResourceNeeds.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < ResourceNeeds.Count)
          {
            ResourceNeeds.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.RESOURCE_NEEDS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.RESOURCE_NEEDS);
      }
      // Reinforce tasks repeat the pattern with their own comparer and DataType.REINFORCE_TASKS
      // notifications.
      if (ReinforceTasks != null && deleteListData.reinforceTaskIds != null && deleteListData.reinforceTaskIds.Count > 0)
      {
        ReinforceTaskCompare comparer = new ReinforceTaskCompare();
        int count = deleteListData.reinforceTaskIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.reinforceTaskIds[position];
          ReinforceTask deleteData = new ReinforceTask();
          deleteData.id = deleteId;
          int dataPosition = ReinforceTasks.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < ReinforceTasks.Count)
          {
            ReinforceTasks.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.REINFORCE_TASKS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.REINFORCE_TASKS);
      }
      // Vortex entries follow the same pattern, searched with VortexCompare.
      if (Vortexs != null && deleteListData.vortexIds != null && deleteListData.vortexIds.Count > 0)
      {
        VortexCompare comparer = new VortexCompare();
        int count = deleteListData.vortexIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.vortexIds[position];
          Vortex deleteData = new Vortex();
          deleteData.id = deleteId;
          int dataPosition = Vortexs.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < Vortexs.Count)
          {
            Vortexs.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.VORTEXS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.VORTEXS);
      }
      // The last block covers territories. After it the method returns without any combined
      // notification across types; each type has only signalled on its own.
      if (UnionTerritorys != null && deleteListData.unionTerritoryIds != null && deleteListData.unionTerritoryIds.Count > 0)
      {
        UnionTerritoryCompare comparer = new UnionTerritoryCompare();
        int count = deleteListData.unionTerritoryIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.unionTerritoryIds[position];
          UnionTerritory deleteData = new UnionTerritory();
          deleteData.id = deleteId;
          int dataPosition = UnionTerritorys.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < UnionTerritorys.Count)
          {
            UnionTerritorys.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.UNION_TERRITORYS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.UNION_TERRITORYS);
      }
    }
    /// <summary>
    /// Counterpart for the custom delete message, covering three cached lists in order: common
    /// events, kingdom buffs and marquees. Each block behaves like those of the union overload: it
    /// is skipped when either list is null or the id list is empty, stays silent on ids not found,
    /// and sends one change notice when it runs.
    /// </summary>
    public void DataDelete(CustomDeleteListData deleteListData)
    {
      if (CommonEvents != null && deleteListData.commonEventIds != null && deleteListData.commonEventIds.Count > 0)
      {
        CommonEventCompare comparer = new CommonEventCompare();
        int count = deleteListData.commonEventIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.commonEventIds[position];
          CommonEvent deleteData = new CommonEvent();
          deleteData.id = deleteId;
          // Requires CommonEvents to stay sorted in CommonEventCompare's order; an entry out of
          // order may survive its delete message.
          int dataPosition = CommonEvents.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < CommonEvents.Count)
          {
            CommonEvents.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.COMMON_EVENTS, deleteId);
          }
        }
        // Fires even when every entry of commonEventIds was absent from the cache.
        DataNotification.Inst.SendDataChange(DataType.COMMON_EVENTS);
      }
      if (KingdomBuffs != null && deleteListData.kingdomBuffIds != null && deleteListData.kingdomBuffIds.Count > 0)
      {
        KingdomBuffCompare comparer = new KingdomBuffCompare();
        int count = deleteListData.kingdomBuffIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.kingdomBuffIds[position];
          KingdomBuff deleteData = new KingdomBuff();
          deleteData.id = deleteId;
          // Kingdom buffs are looked up with KingdomBuffCompare; the list must be kept in that
          // comparer's order between updates.
          int dataPosition = KingdomBuffs.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < KingdomBuffs.Count)
          {
            KingdomBuffs.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.KINGDOM_BUFFS, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.KINGDOM_BUFFS);
      }
      if (Marquees != null && deleteListData.marqueeIds != null && deleteListData.marqueeIds.Count > 0)
      {
        MarqueeCompare comparer = new MarqueeCompare();
        int count = deleteListData.marqueeIds.Count;
        for (int position = 0; position < count; position ++)
        {
          int deleteId = deleteListData.marqueeIds[position];
          Marquee deleteData = new Marquee();
          deleteData.id = deleteId;
          // A miss at either end returns a negative value and is skipped. For example, if the
          // comparer orders by id, cached ids [2, 4] with deleteId 1 give -1 (insertion point 0),
          // and deleteId 6 gives -3 (insertion point 2).
          int dataPosition = Marquees.BinarySearch(deleteData, comparer);
          if (dataPosition >= 0 && dataPosition < Marquees.Count)
          {
            Marquees.RemoveAt(dataPosition);
            DataNotification.Inst.SendDataDelete(DataType.MARQUEES, deleteId);
          }
        }
        DataNotification.Inst.SendDataChange(DataType.MARQUEES);
      }
    }
    /// <summary>
    /// Receives the single-record delete message. The body is empty, so the call changes no cached
    /// data and sends no notification.
    /// </summary>
    public void DataDelete(CustomDeleteData deleteData)
    {
    }



    /// <summary>
    /// Returns the cached User or, when none is set, a new empty User that is not kept. Callers
    /// never see null, but each read while unset yields a different object, and changes made to it
    /// are lost on the next read.
    /// </summary>
    public User User
    {
      get
      {
        if (_user == null)
        {
          return new User();
        }
        return _user;
      }
      // Only code inside Data, across its partial files, can assign the record. Assigning null
      // brings back the empty-object fallback.
      private set
      {
        _user = value;
      }
    }
    public UserResource UserResource
    {
      get
      {
        if (_userResource == null)
        {
          return new UserResource();
        }
        return _userResource;
      }
      private set
      {
        _userResource = value;
      }
    }
    public UserRole UserRole
    {
      get
      {
        if (_userRole == null)
        {
          return new UserRole();
        }
        return _userRole;
      }
      private set
      {
        _userRole = value;
      }
    }
    /// <summary>
    /// Same fallback as User. Reading this property alone, a caller outside Data cannot tell an
    /// unset city from a freshly constructed one.
    /// </summary>
    public City City
    {
      get
      {
        if (_city == null)
        {
          return new City();
        }
        return _city;
      }
      private set
      {
        _city = value;
      }
    }
    public UserPower UserPower
    {
      get
      {
        if (_userPower == null)
        {
          return new UserPower();
        }
        return _userPower;
      }
      private set
      {
        _userPower = value;
      }
    }
    public HeroCallLog HeroCallLog
    {
      get
      {
        if (_heroCallLog == null)
        {
          return new HeroCallLog();
        }
        return _heroCallLog;
      }
      private set
      {
        _heroCallLog = value;
      }
    }
    public EvilDragonLog EvilDragonLog
    {
      get
      {
        if (_evilDragonLog == null)
        {
          return new EvilDragonLog();
        }
        return _evilDragonLog;
      }
      private set
      {
        _evilDragonLog = value;
      }
    }
    public MarketRefreshLog MarketRefreshLog
    {
      get
      {
        if (_marketRefreshLog == null)
        {
          return new MarketRefreshLog();
        }
        return _marketRefreshLog;
      }
      private set
      {
        _marketRefreshLog = value;
      }
    }
    public WallState WallState
    {
      get
      {
        if (_wallState == null)
        {
          return new WallState();
        }
        return _wallState;
      }
      private set
      {
        _wallState = value;
      }
    }
    public AlertFilter AlertFilter
    {
      get
      {
        if (_alertFilter == null)
        {
          return new AlertFilter();
        }
        return _alertFilter;
      }
      private set
      {
        _alertFilter = value;
      }
    }
    public UserDonationLog UserDonationLog
    {
      get
      {
        if (_userDonationLog == null)
        {
          return new UserDonationLog();
        }
        return _userDonationLog;
      }
      private set
      {
        _userDonationLog = value;
      }
    }
    public TaskRefreshLog TaskRefreshLog
    {
      get
      {
        if (_taskRefreshLog == null)
        {
          return new TaskRefreshLog();
        }
        return _taskRefreshLog;
      }
      private set
      {
        _taskRefreshLog = value;
      }
    }
    public UserHelpLog UserHelpLog
    {
      get
      {
        if (_userHelpLog == null)
        {
          return new UserHelpLog();
        }
        return _userHelpLog;
      }
      private set
      {
        _userHelpLog = value;
      }
    }
    public UserChallengeLog UserChallengeLog
    {
      get
      {
        if (_userChallengeLog == null)
        {
          return new UserChallengeLog();
        }
        return _userChallengeLog;
      }
      private set
      {
        _userChallengeLog = value;
      }
    }
    /// <summary>
    /// Each read while unset constructs a new instance, so code that reads this repeatedly
    /// allocates on every read until the record is assigned.
    /// </summary>
    public UserDataStatistics UserDataStatistics
    {
      get
      {
        if (_userDataStatistics == null)
        {
          return new UserDataStatistics();
        }
        return _userDataStatistics;
      }
      private set
      {
        _userDataStatistics = value;
      }
    }
    public ReliefResource ReliefResource
    {
      get
      {
        if (_reliefResource == null)
        {
          return new ReliefResource();
        }
        return _reliefResource;
      }
      private set
      {
        _reliefResource = value;
      }
    }
    public UserPersonalData UserPersonalData
    {
      get
      {
        if (_userPersonalData == null)
        {
          return new UserPersonalData();
        }
        return _userPersonalData;
      }
      private set
      {
        _userPersonalData = value;
      }
    }
    public DailyLog DailyLog
    {
      get
      {
        if (_dailyLog == null)
        {
          return new DailyLog();
        }
        return _dailyLog;
      }
      private set
      {
        _dailyLog = value;
      }
    }
    public UserFirstLog UserFirstLog
    {
      get
      {
        if (_userFirstLog == null)
        {
          return new UserFirstLog();
        }
        return _userFirstLog;
      }
      private set
      {
        _userFirstLog = value;
      }
    }
    /// <summary>
    /// Lists use the same fallback: a new empty list when the field is null, which is not stored.
    /// Adding to that returned list does not reach Data, and Count == 0 does not distinguish an
    /// unset list from a loaded empty one.
    /// </summary>
    public List<Building> Buildings
    {
      get
      {
        if (_buildings == null)
        {
          return new List<Building>();
        }
        return _buildings;
      }
      private set
      {
        _buildings = value;
      }
    }
    public List<ResourceProduce> ResourceProduces
    {
      get
      {
        if (_resourceProduces == null)
        {
          return new List<ResourceProduce>();
        }
        return _resourceProduces;
      }
      private set
      {
        _resourceProduces = value;
      }
    }
    public List<Soldier> Soldiers
    {
      get
      {
        if (_soldiers == null)
        {
          return new List<Soldier>();
        }
        return _soldiers;
      }
      private set
      {
        _soldiers = value;
      }
    }
    public List<SoldierRecruit> SoldierRecruits
    {
      get
      {
        if (_soldierRecruits == null)
        {
          return new List<SoldierRecruit>();
        }
        return _soldierRecruits;
      }
      private set
      {
        _soldierRecruits = value;
      }
    }
    /// <summary>
    /// Unlike the plain lists, a read while the field is null also marks the demand. It sets the
    /// cityAppearance flag on OnDemandUserListData and sets OnDemandRequest before returning the
    /// empty list.
    /// </summary>
    public List<CityAppearance> CityAppearances
    {
      get
      {
        if (_cityAppearances == null)
        {
          // These flags are set on every read while the field is null, even a read made only to
          // check Count. Setting a flag that is already true changes nothing, so repeated reads
          // leave the same state.
          OnDemandUserListData.cityAppearance = true;
          OnDemandRequest = true;
          return new List<CityAppearance>();
        }
        return _cityAppearances;
      }
      private set
      {
        _cityAppearances = value;
      }
    }
    public List<CityOfficer> CityOfficers
    {
      get
      {
        if (_cityOfficers == null)
        {
          return new List<CityOfficer>();
        }
        return _cityOfficers;
      }
      private set
      {
        _cityOfficers = value;
      }
    }
    public List<Goods> Goodss
    {
      get
      {
        if (_goodss == null)
        {
          return new List<Goods>();
        }
        return _goodss;
      }
      private set
      {
        _goodss = value;
      }
    }
    public List<Hero> Heros
    {
      get
      {
        if (_heros == null)
        {
          return new List<Hero>();
        }
        return _heros;
      }
      private set
      {
        _heros = value;
      }
    }
    public List<Technology> Technologys
    {
      get
      {
        if (_technologys == null)
        {
          return new List<Technology>();
        }
        return _technologys;
      }
      private set
      {
        _technologys = value;
      }
    }
    public List<HeroFragment> HeroFragments
    {
      get
      {
        if (_heroFragments == null)
        {
          return new List<HeroFragment>();
        }
        return _heroFragments;
      }
      private set
      {
        _heroFragments = value;
      }
    }
    public List<Armor> Armors
    {
      get
      {
        if (_armors == null)
        {
          return new List<Armor>();
        }
        return _armors;
      }
      private set
      {
        _armors = value;
      }
    }
    /// <summary>
    /// Marks the gem flag and OnDemandRequest when read while unset. Once _gems is assigned, reads
    /// no longer touch either flag.
    /// </summary>
    public List<Gem> Gems
    {
      get
      {
        if (_gems == null)
        {
          OnDemandUserListData.gem = true;
          OnDemandRequest = true;
          return new List<Gem>();
        }
        return _gems;
      }
      private set
      {
        _gems = value;
      }
    }
    public List<Material> Materials
    {
      get
      {
        if (_materials == null)
        {
          return new List<Material>();
        }
        return _materials;
      }
      private set
      {
        _materials = value;
      }
    }
    public List<Dragon> Dragons
    {
      get
      {
        if (_dragons == null)
        {
          return new List<Dragon>();
        }
        return _dragons;
      }
      private set
      {
        _dragons = value;
      }
    }
    public List<SoldierHeal> SoldierHeals
    {
      get
      {
        if (_soldierHeals == null)
        {
          return new List<SoldierHeal>();
        }
        return _soldierHeals;
      }
      private set
      {
        _soldierHeals = value;
      }
    }
    public List<TreasureFragment> TreasureFragments
    {
      get
      {
        if (_treasureFragments == null)
        {
          return new List<TreasureFragment>();
        }
        return _treasureFragments;
      }
      private set
      {
        _treasureFragments = value;
      }
    }
    public List<Treasure> Treasures
    {
      get
      {
        if (_treasures == null)
        {
          return new List<Treasure>();
        }
        return _treasures;
      }
      private set
      {
        _treasures = value;
      }
    }
    /// <summary>
    /// Same on-demand marking, using the treasureLog flag.
    /// </summary>
    public List<TreasureLog> TreasureLogs
    {
      get
      {
        if (_treasureLogs == null)
        {
          OnDemandUserListData.treasureLog = true;
          OnDemandRequest = true;
          return new List<TreasureLog>();
        }
        return _treasureLogs;
      }
      private set
      {
        _treasureLogs = value;
      }
    }
    public List<UserBuff> UserBuffs
    {
      get
      {
        if (_userBuffs == null)
        {
          return new List<UserBuff>();
        }
        return _userBuffs;
      }
      private set
      {
        _userBuffs = value;
      }
    }
    public List<UserBuffTemporary> UserBuffTemporarys
    {
      get
      {
        if (_userBuffTemporarys == null)
        {
          return new List<UserBuffTemporary>();
        }
        return _userBuffTemporarys;
      }
      private set
      {
        _userBuffTemporarys = value;
      }
    }
    public List<UserLeaderBuff> UserLeaderBuffs
    {
      get
      {
        if (_userLeaderBuffs == null)
        {
          return new List<UserLeaderBuff>();
        }
        return _userLeaderBuffs;
      }
      private set
      {
        _userLeaderBuffs = value;
      }
    }
    public List<Market> Markets
    {
      get
      {
        if (_markets == null)
        {
          return new List<Market>();
        }
        return _markets;
      }
      private set
      {
        _markets = value;
      }
    }
    public List<AdvanceMarket> AdvanceMarkets
    {
      get
      {
        if (_advanceMarkets == null)
        {
          return new List<AdvanceMarket>();
        }
        return _advanceMarkets;
      }
      private set
      {
        _advanceMarkets = value;
      }
    }
    /// <summary>
    /// Dragon skills are marked through the dragonSkill flag on a null read.
    /// </summary>
    public List<DragonSkill> DragonSkills
    {
      get
      {
        if (_dragonSkills == null)
        {
          OnDemandUserListData.dragonSkill = true;
          OnDemandRequest = true;
          return new List<DragonSkill>();
        }
        return _dragonSkills;
      }
      private set
      {
        _dragonSkills = value;
      }
    }
    public List<Prisoner> Prisoners
    {
      get
      {
        if (_prisoners == null)
        {
          return new List<Prisoner>();
        }
        return _prisoners;
      }
      private set
      {
        _prisoners = value;
      }
    }
    public List<GoodsShopLog> GoodsShopLogs
    {
      get
      {
        if (_goodsShopLogs == null)
        {
          OnDemandUserListData.goodsShopLog = true;
          OnDemandRequest = true;
          return new List<GoodsShopLog>();
        }
        return _goodsShopLogs;
      }
      private set
      {
        _goodsShopLogs = value;
      }
    }
    /// <summary>
    /// Kill logs and killed-by logs use separate flags, so reading one sets only that list's flag.
    /// </summary>
    public List<RoleKillLog> RoleKillLogs
    {
      get
      {
        if (_roleKillLogs == null)
        {
          OnDemandUserListData.roleKillLog = true;
          OnDemandRequest = true;
          return new List<RoleKillLog>();
        }
        return _roleKillLogs;
      }
      private set
      {
        _roleKillLogs = value;
      }
    }
    public List<RoleKilledByLog> RoleKilledByLogs
    {
      get
      {
        if (_roleKilledByLogs == null)
        {
          OnDemandUserListData.roleKilledByLog = true;
          OnDemandRequest = true;
          return new List<RoleKilledByLog>();
        }
        return _roleKilledByLogs;
      }
      private set
      {
        _roleKilledByLogs = value;
      }
    }
    /// <summary>
    /// Armor memories are marked on demand, while TalentMemorys further down is a plain fallback
    /// with no marking.
    /// </summary>
    public List<ArmorMemory> ArmorMemorys
    {
      get
      {
        if (_armorMemorys == null)
        {
          OnDemandUserListData.armorMemory = true;
          OnDemandRequest = true;
          return new List<ArmorMemory>();
        }
        return _armorMemorys;
      }
      private set
      {
        _armorMemorys = value;
      }
    }
    /// <summary>
    /// Plain fallback with no on-demand marking: an unset troop list reads as empty and nothing is
    /// flagged.
    /// </summary>
    public List<Troops> Troopss
    {
      get
      {
        if (_troopss == null)
        {
          return new List<Troops>();
        }
        return _troopss;
      }
      private set
      {
        _troopss = value;
      }
    }
    public List<UserTaskStatistics> UserTaskStatisticss
    {
      get
      {
        if (_userTaskStatisticss == null)
        {
          return new List<UserTaskStatistics>();
        }
        return _userTaskStatisticss;
      }
      private set
      {
        _userTaskStatisticss = value;
      }
    }
    public List<Talent> Talents
    {
      get
      {
        if (_talents == null)
        {
          return new List<Talent>();
        }
        return _talents;
      }
      private set
      {
        _talents = value;
      }
    }
    public List<TalentMemory> TalentMemorys
    {
      get
      {
        if (_talentMemorys == null)
        {
          return new List<TalentMemory>();
        }
        return _talentMemorys;
      }
      private set
      {
        _talentMemorys = value;
      }
    }
    public List<TimeTask> TimeTasks
    {
      get
      {
        if (_timeTasks == null)
        {
          return new List<TimeTask>();
        }
        return _timeTasks;
      }
      private set
      {
        _timeTasks = value;
      }
    }
    /// <summary>
    /// Barbarian goods set their own barbarianGoods flag on a null read.
    /// </summary>
    public List<BarbarianGoods> BarbarianGoodss
    {
      get
      {
        if (_barbarianGoodss == null)
        {
          OnDemandUserListData.barbarianGoods = true;
          OnDemandRequest = true;
          return new List<BarbarianGoods>();
        }
        return _barbarianGoodss;
      }
      private set
      {
        _barbarianGoodss = value;
      }
    }
    public List<TargetTroops> TargetTroopss
    {
      get
      {
        if (_targetTroopss == null)
        {
          return new List<TargetTroops>();
        }
        return _targetTroopss;
      }
      private set
      {
        _targetTroopss = value;
      }
    }
    public List<Task> Tasks
    {
      get
      {
        if (_tasks == null)
        {
          return new List<Task>();
        }
        return _tasks;
      }
      private set
      {
        _tasks = value;
      }
    }
    /// <summary>
    /// Blacklist reads while unset set the userBlacklist flag along with OnDemandRequest.
    /// </summary>
    public List<UserBlacklist> UserBlacklists
    {
      get
      {
        if (_userBlacklists == null)
        {
          OnDemandUserListData.userBlacklist = true;
          OnDemandRequest = true;
          return new List<UserBlacklist>();
        }
        return _userBlacklists;
      }
      private set
      {
        _userBlacklists = value;
      }
    }
    public List<Bookmark> Bookmarks
    {
      get
      {
        if (_bookmarks == null)
        {
          OnDemandUserListData.bookmark = true;
          OnDemandRequest = true;
          return new List<Bookmark>();
        }
        return _bookmarks;
      }
      private set
      {
        _bookmarks = value;
      }
    }
    /// <summary>
    /// Officer applications are the last list here with on-demand marking; the lists after it only
    /// return the empty fallback.
    /// </summary>
    public List<UserOfficerApply> UserOfficerApplys
    {
      get
      {
        if (_userOfficerApplys == null)
        {
          OnDemandUserListData.userOfficerApply = true;
          OnDemandRequest = true;
          return new List<UserOfficerApply>();
        }
        return _userOfficerApplys;
      }
      private set
      {
        _userOfficerApplys = value;
      }
    }
    public List<UserPointEvent> UserPointEvents
    {
      get
      {
        if (_userPointEvents == null)
        {
          return new List<UserPointEvent>();
        }
        return _userPointEvents;
      }
      private set
      {
        _userPointEvents = value;
      }
    }
    public List<BattalionSaver> BattalionSavers
    {
      get
      {
        if (_battalionSavers == null)
        {
          return new List<BattalionSaver>();
        }
        return _battalionSavers;
      }
      private set
      {
        _battalionSavers = value;
      }
    }
    public List<UserVassalTitle> UserVassalTitles
    {
      get
      {
        if (_userVassalTitles == null)
        {
          return new List<UserVassalTitle>();
        }
        return _userVassalTitles;
      }
      private set
      {
        _userVassalTitles = value;
      }
    }
    public List<UserUnionGift> UserUnionGifts
    {
      get
      {
        if (_userUnionGifts == null)
        {
          return new List<UserUnionGift>();
        }
        return _userUnionGifts;
      }
      private set
      {
        _userUnionGifts = value;
      }
    }
    public List<NotificationDisabled> NotificationDisableds
    {
      get
      {
        if (_notificationDisableds == null)
        {
          return new List<NotificationDisabled>();
        }
        return _notificationDisableds;
      }
      private set
      {
        _notificationDisableds = value;
      }
    }
    public List<EventAwardLog> EventAwardLogs
    {
      get
      {
        if (_eventAwardLogs == null)
        {
          return new List<EventAwardLog>();
        }
        return _eventAwardLogs;
      }
      private set
      {
        _eventAwardLogs = value;
      }
    }
    public List<Guide> Guides
    {
      get
      {
        if (_guides == null)
        {
          return new List<Guide>();
        }
        return _guides;
      }
      private set
      {
        _guides = value;
      }
    }
    /// <summary>
    /// Returns a new empty Union while none is set, so code reading union fields sees the values of
    /// a fresh Union rather than null.
    /// </summary>
    public Union Union
    {
      get
      {
        if (_union == null)
        {
          return new Union();
        }
        return _union;
      }
      private set
      {
        _union = value;
      }
    }
    public UnionBigGift UnionBigGift
    {
      get
      {
        if (_unionBigGift == null)
        {
          return new UnionBigGift();
        }
        return _unionBigGift;
      }
      private set
      {
        _unionBigGift = value;
      }
    }
    public UnionCastle UnionCastle
    {
      get
      {
        if (_unionCastle == null)
        {
          return new UnionCastle();
        }
        return _unionCastle;
      }
      private set
      {
        _unionCastle = value;
      }
    }
    /// <summary>
    /// Last of the union records, with the same non-storing fallback and private setter as the
    /// others.
    /// </summary>
    public UnionDaily UnionDaily
    {
      get
      {
        if (_unionDaily == null)
        {
          return new UnionDaily();
        }
        return _unionDaily;
      }
      private set
      {
        _unionDaily = value;
      }
    }
  }
}
