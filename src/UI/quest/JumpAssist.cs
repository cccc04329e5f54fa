/*
 * Turns a quest task into a navigation action: opening a UI view, moving the city camera to a
 * building, or going to the world map. TaskJump tests the task id first, then the finish hash by
 * equality, then by membership in config hash sets. Only the first matching branch runs, and a
 * task that matches nothing does nothing. To pick a building it uses three selectors over
 * Data.Inst building lists, and CheckBuildingTimeTick then decides whether the chosen building is
 * already busy. Many branches also store a context type in LocalCache.Inst.UIContextParams after
 * the jump, and AdvRewardData and AnimateRecord are plain data holders.
 */
using System.Collections.Generic;
using config;
using data;
using manager;
using nornera.proto;
using UI.hero;
using UI.union;

namespace UI.quest
{
	/**
	 * integrates jump links.
	 * JumpAssister is responsible for gathering jump (game resources, target location and 
	 * etc.). 
	 */
	public class JumpAssist
	{
		/// <summary>
		/// Created on the first read of Inst; the private constructor stops other code from making
		/// further instances.
		/// </summary>
		private static JumpAssist _instance;

		private JumpAssist()
		{
		}

		public static JumpAssist Inst {
			get {
				if (_instance == null) {
					_instance = new JumpAssist();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Returns the highest-level building with this bid, or null when the list is empty. The
		/// strict &lt; keeps the earliest of equal levels, so levels 3, 5, 5 yield the first
		/// level-5 building.
		/// </summary>
		private nornera.proto.Building SelectABuilding(string bid)
		{
			List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
			nornera.proto.Building targetBuilding = null;
			foreach (nornera.proto.Building building in buildings) {
				if (targetBuilding == null) {
					targetBuilding = building;
				} else if (targetBuilding.level < building.level) {
					targetBuilding = building;
				}
			}
			return targetBuilding;
		}

		/// <summary>
		/// The first pass picks the highest-level STATE_NORMAL building. Only when none exists does
		/// the second pass run, returning the first upgrading building (in list order, not by
		/// level) whose remaining time is at most GetBuildingFreeTime(), provided that value is
		/// positive. With a free time of 300, 200 seconds left qualifies and 400 does not.
		/// </summary>
		private nornera.proto.Building SelectAIdleBuilding(string bid)
		{
			List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
			nornera.proto.Building targetBuilding = null;
			foreach (nornera.proto.Building building in buildings) {
				if (building.state == nornera.proto.Building.BuildingState.STATE_NORMAL) {
					if (targetBuilding == null) {
						targetBuilding = building;
					} else if (targetBuilding.level < building.level) {
						targetBuilding = building;
					}
				}
			}
			if (targetBuilding != null) {
				return targetBuilding;
			}
			foreach (nornera.proto.Building building in buildings) {
				if (building.state == nornera.proto.Building.BuildingState.STATE_UPGRADING) {
					// If stateEndTime has already passed, this is negative and still passes the <=
					// test.
					int upgradeLeftTime = building.stateEndTime - GameUtils.NowUTC();
					int upgradeBuildingFreeTime = BuildingCommon.Inst.GetBuildingFreeTime ();
					if (upgradeBuildingFreeTime > 0 && upgradeLeftTime <= upgradeBuildingFreeTime) {
						targetBuilding = building;
						break;
					}
				}
			}
			return targetBuilding;
		}

		/// <summary>
		/// Returns false when the building type has running work and true otherwise, including for
		/// any bid not listed here. Only the barracks check filters by buildingId; the hospital,
		/// academy and blacksmith checks look at every heal, technology or armor record, so any one
		/// in progress marks the building busy.
		/// </summary>
		private bool CheckBuildingTimeTick(string bid, int buildingId)
		{
			int nowTime = GameUtils.NowUTC ();
			if (bid == Config.Inst.BuildingIds.BarracksId) {
				foreach (SoldierRecruit soldierRecruit in Data.Inst.SoldierRecruits) {
					if (soldierRecruit.buildingId == buildingId) {
						if (soldierRecruit.stateEndTime > nowTime) {
							return false;
						}
					}
				}
			} else if (bid == Config.Inst.BuildingIds.HospitalId) {
				foreach (SoldierHeal soldierHeal in Data.Inst.SoldierHeals) {
					if (soldierHeal.stateEndTime > nowTime) {
						return false;
					}
				}
			} else if (bid == Config.Inst.BuildingIds.AcademyId) {
				foreach (nornera.proto.Technology technology in Data.Inst.Technologys) {
					if (technology.state == nornera.proto.Technology.TechnologyState.STATE_UPGRADING) {
						return false;
					}
				}
			} else if (bid == Config.Inst.BuildingIds.BlacksmithId) {
				foreach (nornera.proto.Armor armor in Data.Inst.Armors) {
					if (armor.state == nornera.proto.Armor.ArmorState.STATE_FORGING) {
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// recruitMap marks each barracks that has a recruit record: 0 means recruiting is still
		/// running and 1 means it has finished. Dictionary.Add throws on a repeated buildingId, so
		/// the loop expects at most one record per building.
		/// </summary>
		private nornera.proto.Building SelectIdleBarracks()
		{
			int nowTime = GameUtils.NowUTC ();
			string bid = Config.Inst.BuildingIds.BarracksId;
			Dictionary<int, int> recruitMap = new Dictionary<int, int> ();
			foreach (SoldierRecruit soldierRecruit in Data.Inst.SoldierRecruits) {
				if (soldierRecruit.stateEndTime > nowTime) {
					recruitMap.Add(soldierRecruit.buildingId, 0);
				} else {
					recruitMap.Add(soldierRecruit.buildingId, 1);
				}
			}
			List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
			foreach (nornera.proto.Building building in buildings) {
				// First choice is a normal barracks whose recruit has finished.
				if (building.state == nornera.proto.Building.BuildingState.STATE_NORMAL && recruitMap.ContainsKey(building.id) && recruitMap[building.id] == 1) {
					return building;
				}
			}
			foreach (nornera.proto.Building building in buildings) {
				// Second choice is a normal barracks with no recruit record.
				if (building.state == nornera.proto.Building.BuildingState.STATE_NORMAL && !recruitMap.ContainsKey(building.id)) {
					return building;
				}
			}
			foreach (nornera.proto.Building building in buildings) {
				// Last choice is an upgrading barracks with no recruit record, using the same
				// free-time test as SelectAIdleBuilding. Otherwise the method returns null.
				if (building.state == nornera.proto.Building.BuildingState.STATE_UPGRADING && !recruitMap.ContainsKey(building.id)) {
					int upgradeLeftTime = building.stateEndTime - GameUtils.NowUTC ();
					int upgradeBuildingFreeTime = BuildingCommon.Inst.GetBuildingFreeTime ();
					if (upgradeBuildingFreeTime > 0 && upgradeLeftTime <= upgradeBuildingFreeTime) {
						return building;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Branch order matters. A task matching RenameId, GoToMapId or BeUnionMemberId by id is
		/// handled before its finish hash is looked at, and the set-membership checks at the end
		/// are reached only if no equality test matched.
		/// </summary>
		public void TaskJump(config.Task ct)
		{
			string finishHash = ct.FinishHash;

			if (ct.Id == Config.Inst.TaskIds.RenameId) {
				// jump: set user name.
				UICommon.Inst.ShowRenameView(true);
			} else if (ct.Id == Config.Inst.TaskIds.GoToMapId) {
				// Triggers the map guide immediately through a notification rather than switching
				// scenes here.
				GameNotification.Inst.SendNotifiaction(NotificationType.CHECK_TRIGGER_GUIDE, new Params() { { "guideId", GuideDataRepo.TRIG_GUIDE_MAP_ID }, {"trigImmediately", true} });
			} else if (ct.Id == Config.Inst.TaskIds.BeUnionMemberId) {
				UIManager.Inst.OpenFull<UnionGuideView>();
			} else if (finishHash == Config.Inst.TaskFinishHashIds.UserLevelId) {
                UIManager.Inst.OpenFull<role.MainRoleView>();
			} else if (finishHash == Config.Inst.TaskFinishHashIds.HuntTimesId ||
					   finishHash == Config.Inst.TaskFinishHashIds.KilledMonsterId ||
					   finishHash == Config.Inst.TaskFinishHashIds.ScoutPlayerId ||
					   finishHash == Config.Inst.TaskFinishHashIds.AttackPlayerId ||
					   finishHash == Config.Inst.TaskFinishHashIds.AttackBarbarianId ||
					   finishHash == Config.Inst.TaskFinishHashIds.CollectResourceId ||
					   finishHash == Config.Inst.TaskFinishHashIds.ScoutBarbarianId) {
				// Switches to the map only when no world scene logic is found; if the world scene
				// is already present, the branch does nothing.
				WorldSceneLogic worldSceneLogic = ObjectUtils.WorldSceneLogic();
				if (worldSceneLogic == null) {
					UICommon.Inst.GotoMap(-1);
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.OpenBarbarianGoodsId) {
				// Branches that need the city scene do nothing when CitySceneLogic() returns null.
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					citySceneLogic.GotoStaticBuild(Config.Inst.BuildingIds.RelicId);
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.HealSoldierId) {
				string bid = Config.Inst.BuildingIds.HospitalId;
				nornera.proto.Building targetBuilding = SelectABuilding(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (targetBuilding != null && citySceneLogic != null) {
					citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					// The context is set only when the jump actually happened, after GotoBuild.
					LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.HEALING} };
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.AfkHeroSoulId) {
				// Here the context is stored before GotoChallenge is called.
				LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.GET_AFK_AWARD} };
				UICommon.Inst.GotoChallenge(true);
			} else if (finishHash == Config.Inst.TaskFinishHashIds.HeroNumberId ||
					   finishHash == Config.Inst.TaskFinishHashIds.HeroStarId ||
					   finishHash == Config.Inst.TaskFinishHashIds.HeroQualityId) {
				UIManager.Inst.OpenWindow<HeroView>();
			} else if (finishHash == Config.Inst.TaskFinishHashIds.ForgeQualityId ||
					   finishHash == Config.Inst.TaskFinishHashIds.ForgeLevelId ||
					   finishHash == Config.Inst.TaskFinishHashIds.FuseGemId) {
				string bid = Config.Inst.BuildingIds.BlacksmithId;
				nornera.proto.Building targetBuilding = SelectABuilding(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (targetBuilding != null && citySceneLogic != null) {
					citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					if (finishHash == Config.Inst.TaskFinishHashIds.FuseGemId) {
						LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.UPGRADE_ARMOR_OR_FUSE_GEM} };
					} else {
						LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.FORGE_ARMOR} };
					}
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.DragonNumberId) {
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					citySceneLogic.GotoStaticBuild(Config.Inst.BuildingIds.DragonCaveId);
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.CallHeroId) {
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					citySceneLogic.GotoStaticBuild(Config.Inst.BuildingIds.SummonId);
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.GetResourceId) {
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					// Food is the default, so a sub-field matching none of the five resource ids
					// still goes to a food building.
					string bid = Config.Inst.BuildingIds.ResourceFoodId;
					if (ct.FinishHashSubField == Config.Inst.ResourceIds.FoodId) {
						bid = Config.Inst.BuildingIds.ResourceFoodId;
					} else if (ct.FinishHashSubField == Config.Inst.ResourceIds.WoodId) {
						bid = Config.Inst.BuildingIds.ResourceWoodId;
					} else if (ct.FinishHashSubField == Config.Inst.ResourceIds.RockId) {
						bid = Config.Inst.BuildingIds.ResourceRockId;
					} else if (ct.FinishHashSubField == Config.Inst.ResourceIds.IronId) {
						bid = Config.Inst.BuildingIds.ResourceIronId;
					} else if (ct.FinishHashSubField == Config.Inst.ResourceIds.CrystalId) {
						bid = Config.Inst.BuildingIds.ResourceCrystalId;
					}
					nornera.proto.Building targetBuilding = SelectABuilding(bid);
					if (targetBuilding != null) {
						citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					}
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.TransportResourceId) {
				string bid = Config.Inst.BuildingIds.EmbassyId;
				nornera.proto.Building targetBuilding = SelectABuilding(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (targetBuilding != null && citySceneLogic != null) {
					citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.TRANSPORT} };
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.InteriorTimeTaskId) {
				// Tab 1 of the quest view; the union branch below uses tab 2.
				UIManager.Inst.OpenFull<MainQuestView>(new Params() { {"tab",1} });
			} else if (finishHash == Config.Inst.TaskFinishHashIds.UnionTimeTaskId) {
				// A unionId of 0 is taken as having no union, so the player is sent to the union
				// guide instead of the union task tab.
				if (Data.Inst.User.unionId == 0) {
					UIManager.Inst.OpenFull<UnionGuideView>();
				} else {
					UIManager.Inst.OpenFull<MainQuestView>(new Params() { {"tab",2} });
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.FuseTreasureId ||
					   finishHash == Config.Inst.TaskFinishHashIds.DigTreasureId) {
				string bid = Config.Inst.BuildingIds.WarehouseId;
				nornera.proto.Building targetBuilding = SelectABuilding(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (targetBuilding != null && citySceneLogic != null) {
					citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.FUSE_OR_DIGG_TREASURE} };
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.DonationId) {
				UIManager.Inst.OpenWindow<UI.union.UnionHomeView>();
			} else if (finishHash == Config.Inst.TaskFinishHashIds.AppointPositionId) {
				string bid = Config.Inst.BuildingIds.CastleId;
				nornera.proto.Building targetBuilding = SelectABuilding(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (targetBuilding != null && citySceneLogic != null) {
					citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
					LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.APPOINT_HERO} };
				}
			} else if (finishHash == Config.Inst.TaskFinishHashIds.BuildingsId) {
				// The sub-field is the bid and FinishValue the number required. Nothing happens
				// once that many already exist. For example, with 2 required and 1 built, the
				// camera goes to a new-build slot.
				string bid = ct.FinishHashSubField;
				int count = ct.FinishValue;
				List<nornera.proto.Building> buildings = Data.Inst.GetBuildingsByBid(bid);
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null && buildings.Count < count) {
					int requireCastleLevel = BuildingCommon.Inst.CastleLevelLimitBuild(bid);
					int castleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
					// A non-positive requirement counts as no castle limit. With a requirement of
					// 10 and a castle at level 8, the flagged GotoBuild is used and the no-land
					// tip is shown.
					if (requireCastleLevel > 0 && castleLevel < requireCastleLevel) {
						citySceneLogic.GotoBuild(0, bid, 0, true);
						GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_buildWithoutLand), GameTips.TIPSICON.ALERT);
					} else {
						citySceneLogic.GotoBuild(0, bid, 0);
					}
				}
			} else if (Config.Inst.BuildingHash.Contains(ct.FinishHash)) {
				// The finish hash itself is the bid.
				string bid = ct.FinishHash;
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					// A FinishValue of 1 goes to build a new one (level 0, id 0). Higher values
					// target an existing building for upgrading.
					if (ct.FinishValue == 1) {
						citySceneLogic.GotoBuild(0, bid, 0);
					} else {
						nornera.proto.Building targetBuilding = SelectAIdleBuilding(bid);
						if (targetBuilding != null) {
							if (CheckBuildingTimeTick(bid, targetBuilding.id)) {
								citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
								LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.UPGRADE_BUILDING}, {"value", new ContextValue(ct.FinishHash)} };
							} else {
								citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id, true);
								GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_buildInWork), GameTips.TIPSICON.ALERT);
							}
						} else {
							// No idle building was found, so the highest-level one is shown with
							// the in-building tip. If none exists at all, the camera goes to build
							// one.
							nornera.proto.Building building = SelectABuilding(bid);
							if (building != null) {
								citySceneLogic.GotoBuild(building.level, building.bid, building.id, true);
								GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_buildInBuilding), GameTips.TIPSICON.ALERT);
							} else {
								citySceneLogic.GotoBuild(0, bid, 0);
							}
						}
					}
				}
			} else if (Config.Inst.TechnologyHash.Contains(ct.FinishHash)) {
				// The academy is chosen the same way as for buildings: idle if possible, with a
				// busy tip when research is running.
				string bid = Config.Inst.BuildingIds.AcademyId;
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					nornera.proto.Building targetBuilding = SelectAIdleBuilding(bid);
					if (targetBuilding != null) {
						if (CheckBuildingTimeTick(bid, targetBuilding.id)) {
							citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
							LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.UPGRADE_TECHNIC}, {"value", new ContextValue(ct.FinishHash)} };
						} else {
							citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id, true);
							GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_researchInWork), GameTips.TIPSICON.ALERT);
						}
					} else {
						nornera.proto.Building building = SelectABuilding(bid);
						if (building != null) {
							citySceneLogic.GotoBuild(building.level, building.bid, building.id, true);
						}
						// Shown even when no academy exists and no jump was made.
						GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_researchInBuilding), GameTips.TIPSICON.ALERT);
					}
				}
			} else if (Config.Inst.SoldierHash.Contains(ct.FinishHash)) {
				// Uses SelectIdleBarracks, so barracks with running recruits are skipped, not just
				// busy buildings.
				string bid = Config.Inst.BuildingIds.BarracksId;
				CitySceneLogic citySceneLogic = ObjectUtils.CitySceneLogic();
				if (citySceneLogic != null) {
					nornera.proto.Building targetBuilding = SelectIdleBarracks();
					if (targetBuilding != null) {
						citySceneLogic.GotoBuild(targetBuilding.level, targetBuilding.bid, targetBuilding.id);
						LocalCache.Inst.UIContextParams = new Params() { {"type", ContextType.TRAIN_SOLDIER}, {"value", new ContextValue(ct.FinishHash)} };
					} else {
						// When no barracks is free, the highest-level one is shown instead.
						nornera.proto.Building building = SelectABuilding(bid);
						if (building != null) {
							citySceneLogic.GotoBuild(building.level, building.bid, building.id, true);
							// Recruiting in progress there shows the in-work tip and returns
							// early, so the in-building tip below is not also shown.
							if (!CheckBuildingTimeTick(bid, building.id)) {
								GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_recruitInWork), GameTips.TIPSICON.ALERT);
								return;
							}
						}
						// Reached when the fallback barracks is not recruiting, or when no
						// barracks exists.
						GameTips.PlainTips(Locale.Text(LocaleKey.TaskJump_recruitInBuilding), GameTips.TIPSICON.ALERT);
					}
				}
			} else if (Config.Inst.ChallengeStageHash.Contains(ct.FinishHash)) {
				UICommon.Inst.GotoChallenge(true);
			} else if (Config.Inst.NobilityHash.Contains(ct.FinishHash)) {
				UIManager.Inst.OpenFull<UI.nobility.MainNobilityView>();
			}
		}
	}

	/// <summary>
	/// Pairs a type id with a count; the two-argument constructor takes the id first and the count
	/// second.
	/// </summary>
	public class AdvRewardData
	{
		public string typeId;
        public int count;

        public AdvRewardData()
        {
        }

        public AdvRewardData(string _id, int _count)
        {
            count = _count;
            typeId = _id;
        }
	}

	/// <summary>
	/// Mutable holder for a previous oldCdTaskCount and an initAnimation flag, which stay 0 and
	/// false until set, since the constructor assigns nothing.
	/// </summary>
	class AnimateRecord
	{
		public int oldCdTaskCount;
		public bool initAnimation;

		public AnimateRecord ()
		{
		}
	}
}
