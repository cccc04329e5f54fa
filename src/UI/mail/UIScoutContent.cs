/*
 * Renders a scout report inside a scrollable component, either from a mail response or from a
 * shared report. A single entry call stores the report and the watchtower level, fills the header,
 * then picks a controller page by success and map type and fills that page's sections. Each
 * section compares the watchtower level with a threshold table and shows the data ("show"), an
 * empty state ("none") or a locked tip ("hide"). The section builders read the shared report,
 * myLevel and unlockDic fields, so one of the two Init methods must run before any of them.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;
using nornera.proto;

namespace UI.mail
{
	/// <summary>
	/// Scout-report body; the sub-contents for barbarian, city, union castle and resource targets
	/// are selected through the scoutType controller.
	/// </summary>
	public class UIScoutContent : GComponent
	{
		public Controller scoutType;
		public Controller heroState;
		public UIImageInfoItem result;
		public GTextField heroTip;
		public GTextField heroNameTxt;
		public GList skillList;
		public UIHeroItem heroItem;
		public GLoader leaderFlag;
		public UIScoutBarbarianContent barbarianContent;
		public UIScoutCityContent cityContent;
		public GTextField shortMsg;
		public UIScoutUnionCastleContent unionCastleContent;
		public UIScoutMine mineContent;
		public GTextField PosNameTxt;
		public GRichTextField positionTxt;
		public GTextField newTips;
		public GTextField timeTxt;
		public const string URL = "ui://8r791umbja6p36";
		/// <summary>
		/// Minimum watchtower level per report section, built once by _init and read by every
		/// section builder.
		/// </summary>
		Dictionary<ScoutUnlock, int> unlockDic;
		/// <summary>
		/// Watchtower level taken from the report; every unlock check compares it against
		/// unlockDic.
		/// </summary>
		int myLevel;
		/// <summary>
		/// Report time used only when no mail is attached; zero means no time is shown.
		/// </summary>
		int reportTime;
		OutlineMail outLineMail;
		ScoutReport report;
		nornera.proto.LocationMessage _location;
		/// <summary>
		/// Keys of unlockDic; each value is a report section gated by watchtower level.
		/// </summary>
		private enum ScoutUnlock
		{
			RES,
			SOLIDER,
			HERO_LEADER,
			WALL,
			REINFORCE_PLAYER,
			DRAGON_SHOW,
			WOUND_SOLDIER,
			BUFF,
			HERO,
			REINFORCE_SOLDER,
		}

		public static UIScoutContent CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIScoutContent).Namespace);
			return ((UIScoutContent)(UIPackage.CreateObject("mail", "ScoutContent")));
		}

		/// <summary>
		/// Binds fields by fixed child and controller indices, so the package layout must keep
		/// these positions; indices not listed here are children that are not bound.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			this.scoutType = (Controller)base.GetControllerAt(0);
			this.heroState = (Controller)base.GetControllerAt(1);
			this.result = (UIImageInfoItem)base.GetChildAt(0);
			this.heroTip = (GTextField)base.GetChildAt(2);
			this.heroNameTxt = (GTextField)base.GetChildAt(3);
			this.skillList = (GList)base.GetChildAt(4);
			this.heroItem = (UIHeroItem)base.GetChildAt(5);
			this.leaderFlag = (GLoader)base.GetChildAt(10);
			this.barbarianContent = (UIScoutBarbarianContent)(base.GetChildAt(13));
			this.cityContent = (UIScoutCityContent)(base.GetChildAt(14));
			this.shortMsg = (GTextField)(base.GetChildAt(15));
			this.unionCastleContent = (UIScoutUnionCastleContent)(base.GetChildAt(16));
			this.mineContent = (UIScoutMine)(base.GetChildAt(17));
			this.PosNameTxt = (GTextField)(base.GetChildAt(19));
			this.positionTxt = (GRichTextField)(base.GetChildAt(20));
			this.newTips = (GTextField)(base.GetChildAt(21));
			this.timeTxt = (GTextField)(base.GetChildAt(22));
		}

		/// <summary>
		/// Thresholds, e.g. at level 12 resources (3), soldiers (6), reinforce soldiers (10) and
		/// the leader flag (12) are shown, while walls (13) and everything above stay locked.
		/// </summary>
		void _init()
		{
			if (unlockDic == null)
			{
				unlockDic = new Dictionary<ScoutUnlock, int>{ { ScoutUnlock.RES, 3 },{ ScoutUnlock.SOLIDER, 6 },{ ScoutUnlock.REINFORCE_SOLDER, 10 },
					{ ScoutUnlock.HERO_LEADER, 12 },{ ScoutUnlock.WALL, 13 },{ ScoutUnlock.REINFORCE_PLAYER, 14 },
					{ ScoutUnlock.HERO, 18 },{ ScoutUnlock.DRAGON_SHOW, 20 },{ ScoutUnlock.WOUND_SOLDIER, 23 },{ ScoutUnlock.BUFF, 25 } };
			}
		}

		/// <summary>
		/// Uses only the first scout report in the response; the mail supplies the time and unread
		/// state shown in the header.
		/// </summary>
		public void InitData(GetMailContentResp resp, OutlineMail mail)
		{
			_init();
			myLevel = resp.scoutReport[0].watchtowerLevel;
			scrollPane.ScrollTop(true);
			outLineMail = mail;
			report = resp.scoutReport[0];
			// Clearing the cached location makes the Location getter rebuild it from the new
			// report.
			_location = null;
			InitUIFromOutlineInfo();
			SetContent(report);
		}

		/// <summary>
		/// Shared-report entry point: there is no mail, so the header time comes from the time
		/// argument. InitUIFromOutlineInfo checks outLineMail first, so a mail stored earlier by
		/// InitData on this instance takes precedence.
		/// </summary>
		public void InitShareData(nornera.proto.ScoutReport _report, int time)
		{
			_init();
			myLevel = _report.watchtowerLevel;
			scrollPane.ScrollTop(true);
			report = _report;
			_location = null;
			reportTime = time;
			InitUIFromOutlineInfo();
			SetContent(report);
			// Recomputes bounds after all sections have been resized, so the component's size
			// matches the filled content.
			EnsureBoundsCorrect();
		}

		/// <summary>
		/// Builds the location lazily from the report and caches it until the next Init call resets
		/// it; returns null while no report is set.
		/// </summary>
		public LocationMessage Location
		{
			get
			{
				if (null != report && null == _location)
				{
					_location = new LocationMessage();
					_location.mapType = UICommon.Inst.FormatMapType((int)report.mapType);
					_location.kingdom = report.kingdom;
					_location.xy = report.xy;
				}

				return _location;
			}
		}

		/// <summary>
		/// A failed scout shows only the "fail" page with the reason and returns before any hero or
		/// section data is read. Map types not listed in the switch keep the hero block but select
		/// no page.
		/// </summary>
		void SetContent(ScoutReport r)
		{
			this.result.SetType(MailTitleJpg.SCOUT, false);
			if (r.success == false)
			{
				this.scoutType.SetSelectedPage("fail");
				UIUitls.Set(shortMsg, MailCommon.Inst.GetReason(r.reason));
				return;
			}
			setLeadHero(report.hero);
			switch (r.mapType)
			{
				case ScoutReport.MapType.MAP_TYPE_BARBARIAN:
					this.scoutType.SetSelectedPage("barbarian");
					SetBarbarianData();
					break;
				case ScoutReport.MapType.MAP_TYPE_UNION_CASTLE:
				case ScoutReport.MapType.MAP_TYPE_TEMP:
					this.scoutType.SetSelectedPage("unionCastle");
					SetUnionCastleData();
					break;
				case ScoutReport.MapType.MAP_TYPE_CASTLE:
					this.scoutType.SetSelectedPage("city");
					SetCityScoutData();
					break;
				case ScoutReport.MapType.MAP_TYPE_MINE:
				case ScoutReport.MapType.MAP_TYPE_TREASURE:
				case ScoutReport.MapType.MAP_TYPE_OCCUPY_TROOPS:
					this.scoutType.SetSelectedPage("res");
					setMineScoutData();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Pads short even-length lists with one hidden slot when the map type's numeric value is
		/// 0, e.g. 4 soldiers give a count of 5 and 5 soldiers stay 5. The renderers hide the extra
		/// last item.
		/// </summary>
		int AdjustCount(int listCount)
		{
			return (listCount % 2 == 0 && listCount < 5 && report.mapType == 0) ? listCount + 1 : listCount;
		}

		void InitSoldierData(GList list, GGroup group, Controller control, GTextField tip)
		{
			// Restores the list's initial height and refreshes the group bounds first, so a size
			// from a previously shown report does not carry over.
			list.height = list.initHeight;
			group.EnsureBoundsCorrect();
			if (myLevel >= unlockDic[ScoutUnlock.SOLIDER])
			{
				if (report.soldiers != null && report.soldiers.Count != 0)
				{
					// Sorts the report's list in place by descending star level from the soldier
					// config.
					report.soldiers.Sort((x, y) =>
					{
						return config.Config.Inst.SoldierHash[y.sid].Star - config.Config.Inst.SoldierHash[x.sid].Star;
					});
					control.SetSelectedPage("show");
					int count = AdjustCount(report.soldiers.Count);
					list.itemRenderer = ((int index, GObject item) =>
					{
						UIScoutSoldierItem soldierItem = item as UIScoutSoldierItem;
						// The padded slot from AdjustCount has no soldier behind it, so it is
						// hidden instead of indexing past the list.
						if (count > report.soldiers.Count && index == count - 1)
						{
							soldierItem.visible = false;
							return;
						}
						soldierItem.visible = true;
						nornera.proto.BPlayerSoldier soldier = report.soldiers[index];
						(soldierItem.soldierIcon as UISoldierIcon).InitWithSid(soldier.sid);
						// Exact counts are shown when the report is accurate; otherwise "～" marks
						// an estimate, and a zero estimate shows the mark alone.
						if (report.soldiersAccurate == true)
						{
							UIUitls.Set(soldierItem.value, GameUtils.FormatThousandNumber(soldier.original));
						}
						else
						{
							if (soldier.original == 0)
							{
								UIUitls.Set(soldierItem.value, "～");
							}
							else
							{
								UIUitls.Set(soldierItem.value, "～" + GameUtils.FormatThousandNumber(soldier.original));
							}
						}
					});
					list.numItems = count;
					// Sizes the list to the padded count, so the hidden slot still takes space in
					// the layout.
					list.ResizeToFit(count);
					group.EnsureBoundsCorrect();
				}
				else
				{
					control.SetSelectedPage("none");
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.SOLIDER]));
			}
		}

		void InitReinforcePlayerData(GList list, GGroup group, Controller control, GTextField tip)
		{
			list.height = list.initHeight;
			group.EnsureBoundsCorrect();
			if (myLevel >= unlockDic[ScoutUnlock.REINFORCE_PLAYER])
			{
				if (report.reinforcePlayers != null && report.reinforcePlayers.Count > 0)
				{
					control.SetSelectedPage("show");
					list.itemRenderer = ((int index, GObject item) =>
					{
						nornera.proto.BPlayer reinforcePlayer = report.reinforcePlayers[index];
						UIReinforcePlayerItem reinforceItem = (UIReinforcePlayerItem)item;
						reinforceItem.playerState.SetSelectedPage("know");

						(reinforceItem.faceIcon as UIPlayerIcon).InitWithLeader(reinforcePlayer.leader);
						// The tag comes from the report's user union tag, not from the reinforcing
						// player. Names over 15 characters are cut only when there is a tag: a
						// 20-character name with tag "ABC" becomes "[ABC]" followed by the first
						// 15 characters and "...".
						string tag = report.user == null || report.user.unionTag == string.Empty ? string.Empty : GameUtils.FormatStr("[{0}]", report.user.unionTag);
						string name = reinforcePlayer.name.Length > 15 && tag != string.Empty ? reinforcePlayer.name.Substring(0, 15) + "..." : reinforcePlayer.name;
						UIUitls.Set(reinforceItem.userNameTxt, string.Format("{0}{1}", tag, name));
					});
					list.numItems = report.reinforcePlayers.Count;
					list.ResizeToFit(report.reinforcePlayers.Count);
					group.EnsureBoundsCorrect();
				}
				else
				{
					control.SetSelectedPage("none");
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.REINFORCE_PLAYER]));
			}
		}

		void InitResData(GList list, Controller control, GTextField tip)
		{
			if (myLevel >= unlockDic[ScoutUnlock.RES])
			{
				control.SetSelectedPage("show");
				config.ResourceIds resourceIds = config.Config.Inst.ResourceIds;
				// isDis marks that the report had no resource data, so zeros are shown as "--"
				// rather than as real zero amounts.
				bool isDis = false;
				if (null == report.resource)
				{
					isDis = true;
					// Replaces a missing resource block with zeros on the report itself, so later
					// reads see this object.
					report.resource = new nornera.proto.ReliefResource
					{
						food = 0,
						wood = 0,
						rock = 0,
						iron = 0,
						crystal = 0,
					};
				}
				Dictionary<string, long> resDic = new Dictionary<string, long>
				{
					{ resourceIds.FoodId, report.resource.food },
					{ resourceIds.WoodId, report.resource.wood },
					{ resourceIds.RockId, report.resource.rock },
					{ resourceIds.IronId, report.resource.iron },
					{ resourceIds.CrystalId, report.resource.crystal },
				};
				if (report.resource != null)
				{
					// Returns the old items to the pool before adding one item per resource, in
					// the order food, wood, rock, iron, crystal.
					list.RemoveChildrenToPool();
					foreach (string key in resDic.Keys)
					{
						UIResourceItem resItem = (UIResourceItem)list.AddItemFromPool();
						if (resDic[key] == 0 && isDis)
						{
							resItem.InitData(key, "--");
						}
						else
						{
							resItem.InitData(key, resDic[key], false);
						}
					}
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.RES]));
			}
		}

		void InitWallData(UIWallItem wall, Controller control, GTextField tip, bool barbarain = false)
		{
			if (myLevel >= unlockDic[ScoutUnlock.WALL])
			{
				if (report.wall != null)
				{
					control.SetSelectedPage("show");
					string wallId = config.Config.Inst.BuildingIds.WallId;
					int wallLevel = report.wall.level;
					int maxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(wallId);
					// Remaining HP is the original HP minus the lost HP, e.g. originalHp 1000 and
					// loseHp 250 give a bar at 750 of 1000 and the text "750 / 1000".
					wall.wallHpProgress.max = report.wall.originalHp;
					wall.wallHpProgress.value = report.wall.originalHp - report.wall.loseHp;
					UIUitls.Set(wall.wallValue, GameUtils.FormatStr("{0} / {1}", GameUtils.FormatThousandNumber(report.wall.originalHp - report.wall.loseHp), GameUtils.FormatThousandNumber(report.wall.originalHp)));
					UIUitls.Set(wall.wallTxt, config.Config.Inst.BuildingHash[wallId].Name);
					UIUitls.Set(wall.canonTxt, config.Config.Inst.BuildingHash[config.Config.Inst.BuildingIds.BatteryId].Name);
					UIUitls.Set(wall.wallLevelTxt, "Lv. " + report.wall.level);
					UIUitls.Set(wall.canonLevelTxt, "Lv. " + report.wall.batteryLevel);
				}
				else
				{
					control.SetSelectedPage("none");
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.WALL]));
			}
		}

		void InitDragonData(UIDragonItem dragon, Controller control, GTextField tip)
		{
			if (myLevel >= unlockDic[ScoutUnlock.DRAGON_SHOW])
			{
				if (report.dragon != null)
				{
					// A dragon at level 0 selects the "one" page and shows no icon or talent.
					if (report.dragon.level == 0)
					{
						control.SetSelectedPage("one");
					}
					else
					{
						control.SetSelectedPage("show");
						(dragon.dragonIcon as UIDragonIcon).InitWithGid(report.dragon.gid);
						UIUitls.Set(dragon.levelTxt, "Lv." + report.dragon.level);
						// The talent icon is found through the dragon config's Talent id, so both
						// config tables must contain these ids.
						config.Dragon dragonData = config.Config.Inst.DragonHash[report.dragon.gid];
						config.DragonTalent talentData = config.Config.Inst.DragonTalentHash[dragonData.Talent];
						(dragon.talentIcon as UIDragonTalentIcon).InitWithTid(talentData.Id);
					}
				}
				else
				{
					control.SetSelectedPage("none");
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.DRAGON_SHOW]));
			}
		}

		void InitReinforceSoldier(GList list, GGroup group, Controller control, GTextField tip)
		{
			list.height = list.initHeight;
			group.EnsureBoundsCorrect();
			if (myLevel >= unlockDic[ScoutUnlock.REINFORCE_SOLDER])
			{
				if (report.reinforceSoldiers != null && report.reinforceSoldiers.Count > 0)
				{
					control.SetSelectedPage("show");
					report.reinforceSoldiers.Sort((x, y) =>
					{
						return config.Config.Inst.SoldierHash[y.sid].Star - config.Config.Inst.SoldierHash[x.sid].Star;
					});
					int count = AdjustCount(report.reinforceSoldiers.Count);
					list.itemRenderer = ((int index, GObject item) =>
					{
						UIScoutSoldierItem soldierItem = item as UIScoutSoldierItem;
						// Same padded-slot check as in InitSoldierData, applied to reinforce
						// soldiers.
						if (report.reinforceSoldiers.Count < count && index == count - 1)
						{
							soldierItem.visible = false;
							return;
						}
						soldierItem.visible = true;
						(soldierItem.soldierIcon as UISoldierIcon).InitWithSid(report.reinforceSoldiers[index].sid);
						config.Soldier soldierData = config.Config.Inst.SoldierHash[report.reinforceSoldiers[index].sid];
						// Accuracy here follows reinforcePlayersAccurate, and the raw number is
						// shown without thousand formatting.
						if (report.reinforcePlayersAccurate == true)
						{
							UIUitls.Set(soldierItem.value, report.reinforceSoldiers[index].original);
						}
						else
						{
							UIUitls.Set(soldierItem.value, "～" + report.reinforceSoldiers[index].original);
						}
					});
					list.numItems = count;
					list.ResizeToFit(count);
					group.EnsureBoundsCorrect();
				}
				else
				{
					control.SetSelectedPage("none");
				}
			}
			else
			{
				control.SetSelectedPage("hide");
				UIUitls.Set(tip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.REINFORCE_SOLDER]));
			}
		}

		/// <summary>
		/// Union castle and temp targets show reinforce soldiers, reinforce players and the dragon
		/// only.
		/// </summary>
		void SetUnionCastleData()
		{
			InitReinforceSoldier(unionCastleContent.reinforceSoldierList, unionCastleContent.reinforceSoldierGp, unionCastleContent.reinforceSoldierState, unionCastleContent.reinforceSoldierTip);
			InitReinforcePlayerData(unionCastleContent.reinforcePlayerList, unionCastleContent.reinforcePlayerGp, unionCastleContent.reinforcePlayerState, unionCastleContent.reinforcePlayerTip);
			InitDragonData(unionCastleContent.dragonItem, unionCastleContent.dragonState, unionCastleContent.dragonTip);
		}

		/// <summary>
		/// Resource, treasure and occupied-troop targets show soldiers and the dragon, then refresh
		/// the bounds so the content fits the resized list.
		/// </summary>
		void setMineScoutData()
		{
			InitSoldierData(mineContent.soldierList, mineContent.soldierGp, mineContent.soldierState, mineContent.soldierTip);
			InitDragonData(mineContent.dragonItem, mineContent.dragonState, mineContent.dragonTip);
			mineContent.dragonGp.EnsureBoundsCorrect();
			mineContent.EnsureBoundsCorrect();
		}

		/// <summary>
		/// Has three tiers: at HERO level (18) the full hero with name and skills is shown; from
		/// HERO_LEADER level (12) only the leader flag and a tip naming level 18 are shown; below
		/// that, a locked tip naming level 12.
		/// </summary>
		void setLeadHero(BHero h)
		{
			leaderFlag.visible = false;
			if (myLevel >= unlockDic[ScoutUnlock.HERO])
			{
				if (h != null)
				{
					leaderFlag.visible = h.isLeader;
					skillList.numItems = 0;   // 清除缓存
					heroState.SetSelectedPage("show");
					config.Hero heroConfig = config.Config.Inst.HeroHash[report.hero.hid];
					if (heroConfig != null)
					{
						UIUitls.Set(heroNameTxt, heroConfig.Name);
					}
					heroItem.InitData(h, false);
					// Skills are the base skill followed by the first unlockSkill entries of the
					// comma list, e.g. "a,b,c" with unlockSkill 2 gives [SkillId, a, b]. The loop
					// also stops at the list's end.
					List<string> _skillList = new List<string>();
					config.Hero hero = config.Config.Inst.HeroHash[h.hid];
					string skillIds = hero.UnlockSkillIds;
					_skillList.Add(hero.SkillId);
					string[] strList = null;
					if (!string.IsNullOrEmpty(skillIds))
					{
						strList = skillIds.Split(',');
					}
					if (strList != null)
					{
						for (int i = 0; i < h.unlockSkill && i < strList.Length; i++)
						{
							_skillList.Add(strList[i]);
						}
					}
					skillList.itemRenderer = ((int index, GObject item) =>
					{
						UISkillIcon skillIcon = item as UISkillIcon;
						string sid = _skillList[index];
						skillIcon.InitWithSimpleSid(sid);
						// Each icon opens a skill popup for this hero and skill id, anchored to
						// the icon.
						skillIcon.onClick.Set(() =>
						{
							UIHeroSkillPop pop = UIHeroSkillPop.CreateInstance();
							pop.InitData(h, sid);
							manager.UIManager.Inst.PopupV(pop, skillIcon);
						});
					});
					skillList.numItems = _skillList.Count;
				}
				else
				{
					heroState.SetSelectedPage("none");
				}
			}
			else if (myLevel >= unlockDic[ScoutUnlock.HERO_LEADER])
			{
				if (h != null)
				{
					heroState.SetSelectedPage("hideDetail");
					leaderFlag.visible = h.isLeader;
					UIUitls.Set(heroTip, Locale.Text(LocaleKey.Report_scoutHeroDetail, unlockDic[ScoutUnlock.HERO]));
				}
				else
				{
					heroState.SetSelectedPage("none");
				}
			}
			else
			{
				heroState.SetSelectedPage("hideLeader");
				UIUitls.Set(heroTip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.HERO_LEADER]));
			}
			// The click handler is attached on every path, including when the flag is hidden.
			leaderFlag.onClick.Set(() =>
			{
				manager.UIManager.Inst.Popup(PopupKey.ReportScoutLeader_tips, leaderFlag);
			});
		}

		/// <summary>
		/// A city target fills every section; wounded soldiers and buffs are built inline here,
		/// then the city content's bounds are refreshed at the end.
		/// </summary>
		void SetCityScoutData()
		{
			InitResData(cityContent.resList, cityContent.resState, cityContent.resTip);
			InitSoldierData(cityContent.soldierList, cityContent.soldierGp, cityContent.citySoldierState, cityContent.citySoldierTip);
			InitReinforceSoldier(cityContent.reinforceSoldierList, cityContent.reinforceSoldierGp, cityContent.reinforceSoldierState, cityContent.reinforceSoldierTip);
			InitWallData(cityContent.wall, cityContent.wallState, cityContent.wallTip, false);
			InitReinforcePlayerData(cityContent.reinforcePlayerList, cityContent.reinforcePlayerGp, cityContent.reinforcePlayerState, cityContent.reinforcePlayerTip);
			InitDragonData(cityContent.dragonItem, cityContent.dragonState, cityContent.dragonTip);
			cityContent.woundSoldierList.height = cityContent.woundSoldierList.initHeight;
			cityContent.woundSoldierGp.EnsureBoundsCorrect();
			if (myLevel >= unlockDic[ScoutUnlock.WOUND_SOLDIER])
			{
				if (report.woundedSoldiers != null && report.woundedSoldiers.Count > 0)
				{
					// Like the other soldier lists, wounded soldiers are sorted in place by
					// descending star, but they are not padded and show the wounded count.
					report.woundedSoldiers.Sort((x, y) =>
					{
						return config.Config.Inst.SoldierHash[y.sid].Star - config.Config.Inst.SoldierHash[x.sid].Star;
					});
					cityContent.woundSoldierState.SetSelectedPage("show");
					cityContent.woundSoldierList.itemRenderer = ((int index, GObject item) =>
					{
						UIScoutSoldierItem soldierItem = item as UIScoutSoldierItem;
						soldierItem.showState.SetSelectedPage("wound");
						nornera.proto.BPlayerSoldier soldier = report.woundedSoldiers[index];
						(soldierItem.soldierIcon as UISoldierIcon).InitWithSid(soldier.sid);
						UIUitls.Set(soldierItem.value, soldier.wounded);
					});
					cityContent.woundSoldierList.numItems = report.woundedSoldiers.Count;
					cityContent.woundSoldierList.ResizeToFit(report.woundedSoldiers.Count);
					cityContent.woundSoldierGp.EnsureBoundsCorrect();
				}
				else
				{
					cityContent.woundSoldierState.SetSelectedPage("none");
				}
			}
			else
			{
				cityContent.woundSoldierState.SetSelectedPage("hide");
				UIUitls.Set(cityContent.woundSoldierTip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.WOUND_SOLDIER]));
			}
			cityContent.bufferList.height = cityContent.bufferList.initHeight;
			cityContent.buffGp.EnsureBoundsCorrect();

			if (myLevel >= unlockDic[ScoutUnlock.BUFF])
			{
				if (report.buffs != null && report.buffs.Count > 0)
				{
					cityContent.buffState.SetSelectedPage("show");
					// Buff titles come from the military buff category's statistics list; a buff
					// id found nowhere in that list leaves the item's text as the pooled item last
					// had it.
					List<config.UserBuffStatistics> buffList = config.Config.Inst.UserBuffStatisticsHashList[config.Config.Inst.Constants.MilitaryBuffCategoryId].Array;
					cityContent.bufferList.itemRenderer = ((int index, GObject item) =>
					{
						UICountInfoItem buffItem = (UICountInfoItem)item;
						// Even rows hide the background and odd rows show it, which gives
						// alternating row shading.
						if (index % 2 == 0)
						{
							buffItem.backState.SetSelectedPage("hide");
						}
						else
						{
							buffItem.backState.SetSelectedPage("show");
						}
						nornera.proto.BBuff buff = report.buffs[index];

						for (int i = 0; i < buffList.Count; ++i)
						{
							if (buffList[i].Buff == buff.buffId)
							{
								UIUitls.Set(buffItem.addNameTxt, buffList[i].Title);
								// Formats the value with the buff's configured type when the id is
								// known, and with an empty type otherwise.
								if (config.Config.Inst.UserBuffHash.Contains(buff.buffId))
								{
									UIUitls.Set(buffItem.addValueTxt, UI.role.RoleCommon.Inst.Value(config.Config.Inst.UserBuffHash[buff.buffId].Type, buff.value));
								}
								else
								{
									UIUitls.Set(buffItem.addValueTxt, UI.role.RoleCommon.Inst.Value(string.Empty, buff.value));
								}
								break;
							}
						}
					});
					cityContent.bufferList.numItems = report.buffs.Count;
					cityContent.bufferList.ResizeToFit(report.buffs.Count);
					cityContent.buffGp.EnsureBoundsCorrect();
				}
				else
				{
					cityContent.buffState.SetSelectedPage("none");
				}
			}
			else
			{
				cityContent.buffState.SetSelectedPage("hide");
				UIUitls.Set(cityContent.buffTip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.BUFF]));
			}
			cityContent.EnsureBoundsCorrect();
		}

		void SetBarbarianData()
		{
			// A barbarian with a drop item shows it with a tips popup on click; without one, the
			// reward area shows "none".
			if (report.dropThing == null)
			{
				barbarianContent.rewardState.SetSelectedPage("none");
			}
			else
			{
				barbarianContent.rewardState.SetSelectedPage("show");
				config.BarbarianGoods barbarianGood = config.Config.Inst.BarbarianGoodsHash[report.dropThing.tid];
				((UIBarbarainGoodIcon)barbarianContent.barbarainGood.goodIcon).InitWithBarbarainGoodId(report.dropThing.tid);
				UIUitls.Set(barbarianContent.barbarainGood.nameTxt, barbarianGood.Name);
				barbarianContent.barbarainGood.goodIcon.onClick.Set(() =>
				{
					manager.UIManager.Inst.Popup(PopupKey.BarbarianGood_tips, barbarianContent.barbarainGood.goodIcon);
				});
			}

			InitWallData(barbarianContent.wall, barbarianContent.wallState, barbarianContent.wallTip, true);
			barbarianContent.soldierList.height = barbarianContent.soldierList.initHeight;
			barbarianContent.monsterGp.EnsureBoundsCorrect();
			// Monsters use the soldier threshold (level 6) and the report's soldiersAccurate flag,
			// with the same "～" estimate format as soldiers.
			if (myLevel >= unlockDic[ScoutUnlock.SOLIDER])
			{
				if (report.monsters != null && report.monsters.Count != 0)
				{
					barbarianContent.monsterState.SetSelectedPage("show");
					barbarianContent.soldierList.itemRenderer = ((int index, GObject item) =>
					{
						UIMonsterItem monsterItem = (UIMonsterItem)item;

						(monsterItem.monsterIcon as UIMonsterIcon).InitMonster(report.monsters[index].mid, report.monsters[index].level);
						nornera.proto.BMonster monster = report.monsters[index];
						config.Monster monsterData = config.Config.Inst.MonsterHash[report.monsters[index].mid];
						if (monsterData != null)
						{
							UIUitls.Set(monsterItem.nameTxt, monsterData.Name);
						}
						if (report.soldiersAccurate == true)
						{
							UIUitls.Set(monsterItem.value, GameUtils.FormatThousandNumber(report.monsters[index].number));
						}
						else
						{
							if (report.monsters[index].number == 0)
							{
								UIUitls.Set(monsterItem.value, "～");
							}
							else
							{
								UIUitls.Set(monsterItem.value, "～" + GameUtils.FormatThousandNumber(report.monsters[index].number));
							}
						}
					});
					barbarianContent.soldierList.numItems = report.monsters.Count;
					barbarianContent.soldierList.ResizeToFit(report.monsters.Count);
					barbarianContent.monsterGp.EnsureBoundsCorrect();
				}
				else
				{
					barbarianContent.monsterState.SetSelectedPage("none");
				}
			}
			else
			{
				barbarianContent.monsterState.SetSelectedPage("hide");
				UIUitls.Set(barbarianContent.monsterTip, Locale.Text(LocaleKey.WatchTower_unlock, unlockDic[ScoutUnlock.SOLIDER]));
			}
		}

		/// <summary>
		/// Fills the header: place name, coordinates, time and unread marker. Barbarian targets get
		/// a level prefix, e.g. level 5 gives "Lv.5 " before the map name.
		/// </summary>
		void InitUIFromOutlineInfo()
		{
			string outTitle = string.Empty;
			if (report.mapType == ScoutReport.MapType.MAP_TYPE_BARBARIAN)
			{
				outTitle = GameUtils.FormatStr("Lv.{0} ", report.barbarianLevel);
			}
			UIUitls.Set(PosNameTxt, outTitle + MailCommon.Inst.GetMapName((MAP_TYPE)report.mapType));
			UIUitls.Set(positionTxt, GameUtils.xy2StringKingdom(report.kingdom, report.xy));
			// Time comes from the mail when one is set, then from reportTime when it is non-zero,
			// otherwise it is left blank. The new marker appears only for an unread mail.
			if (outLineMail != null)
			{
				UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(outLineMail.time));
				newTips.visible = outLineMail.unRead == 0 ? false : true;
			}
			else if (reportTime != 0)
			{
				UIUitls.Set(timeTxt, GameUtils.FormatDateTimeLocal(reportTime));
				newTips.visible = false;
			}
			else
			{
				UIUitls.Set(timeTxt, string.Empty);
				newTips.visible = false;
			}
			positionTxt.onClick.Set((EventContext context) =>
			{
				// Stops the click from reaching the parent handlers before jumping to the report's
				// map position.
				context.StopPropagation();
				UICommon.Inst.GotoMap(report.xy, report.kingdom);
			});
		}
	}
}
