/*
 * Keeps the Data object's lists in step with server list messages and finds single entries in them
 * by id. The Init overloads replace each list that the message carries and sort it with its
 * matching comparer. For union lists they also announce the change through DataNotification.
 * OnDemand does the same for user lists picked by the flags of an on-demand request. Each ById
 * lookup runs List.BinarySearch with a probe that has only its id set, so a lookup is correct only
 * while its list stays sorted by the same comparer it searches with.
 */
using System;
using nornera.proto;

namespace data
{
	public partial class Data
	{
		/// <summary>
		/// Takes each union list from the message and replaces the held list whole rather than
		/// merging entries into it. The nine blocks are independent, so one missing list does not
		/// stop the others. Listeners get one notification per replaced list, in the order the
		/// blocks appear.
		/// </summary>
		public void Init(UnionListData unionListData)
		{
			// A null field means the message did not carry that list, so the current
			// UnionPrivileges stays as it was and no notification is sent for it. An empty list is
			// not null and does replace the held one.
			if(unionListData.unionPrivileges != null)
			{
				// The field and the message now refer to the same list object. Sorting here also
				// reorders the message's list, and later changes made through either reference are
				// seen by both.
				UnionPrivileges = unionListData.unionPrivileges;
				// Sorting must come before the notification so listeners read an ordered list. It
				// must also come before any UnionPrivilegeById call, because BinarySearch on an
				// unsorted list gives unreliable results.
				UnionPrivileges.Sort(new UnionPrivilegeCompare());
				// Sent only after the list is both assigned and sorted, so a listener that calls
				// back into a lookup from here sees a searchable list.
				DataNotification.Inst.SendDataChange(DataType.UNION_PRIVILEGES);
			}
			if(unionListData.rallyTasks != null)
			{
				RallyTasks = unionListData.rallyTasks;
				RallyTasks.Sort(new RallyTaskCompare());
				DataNotification.Inst.SendDataChange(DataType.RALLY_TASKS);
			}
			if(unionListData.unionApplys != null)
			{
				UnionApplys = unionListData.unionApplys;
				UnionApplys.Sort(new UnionApplyCompare());
				DataNotification.Inst.SendDataChange(DataType.UNION_APPLYS);
			}
			if(unionListData.unionTechnologys != null)
			{
				UnionTechnologys = unionListData.unionTechnologys;
				UnionTechnologys.Sort(new UnionTechnologyCompare());
				DataNotification.Inst.SendDataChange(DataType.UNION_TECHNOLOGYS);
			}
			if(unionListData.unionHelps != null)
			{
				UnionHelps = unionListData.unionHelps;
				UnionHelps.Sort(new UnionHelpCompare());
				DataNotification.Inst.SendDataChange(DataType.UNION_HELPS);
			}
			if(unionListData.resourceNeeds != null)
			{
				ResourceNeeds = unionListData.resourceNeeds;
				ResourceNeeds.Sort(new ResourceNeedCompare());
				DataNotification.Inst.SendDataChange(DataType.RESOURCE_NEEDS);
			}
			if(unionListData.reinforceTasks != null)
			{
				ReinforceTasks = unionListData.reinforceTasks;
				ReinforceTasks.Sort(new ReinforceTaskCompare());
				DataNotification.Inst.SendDataChange(DataType.REINFORCE_TASKS);
			}
			if(unionListData.vortexs != null)
			{
				Vortexs = unionListData.vortexs;
				Vortexs.Sort(new VortexCompare());
				DataNotification.Inst.SendDataChange(DataType.VORTEXS);
			}
			if(unionListData.unionTerritorys != null)
			{
				UnionTerritorys = unionListData.unionTerritorys;
				UnionTerritorys.Sort(new UnionTerritoryCompare());
				// A new union list needs the same three steps in this order: assign, sort with its
				// comparer, then notify with its DataType. Without the sort, its ById lookup would
				// search unordered data.
				DataNotification.Inst.SendDataChange(DataType.UNION_TERRITORYS);
			}
		}
		/// <summary>
		/// Same assign-then-sort pattern as the union overload, but no DataNotification is sent.
		/// Anything showing CommonEvents, KingdomBuffs or Marquees must read them again itself
		/// after this call. Null fields again leave the held list untouched.
		/// </summary>
		public void Init(CustomListData customListData)
		{
			if(customListData.commonEvents != null)
			{
				CommonEvents = customListData.commonEvents;
				CommonEvents.Sort(new CommonEventCompare());
			}
			if(customListData.kingdomBuffs != null)
			{
				KingdomBuffs = customListData.kingdomBuffs;
				KingdomBuffs.Sort(new KingdomBuffCompare());
			}
			if(customListData.marquees != null)
			{
				Marquees = customListData.marquees;
				Marquees.Sort(new MarqueeCompare());
			}
		}
		
		/// <summary>
		/// Unlike Init, the list is chosen by the boolean flags of the request, not by null checks
		/// on the data. A list is taken from userListData only when its flag is true. Lists whose
		/// flag is false keep their current contents and send no notification, even if userListData
		/// carries them.
		/// </summary>
		public void OnDemand(OnDemandUserListData onDemandUserListData, UserListData userListData)
		{
			if (onDemandUserListData.cityAppearance)
			{
				// Sort is called on the assigned list directly, so when a flag is set the matching
				// list in userListData must be non-null. Otherwise the call throws a
				// NullReferenceException after any earlier blocks have already been applied and
				// notified.
				CityAppearances = userListData.cityAppearances;
				CityAppearances.Sort(new CityAppearanceCompare());
				DataNotification.Inst.SendDataChange(DataType.CITY_APPEARANCES);
			}
			if (onDemandUserListData.gem)
			{
				Gems = userListData.gems;
				Gems.Sort(new GemCompare());
				DataNotification.Inst.SendDataChange(DataType.GEMS);
			}
			if (onDemandUserListData.treasureLog)
			{
				TreasureLogs = userListData.treasureLogs;
				TreasureLogs.Sort(new TreasureLogCompare());
				DataNotification.Inst.SendDataChange(DataType.TREASURE_LOGS);
			}
			if (onDemandUserListData.dragonSkill)
			{
				DragonSkills = userListData.dragonSkills;
				DragonSkills.Sort(new DragonSkillCompare());
				DataNotification.Inst.SendDataChange(DataType.DRAGON_SKILLS);
			}
			if (onDemandUserListData.goodsShopLog)
			{
				GoodsShopLogs = userListData.goodsShopLogs;
				GoodsShopLogs.Sort(new GoodsShopLogCompare());
				DataNotification.Inst.SendDataChange(DataType.GOODS_SHOP_LOGS);
			}
			if (onDemandUserListData.roleKillLog)
			{
				RoleKillLogs = userListData.roleKillLogs;
				RoleKillLogs.Sort(new RoleKillLogCompare());
				DataNotification.Inst.SendDataChange(DataType.ROLE_KILL_LOGS);
			}
			if (onDemandUserListData.roleKilledByLog)
			{
				RoleKilledByLogs = userListData.roleKilledByLogs;
				RoleKilledByLogs.Sort(new RoleKilledByLogCompare());
				DataNotification.Inst.SendDataChange(DataType.ROLE_KILLED_BY_LOGS);
			}
			if (onDemandUserListData.armorMemory)
			{
				ArmorMemorys = userListData.armorMemorys;
				ArmorMemorys.Sort(new ArmorMemoryCompare());
				DataNotification.Inst.SendDataChange(DataType.ARMOR_MEMORYS);
			}
			if (onDemandUserListData.barbarianGoods)
			{
				BarbarianGoodss = userListData.barbarianGoodss;
				BarbarianGoodss.Sort(new BarbarianGoodsCompare());
				DataNotification.Inst.SendDataChange(DataType.BARBARIAN_GOODSS);
			}
			if (onDemandUserListData.userBlacklist)
			{
				UserBlacklists = userListData.userBlacklists;
				UserBlacklists.Sort(new UserBlacklistCompare());
				DataNotification.Inst.SendDataChange(DataType.USER_BLACKLISTS);
			}
			if (onDemandUserListData.bookmark)
			{
				Bookmarks = userListData.bookmarks;
				Bookmarks.Sort(new BookmarkCompare());
				DataNotification.Inst.SendDataChange(DataType.BOOKMARKS);
			}
			// As in every block above, the list is sorted before its DataType notification, so
			// listeners and UserOfficerApplyById both see ordered data.
			if (onDemandUserListData.userOfficerApply)
			{
				UserOfficerApplys = userListData.userOfficerApplys;
				UserOfficerApplys.Sort(new UserOfficerApplyCompare());
				DataNotification.Inst.SendDataChange(DataType.USER_OFFICER_APPLYS);
			}
		}
		
		public void OnDemand(OnDemandUnionListData onDemandUnionListData, UnionListData unionListData)
		{
		}
		
		public void OnDemand(OnDemandCustomListData onDemandCustomListData, CustomListData customListData)
		{
		}


		/// <summary>
		/// Finds a Building by id with a binary search over Buildings, which takes O(log n)
		/// comparisons instead of a linear scan. It returns null when nothing matches, so callers
		/// must check the result before using it.
		/// </summary>
		public Building BuildingById(int id)
		{
			// The probe carries only the id. BuildingCompare decides the ordering, so only the
			// fields it compares affect where the search lands.
			Building tm = new Building() { id = id };
			// On a hit, BinarySearch returns the index of the match. On a miss, it returns the
			// bitwise complement of the position where the probe would be inserted, which is
			// negative. With three entries and a miss that would insert at position 2, pos is ~2 =
			// -3. An empty list gives ~0 = -1.
			int pos = Buildings.BinarySearch(tm, new BuildingCompare());
			// Any negative pos means no match, so the method falls through to null. A non-negative
			// pos is an index inside the list.
			if (pos >= 0 && pos < Buildings.Count)
			{
				// If several entries compare equal to the probe, BinarySearch returns whichever
				// one it lands on, not necessarily the first of them.
				return Buildings[pos];
			}
			// If Buildings itself were null, the BinarySearch call above would throw before
			// reaching this line, so null here means a miss.
			return null;
		}

		/// <summary>
		/// Same search pattern as BuildingById. ResourceProduces must be kept ordered by
		/// ResourceProduceCompare for a hit to be found.
		/// </summary>
		public ResourceProduce ResourceProduceById(int id)
		{
			ResourceProduce tm = new ResourceProduce() { id = id };
			int pos = ResourceProduces.BinarySearch(tm, new ResourceProduceCompare());
			if (pos >= 0 && pos < ResourceProduces.Count)
			{
				return ResourceProduces[pos];
			}
			return null;
		}

		/// <summary>
		/// Returns the Soldier at the index BinarySearch reports, or null when the result is
		/// negative.
		/// </summary>
		public Soldier SoldierById(int id)
		{
			Soldier tm = new Soldier() { id = id };
			int pos = Soldiers.BinarySearch(tm, new SoldierCompare());
			if (pos >= 0 && pos < Soldiers.Count)
			{
				return Soldiers[pos];
			}
			return null;
		}

		public SoldierRecruit SoldierRecruitById(int id)
		{
			SoldierRecruit tm = new SoldierRecruit() { id = id };
			int pos = SoldierRecruits.BinarySearch(tm, new SoldierRecruitCompare());
			if (pos >= 0 && pos < SoldierRecruits.Count)
			{
				return SoldierRecruits[pos];
			}
			return null;
		}

		/// <summary>
		/// OnDemand reassigns and re-sorts CityAppearances when the cityAppearance flag is set, so
		/// this lookup sees the new list as soon as that call returns.
		/// </summary>
		public CityAppearance CityAppearanceById(int id)
		{
			CityAppearance tm = new CityAppearance() { id = id };
			int pos = CityAppearances.BinarySearch(tm, new CityAppearanceCompare());
			if (pos >= 0 && pos < CityAppearances.Count)
			{
				return CityAppearances[pos];
			}
			return null;
		}

		public CityOfficer CityOfficerById(int id)
		{
			CityOfficer tm = new CityOfficer() { id = id };
			int pos = CityOfficers.BinarySearch(tm, new CityOfficerCompare());
			if (pos >= 0 && pos < CityOfficers.Count)
			{
				return CityOfficers[pos];
			}
			return null;
		}

		/// <summary>
		/// The list searched is Goodss, sorted by GoodsCompare; an unsorted Goodss can miss entries
		/// that are present.
		/// </summary>
		public Goods GoodsById(int id)
		{
			Goods tm = new Goods() { id = id };
			int pos = Goodss.BinarySearch(tm, new GoodsCompare());
			if (pos >= 0 && pos < Goodss.Count)
			{
				return Goodss[pos];
			}
			return null;
		}

		public Hero HeroById(int id)
		{
			Hero tm = new Hero() { id = id };
			int pos = Heros.BinarySearch(tm, new HeroCompare());
			if (pos >= 0 && pos < Heros.Count)
			{
				return Heros[pos];
			}
			return null;
		}

		public Technology TechnologyById(int id)
		{
			Technology tm = new Technology() { id = id };
			int pos = Technologys.BinarySearch(tm, new TechnologyCompare());
			if (pos >= 0 && pos < Technologys.Count)
			{
				return Technologys[pos];
			}
			return null;
		}

		public HeroFragment HeroFragmentById(int id)
		{
			HeroFragment tm = new HeroFragment() { id = id };
			int pos = HeroFragments.BinarySearch(tm, new HeroFragmentCompare());
			if (pos >= 0 && pos < HeroFragments.Count)
			{
				return HeroFragments[pos];
			}
			return null;
		}

		public Armor ArmorById(int id)
		{
			Armor tm = new Armor() { id = id };
			int pos = Armors.BinarySearch(tm, new ArmorCompare());
			if (pos >= 0 && pos < Armors.Count)
			{
				return Armors[pos];
			}
			return null;
		}

		/// <summary>
		/// OnDemand replaces Gems under the gem flag. A lookup made before that call searches
		/// whatever list was held before.
		/// </summary>
		public Gem GemById(int id)
		{
			Gem tm = new Gem() { id = id };
			int pos = Gems.BinarySearch(tm, new GemCompare());
			if (pos >= 0 && pos < Gems.Count)
			{
				return Gems[pos];
			}
			return null;
		}

		public Material MaterialById(int id)
		{
			Material tm = new Material() { id = id };
			int pos = Materials.BinarySearch(tm, new MaterialCompare());
			if (pos >= 0 && pos < Materials.Count)
			{
				return Materials[pos];
			}
			return null;
		}

		public Dragon DragonById(int id)
		{
			Dragon tm = new Dragon() { id = id };
			int pos = Dragons.BinarySearch(tm, new DragonCompare());
			if (pos >= 0 && pos < Dragons.Count)
			{
				return Dragons[pos];
			}
			return null;
		}

		public SoldierHeal SoldierHealById(int id)
		{
			SoldierHeal tm = new SoldierHeal() { id = id };
			int pos = SoldierHeals.BinarySearch(tm, new SoldierHealCompare());
			if (pos >= 0 && pos < SoldierHeals.Count)
			{
				return SoldierHeals[pos];
			}
			return null;
		}

		public TreasureFragment TreasureFragmentById(int id)
		{
			TreasureFragment tm = new TreasureFragment() { id = id };
			int pos = TreasureFragments.BinarySearch(tm, new TreasureFragmentCompare());
			if (pos >= 0 && pos < TreasureFragments.Count)
			{
				return TreasureFragments[pos];
			}
			return null;
		}

		public Treasure TreasureById(int id)
		{
			Treasure tm = new Treasure() { id = id };
			int pos = Treasures.BinarySearch(tm, new TreasureCompare());
			if (pos >= 0 && pos < Treasures.Count)
			{
				return Treasures[pos];
			}
			return null;
		}

		/// <summary>
		/// OnDemand fills TreasureLogs under the treasureLog flag and sorts it with the same
		/// TreasureLogCompare used here.
		/// </summary>
		public TreasureLog TreasureLogById(int id)
		{
			TreasureLog tm = new TreasureLog() { id = id };
			int pos = TreasureLogs.BinarySearch(tm, new TreasureLogCompare());
			if (pos >= 0 && pos < TreasureLogs.Count)
			{
				return TreasureLogs[pos];
			}
			return null;
		}

		public UserBuff UserBuffById(int id)
		{
			UserBuff tm = new UserBuff() { id = id };
			int pos = UserBuffs.BinarySearch(tm, new UserBuffCompare());
			if (pos >= 0 && pos < UserBuffs.Count)
			{
				return UserBuffs[pos];
			}
			return null;
		}

		public UserBuffTemporary UserBuffTemporaryById(int id)
		{
			UserBuffTemporary tm = new UserBuffTemporary() { id = id };
			int pos = UserBuffTemporarys.BinarySearch(tm, new UserBuffTemporaryCompare());
			if (pos >= 0 && pos < UserBuffTemporarys.Count)
			{
				return UserBuffTemporarys[pos];
			}
			return null;
		}

		public UserLeaderBuff UserLeaderBuffById(int id)
		{
			UserLeaderBuff tm = new UserLeaderBuff() { id = id };
			int pos = UserLeaderBuffs.BinarySearch(tm, new UserLeaderBuffCompare());
			if (pos >= 0 && pos < UserLeaderBuffs.Count)
			{
				return UserLeaderBuffs[pos];
			}
			return null;
		}

		public Market MarketById(int id)
		{
			Market tm = new Market() { id = id };
			int pos = Markets.BinarySearch(tm, new MarketCompare());
			if (pos >= 0 && pos < Markets.Count)
			{
				return Markets[pos];
			}
			return null;
		}

		public AdvanceMarket AdvanceMarketById(int id)
		{
			AdvanceMarket tm = new AdvanceMarket() { id = id };
			int pos = AdvanceMarkets.BinarySearch(tm, new AdvanceMarketCompare());
			if (pos >= 0 && pos < AdvanceMarkets.Count)
			{
				return AdvanceMarkets[pos];
			}
			return null;
		}

		/// <summary>
		/// DragonSkills is replaced only by the dragonSkill branch of OnDemand and sorted there
		/// with DragonSkillCompare.
		/// </summary>
		public DragonSkill DragonSkillById(int id)
		{
			DragonSkill tm = new DragonSkill() { id = id };
			int pos = DragonSkills.BinarySearch(tm, new DragonSkillCompare());
			if (pos >= 0 && pos < DragonSkills.Count)
			{
				return DragonSkills[pos];
			}
			return null;
		}

		public Prisoner PrisonerById(int id)
		{
			Prisoner tm = new Prisoner() { id = id };
			int pos = Prisoners.BinarySearch(tm, new PrisonerCompare());
			if (pos >= 0 && pos < Prisoners.Count)
			{
				return Prisoners[pos];
			}
			return null;
		}

		/// <summary>
		/// GoodsShopLogs comes from OnDemand under the goodsShopLog flag; a miss returns null
		/// rather than throwing.
		/// </summary>
		public GoodsShopLog GoodsShopLogById(int id)
		{
			GoodsShopLog tm = new GoodsShopLog() { id = id };
			int pos = GoodsShopLogs.BinarySearch(tm, new GoodsShopLogCompare());
			if (pos >= 0 && pos < GoodsShopLogs.Count)
			{
				return GoodsShopLogs[pos];
			}
			return null;
		}

		/// <summary>
		/// RoleKillLogs is replaced and sorted by OnDemand under the roleKillLog flag before it is
		/// searched here.
		/// </summary>
		public RoleKillLog RoleKillLogById(int id)
		{
			RoleKillLog tm = new RoleKillLog() { id = id };
			int pos = RoleKillLogs.BinarySearch(tm, new RoleKillLogCompare());
			if (pos >= 0 && pos < RoleKillLogs.Count)
			{
				return RoleKillLogs[pos];
			}
			return null;
		}

		/// <summary>
		/// RoleKilledByLogs follows the roleKilledByLog flag of OnDemand and is kept ordered by
		/// RoleKilledByLogCompare.
		/// </summary>
		public RoleKilledByLog RoleKilledByLogById(int id)
		{
			RoleKilledByLog tm = new RoleKilledByLog() { id = id };
			int pos = RoleKilledByLogs.BinarySearch(tm, new RoleKilledByLogCompare());
			if (pos >= 0 && pos < RoleKilledByLogs.Count)
			{
				return RoleKilledByLogs[pos];
			}
			return null;
		}

		/// <summary>
		/// ArmorMemorys is loaded by OnDemand under the armorMemory flag; the search needs that
		/// sort by ArmorMemoryCompare.
		/// </summary>
		public ArmorMemory ArmorMemoryById(int id)
		{
			ArmorMemory tm = new ArmorMemory() { id = id };
			int pos = ArmorMemorys.BinarySearch(tm, new ArmorMemoryCompare());
			if (pos >= 0 && pos < ArmorMemorys.Count)
			{
				return ArmorMemorys[pos];
			}
			return null;
		}

		public Troops TroopsById(int id)
		{
			Troops tm = new Troops() { id = id };
			int pos = Troopss.BinarySearch(tm, new TroopsCompare());
			if (pos >= 0 && pos < Troopss.Count)
			{
				return Troopss[pos];
			}
			return null;
		}

		/// <summary>
		/// UserTaskStatisticss must stay sorted by UserTaskStatisticsCompare for this search to
		/// find stored entries.
		/// </summary>
		public UserTaskStatistics UserTaskStatisticsById(int id)
		{
			UserTaskStatistics tm = new UserTaskStatistics() { id = id };
			int pos = UserTaskStatisticss.BinarySearch(tm, new UserTaskStatisticsCompare());
			if (pos >= 0 && pos < UserTaskStatisticss.Count)
			{
				return UserTaskStatisticss[pos];
			}
			return null;
		}

		public Talent TalentById(int id)
		{
			Talent tm = new Talent() { id = id };
			int pos = Talents.BinarySearch(tm, new TalentCompare());
			if (pos >= 0 && pos < Talents.Count)
			{
				return Talents[pos];
			}
			return null;
		}

		public TalentMemory TalentMemoryById(int id)
		{
			TalentMemory tm = new TalentMemory() { id = id };
			int pos = TalentMemorys.BinarySearch(tm, new TalentMemoryCompare());
			if (pos >= 0 && pos < TalentMemorys.Count)
			{
				return TalentMemorys[pos];
			}
			return null;
		}

		public TimeTask TimeTaskById(int id)
		{
			TimeTask tm = new TimeTask() { id = id };
			int pos = TimeTasks.BinarySearch(tm, new TimeTaskCompare());
			if (pos >= 0 && pos < TimeTasks.Count)
			{
				return TimeTasks[pos];
			}
			return null;
		}

		/// <summary>
		/// BarbarianGoodss is taken from userListData under the barbarianGoods flag and sorted
		/// there with BarbarianGoodsCompare.
		/// </summary>
		public BarbarianGoods BarbarianGoodsById(int id)
		{
			BarbarianGoods tm = new BarbarianGoods() { id = id };
			int pos = BarbarianGoodss.BinarySearch(tm, new BarbarianGoodsCompare());
			if (pos >= 0 && pos < BarbarianGoodss.Count)
			{
				return BarbarianGoodss[pos];
			}
			return null;
		}

		public TargetTroops TargetTroopsById(int id)
		{
			TargetTroops tm = new TargetTroops() { id = id };
			int pos = TargetTroopss.BinarySearch(tm, new TargetTroopsCompare());
			if (pos >= 0 && pos < TargetTroopss.Count)
			{
				return TargetTroopss[pos];
			}
			return null;
		}

		public Task TaskById(int id)
		{
			Task tm = new Task() { id = id };
			int pos = Tasks.BinarySearch(tm, new TaskCompare());
			if (pos >= 0 && pos < Tasks.Count)
			{
				return Tasks[pos];
			}
			return null;
		}

		/// <summary>
		/// UserBlacklists is replaced by OnDemand under the userBlacklist flag; until then, this
		/// lookup searches the previously held list.
		/// </summary>
		public UserBlacklist UserBlacklistById(int id)
		{
			UserBlacklist tm = new UserBlacklist() { id = id };
			int pos = UserBlacklists.BinarySearch(tm, new UserBlacklistCompare());
			if (pos >= 0 && pos < UserBlacklists.Count)
			{
				return UserBlacklists[pos];
			}
			return null;
		}

		/// <summary>
		/// Bookmarks is loaded under the bookmark flag and sorted with BookmarkCompare, the same
		/// comparer the search uses.
		/// </summary>
		public Bookmark BookmarkById(int id)
		{
			Bookmark tm = new Bookmark() { id = id };
			int pos = Bookmarks.BinarySearch(tm, new BookmarkCompare());
			if (pos >= 0 && pos < Bookmarks.Count)
			{
				return Bookmarks[pos];
			}
			return null;
		}

		/// <summary>
		/// UserOfficerApplys follows the userOfficerApply flag of OnDemand; it is the last list
		/// that method fills.
		/// </summary>
		public UserOfficerApply UserOfficerApplyById(int id)
		{
			UserOfficerApply tm = new UserOfficerApply() { id = id };
			int pos = UserOfficerApplys.BinarySearch(tm, new UserOfficerApplyCompare());
			if (pos >= 0 && pos < UserOfficerApplys.Count)
			{
				return UserOfficerApplys[pos];
			}
			return null;
		}

		/// <summary>
		/// UserPointEvents must stay ordered by UserPointEventCompare; an empty list returns null.
		/// </summary>
		public UserPointEvent UserPointEventById(int id)
		{
			UserPointEvent tm = new UserPointEvent() { id = id };
			int pos = UserPointEvents.BinarySearch(tm, new UserPointEventCompare());
			if (pos >= 0 && pos < UserPointEvents.Count)
			{
				return UserPointEvents[pos];
			}
			return null;
		}

		public BattalionSaver BattalionSaverById(int id)
		{
			BattalionSaver tm = new BattalionSaver() { id = id };
			int pos = BattalionSavers.BinarySearch(tm, new BattalionSaverCompare());
			if (pos >= 0 && pos < BattalionSavers.Count)
			{
				return BattalionSavers[pos];
			}
			return null;
		}

		public UserVassalTitle UserVassalTitleById(int id)
		{
			UserVassalTitle tm = new UserVassalTitle() { id = id };
			int pos = UserVassalTitles.BinarySearch(tm, new UserVassalTitleCompare());
			if (pos >= 0 && pos < UserVassalTitles.Count)
			{
				return UserVassalTitles[pos];
			}
			return null;
		}

		public UserUnionGift UserUnionGiftById(int id)
		{
			UserUnionGift tm = new UserUnionGift() { id = id };
			int pos = UserUnionGifts.BinarySearch(tm, new UserUnionGiftCompare());
			if (pos >= 0 && pos < UserUnionGifts.Count)
			{
				return UserUnionGifts[pos];
			}
			return null;
		}

		/// <summary>
		/// A miss returns null.
		/// </summary>
		public NotificationDisabled NotificationDisabledById(int id)
		{
			NotificationDisabled tm = new NotificationDisabled() { id = id };
			int pos = NotificationDisableds.BinarySearch(tm, new NotificationDisabledCompare());
			if (pos >= 0 && pos < NotificationDisableds.Count)
			{
				return NotificationDisableds[pos];
			}
			return null;
		}

		public EventAwardLog EventAwardLogById(int id)
		{
			EventAwardLog tm = new EventAwardLog() { id = id };
			int pos = EventAwardLogs.BinarySearch(tm, new EventAwardLogCompare());
			if (pos >= 0 && pos < EventAwardLogs.Count)
			{
				return EventAwardLogs[pos];
			}
			return null;
		}

		public Guide GuideById(int id)
		{
			Guide tm = new Guide() { id = id };
			int pos = Guides.BinarySearch(tm, new GuideCompare());
			if (pos >= 0 && pos < Guides.Count)
			{
				return Guides[pos];
			}
			return null;
		}

		/// <summary>
		/// UnionPrivileges is replaced by Init(UnionListData) only when the message carries it, and
		/// is sorted there with UnionPrivilegeCompare.
		/// </summary>
		public UnionPrivilege UnionPrivilegeById(int id)
		{
			UnionPrivilege tm = new UnionPrivilege() { id = id };
			int pos = UnionPrivileges.BinarySearch(tm, new UnionPrivilegeCompare());
			if (pos >= 0 && pos < UnionPrivileges.Count)
			{
				return UnionPrivileges[pos];
			}
			return null;
		}

		/// <summary>
		/// RallyTasks is sorted by RallyTaskCompare in Init before the RALLY_TASKS notification, so
		/// searches from listeners work.
		/// </summary>
		public RallyTask RallyTaskById(int id)
		{
			RallyTask tm = new RallyTask() { id = id };
			int pos = RallyTasks.BinarySearch(tm, new RallyTaskCompare());
			if (pos >= 0 && pos < RallyTasks.Count)
			{
				return RallyTasks[pos];
			}
			return null;
		}

		/// <summary>
		/// Init(UnionListData) replaces UnionApplys whole and sorts it, so a lookup after a new
		/// message never sees entries from the old list.
		/// </summary>
		public UnionApply UnionApplyById(int id)
		{
			UnionApply tm = new UnionApply() { id = id };
			int pos = UnionApplys.BinarySearch(tm, new UnionApplyCompare());
			if (pos >= 0 && pos < UnionApplys.Count)
			{
				return UnionApplys[pos];
			}
			return null;
		}

		/// <summary>
		/// Init(UnionListData) sorts UnionTechnologys with UnionTechnologyCompare, matching the
		/// comparer passed to the search here.
		/// </summary>
		public UnionTechnology UnionTechnologyById(int id)
		{
			UnionTechnology tm = new UnionTechnology() { id = id };
			int pos = UnionTechnologys.BinarySearch(tm, new UnionTechnologyCompare());
			if (pos >= 0 && pos < UnionTechnologys.Count)
			{
				return UnionTechnologys[pos];
			}
			return null;
		}

		/// <summary>
		/// UnionHelps keeps its previous contents when a union message omits it, so this lookup can
		/// still hit older entries.
		/// </summary>
		public UnionHelp UnionHelpById(int id)
		{
			UnionHelp tm = new UnionHelp() { id = id };
			int pos = UnionHelps.BinarySearch(tm, new UnionHelpCompare());
			if (pos >= 0 && pos < UnionHelps.Count)
			{
				return UnionHelps[pos];
			}
			return null;
		}

		/// <summary>
		/// Init(UnionListData) keeps ResourceNeeds ordered; a miss returns null.
		/// </summary>
		public ResourceNeed ResourceNeedById(int id)
		{
			ResourceNeed tm = new ResourceNeed() { id = id };
			int pos = ResourceNeeds.BinarySearch(tm, new ResourceNeedCompare());
			if (pos >= 0 && pos < ResourceNeeds.Count)
			{
				return ResourceNeeds[pos];
			}
			return null;
		}

		/// <summary>
		/// Init(UnionListData) sorts ReinforceTasks before REINFORCE_TASKS is sent, so this search
		/// is reliable from that point on.
		/// </summary>
		public ReinforceTask ReinforceTaskById(int id)
		{
			ReinforceTask tm = new ReinforceTask() { id = id };
			int pos = ReinforceTasks.BinarySearch(tm, new ReinforceTaskCompare());
			if (pos >= 0 && pos < ReinforceTasks.Count)
			{
				return ReinforceTasks[pos];
			}
			return null;
		}

		/// <summary>
		/// Vortexs is filled and sorted by Init(UnionListData) under a null check on the vortexs
		/// field.
		/// </summary>
		public Vortex VortexById(int id)
		{
			Vortex tm = new Vortex() { id = id };
			int pos = Vortexs.BinarySearch(tm, new VortexCompare());
			if (pos >= 0 && pos < Vortexs.Count)
			{
				return Vortexs[pos];
			}
			return null;
		}

		/// <summary>
		/// UnionTerritorys is the last list Init(UnionListData) assigns and sorts; like every
		/// lookup here, this one returns null on any negative search result.
		/// </summary>
		public UnionTerritory UnionTerritoryById(int id)
		{
			UnionTerritory tm = new UnionTerritory() { id = id };
			int pos = UnionTerritorys.BinarySearch(tm, new UnionTerritoryCompare());
			if (pos >= 0 && pos < UnionTerritorys.Count)
			{
				return UnionTerritorys[pos];
			}
			return null;
		}
	}
}
