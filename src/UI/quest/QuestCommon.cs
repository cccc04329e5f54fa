/*
 * Answers quest-screen questions from two sources: config task definitions (Config.Inst) and the
 * player's server state (Data.Inst tasks, buildings, recruits, technologies and statistics). A
 * cached config task list sorted by OrderNum is scanned from its end, so tasks with a higher
 * OrderNum are looked at first. GetRecommendTask and GetDicLordTask each build two maps on every
 * call: server tasks by id, and the highest FinishValue per finish key. They then filter the
 * cached list with IsAlreadClaimedTask and IsJumpOverTaskWhenDoing. Timed-task rewards come from
 * quality-based award rows scaled by castle-level rates, and one lazily created instance holds the
 * cache and a one-shot test override.
 */
using buff;
using config;
using data;
using System.Collections.Generic;
using System.Linq;
using UI.components;
using UnityEngine;
using manager;
using System;
using nornera.proto;
using Task = config.Task;
using TimeTask = nornera.proto.TimeTask;
using Building = nornera.proto.Building;
using Technology = nornera.proto.Technology;

namespace UI.quest
{
	public class QuestCommon
	{
		/// <summary>
		/// Keys in the dictionary built by GetDicLordTask, next to the numeric category keys taken
		/// from TaskCategoryHash.
		/// </summary>
		public const string RECOMMEND = "recommendCategory";
		public const string COMPLETE = "completeCategory";
		/// <summary>
		/// Cap for each category list in GetDicLordTask; the completed-task list there can hold one
		/// more than this.
		/// </summary>
		public const int TASK_SHOW_COUNT = 5;

		private static QuestCommon _instance;

		/// <summary>
		/// lanId and uid record the language and the user that the cached list was built for.
		/// </summary>
		private string lanId = string.Empty;

		private List<Task> _configTaskList;

		private List<Task> ConfigTaskList
		{
            get
            {
                // Rebuilds when there is no list yet or when the user or language differs from the
                // last build. Tasks removed by GetRecommendTask or GetDicLordTask therefore stay
                // removed only until the next rebuild.
                if (_configTaskList == null || uid != Data.Inst.User.uid || GameSystem.Inst.GetManager<LocaleManager>().Language != lanId)
                {
                    lanId = GameSystem.Inst.GetManager<LocaleManager>().Language;
                    uid = Data.Inst.User.uid;
					_configTaskList = Config.Inst.TaskHash.Values().ToList();
					// Ascending OrderNum; callers walk from the last index to see the highest
					// OrderNum first.
					_configTaskList.Sort((Task x, Task y) => x.OrderNum-y.OrderNum);
				}
                return _configTaskList;
            }
		}

		private int uid;

		public static QuestCommon Inst
		{
			get
			{
				if (_instance == null)
				{
					_instance = new QuestCommon();
				}
				return _instance;
			}
		}

		public QuestCommon()
		{

		}

		/// <summary>
		/// Joins FinishHash and FinishHashSubField with a dash, so "a" and "b" give "a-b"; with an
		/// empty or null sub-field the key is FinishHash alone. Tasks sharing this key are grouped
		/// together in the highest-FinishValue map.
		/// </summary>
		public string TempTaskDataHashKey(Task ct)
		{
			if (string.IsNullOrEmpty(ct.FinishHashSubField))
			{
				return ct.FinishHash;
			}
			return ct.FinishHash + "-" + ct.FinishHashSubField;
		}

		/// <summary>
		/// Collects timed tasks of the given type. Started ones (startTime not 0) are inserted at
		/// the front, so they come before unstarted ones and in reverse of their order in
		/// Data.Inst.TimeTasks. Unstarted ones keep their order.
		/// </summary>
		public List<TimeTask> GetQuestIds(string type)
		{
			List<TimeTask> norneraTimeTask = new List<TimeTask>();
			var tasks = Data.Inst.TimeTasks;

			foreach (var task in tasks)
			{
				if (task.type == type)
				{
					if (task.startTime != 0)
					{
						norneraTimeTask.Insert(0, task);
					}
					else
					{
						norneraTimeTask.Add(task);
					}
				}
			}
			return norneraTimeTask;
		}


		/// <summary>
		/// True as soon as any timed task of this type has a non-zero startTime.
		/// </summary>
		public bool IsDoingTask(string type)
		{
			var tasks = Data.Inst.TimeTasks;
			foreach (var task in tasks)
			{
				if (task.type == type && task.startTime != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds two parallel lists for a timed task: the resource ids are returned and the
		/// amounts are written through List. List is replaced only when the task's quality has
		/// award rows and resourceIndex falls within them. Otherwise the caller's list stays as
		/// passed and the returned list is empty, which also happens for a null task.
		/// </summary>
		public List<string> GetReWardListById(ref List<int> List, TimeTask task)
		{
			List<int> RewardCountList = new List<int>();
			List<string> RewardTipsList = new List<string>();
			global::config.TimeTask config = task != null ? Config.Inst.TimeTaskHash[task.tid] : null;
			if (task != null && Config.Inst.TimeTaskResourceAwardHashList.Contains(config.Quality))
			{
				List<TimeTaskResourceAward> taskConfig = Config.Inst.TimeTaskResourceAwardHashList[config.Quality].Array;
				if (task.resourceIndex < taskConfig.Count)
				{
					TimeTaskResourceAward award = taskConfig[task.resourceIndex];
					// Walks every FOODTYPE slot below MAX and keeps only non-zero amounts, so the
					// id list and the amount list always grow together.
					for (int index = 0; index < (int)FOODTYPE.MAX; index++)
					{
						string tid = string.Empty;
						var Reward = Flag(ref tid, index, config.Type, award);
						if (Reward != 0)
						{
							RewardCountList.Add(Reward);
							RewardTipsList.Add(tid);
						}
					}
					List = RewardCountList;
					return RewardTipsList;
				}
			}
			return RewardTipsList;
		}

		/// <summary>
		/// Computes one reward amount for a FOODTYPE index and sets tid to its resource id. It
		/// takes the first castle found and uses its level as a 1-based index into the castle-level
		/// rate rows. A level above the row count yields 0 and leaves tid unchanged.
		/// </summary>
		private int Flag(ref string tid, int index, string type, TimeTaskResourceAward iAward)
		{
			var castle = Data.Inst.GetBuildingsByBid(Config.Inst.BuildingIds.CastleId);
			Building castleBuilding = castle[0];
			if (Config.Inst.TimeTaskCastleLevelRateList.Array.Count >= castleBuilding.level)
			{
				// Example: Food 1000 with ResourceRate 1.5 gives 1500; the cast to int drops any
				// fraction.
				float expRate = Config.Inst.TimeTaskCastleLevelRateList[castleBuilding.level - 1].ExpRate;
				float resRate = Config.Inst.TimeTaskCastleLevelRateList[castleBuilding.level - 1].ResourceRate;
				if (iAward != null)
				{
					tid = GetResIdByIndex(index, type);
					switch (index)
					{
						case (int)FOODTYPE.Exp:
							// Exp is scaled by ExpRate and then passed through
							// OtherBuff.Inst.LordExp.
							return OtherBuff.Inst.LordExp((int)(iAward.Exp * expRate));
						case (int)FOODTYPE.Food:
							return (int)(iAward.Food * resRate);
						case (int)FOODTYPE.Wood:
							return (int)(iAward.Wood * resRate);
						case (int)FOODTYPE.Rock:
							return (int)(iAward.Rock * resRate);
						case (int)FOODTYPE.Millet:
							return (int)(iAward.Iron * resRate);
						case (int)FOODTYPE.Gem:
							return (int)(iAward.Crystal * resRate);
						// Union coins are not scaled by the castle rate, and they are 0 for
						// "interior" tasks, matching GetResIdByIndex.
						case (int)FOODTYPE.UnionCoins:
							if(type == "interior")
							{
								return 0;
							}
							return iAward.UnionCoins;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Maps a FOODTYPE index to its configured resource id. The Millet slot maps to the iron id
		/// and Gem to the crystal id, the same pairing Flag uses for amounts.
		/// </summary>
		private string GetResIdByIndex(int index, string type)
		{
			switch (index)
			{
				case (int)FOODTYPE.Exp:
					return Config.Inst.ResourceIds.ExpId;
				case (int)FOODTYPE.Food:
					return Config.Inst.ResourceIds.FoodId;
				case (int)FOODTYPE.Wood:
					return Config.Inst.ResourceIds.WoodId;
				case (int)FOODTYPE.Rock:
					return Config.Inst.ResourceIds.RockId;
				case (int)FOODTYPE.Millet:
					return Config.Inst.ResourceIds.IronId;
				case (int)FOODTYPE.Gem:
					return Config.Inst.ResourceIds.CrystalId;
				case (int)FOODTYPE.UnionCoins:
					if (type == "interior")
					{
						return string.Empty;
					}
					return Config.Inst.ResourceIds.UnionCoinsId;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Opens UseGoodsView with a callback that sends DIRECT_USE_GOODS for one unit. The goods
		/// id is looked up from gid when the callback runs, not when the window opens.
		/// </summary>
		public void UseGoodsByGid(string gid)
		{
			Params p = new Params();
			p["type"] = "goods";
			p["targetId"] = gid;
			Action onCompleteAction = () =>
			{
				var param = new Params
				{
					{"goodsId", Data.Inst.GoodsByGid(gid).id},
					{"number", 1},
				};
				ControllerManager cm = GameSystem.Inst.GetManager<ControllerManager>();
				cm.SendCommand(CommandType.DIRECT_USE_GOODS, param);
			};

			p["action"] = onCompleteAction;
			UIManager ui = GameSystem.Inst.GetManager<UIManager>();
			ui.OpenWindow<UseGoodsView>(p);
		}

		public bool IsAutoFinish(string type)
		{
			var user = Data.Inst.User;
			// "interior" checks the interior auto-finish VIP unlock level and every other type
			// checks the union one. The result is true when the user's VIP level is at least that
			// level.
			if (type == "interior")
			{
				var level = Config.Inst.VIPUnlockHash[Config.Inst.VIPUnlockIds.InteriorTaskAutoFinishId].UnlockLevel;
				return user.vipLevel >= level;
			}
			else
			{
				var level = Config.Inst.VIPUnlockHash[Config.Inst.VIPUnlockIds.UnionTaskAutoFinishId].UnlockLevel;
				return user.vipLevel >= level;
			}
		}

		/// <summary>
		/// 找到得分最多的建筑任务 且未满足完成条件的 建筑任务
		/// </summary>
		public Task GetHighestScoreBuildingTask()
		{
			// Highest OrderNum first, so the first unmet building task found is the one returned.
			for (int i = ConfigTaskList.Count - 1; i >= 0; i--)
			{
				Task task = ConfigTaskList[i];
				// A count-type task is unmet while the player owns fewer buildings of the
				// sub-field id than FinishValue.
				if (task.FinishHash == Config.Inst.TaskFinishHashIds.BuildingsId)
				{
					string bid = task.FinishHashSubField;
					List<Building> buildings = Data.Inst.GetBuildingsByBid(bid);
					if (buildings.Count < task.FinishValue)
					{
						return task;
					}
				}
				else if (Config.Inst.BuildingHash.Contains(task.FinishHash))
				{
					string bid = task.FinishHash;
					List<Building> buildings = Data.Inst.GetBuildingsByBid(bid);
					// A level-type task is unmet unless some building already has the level or is
					// upgrading to exactly that level. With no matching buildings at all, it
					// counts as unmet.
					bool ret = true;
					foreach (var building in buildings)
					{
						if (building.state == Building.BuildingState.STATE_UPGRADING && building.level + 1 == task.FinishValue)
						{
							ret = false;
							break;
						}
						if (building.level >= task.FinishValue)
						{
							ret = false;
							break;
						}
					}
					if (ret)
					{
						return task;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 找到还在进行中且排序最靠后的任务
		/// </summary>
		public Task GetRecommendTask()
		{
			// ret tracks the unclaimed server task with the highest OrderNum, and the two maps
			// feed IsAlreadClaimedTask below.
			Dictionary<string, TempTaskData> tempTaskDict = new Dictionary<string, TempTaskData>();
			Dictionary<string, int> maxScoreDict = new Dictionary<string, int>();
			Task ret = null;
			foreach (nornera.proto.Task item in Data.Inst.Tasks)
			{
				if (!Config.Inst.TaskHash.Contains(item.tid))
					continue;
				if (!item.receiveAward)
				{
					if (ret == null)
					{
						ret = Config.Inst.TaskHash[item.tid];
					}
					else
					{
						Task task = Config.Inst.TaskHash[item.tid];
						if (task.OrderNum > ret.OrderNum)
						{
							ret = task;
						}
					}
				}
				// Both claimed and unclaimed server tasks are recorded. Dictionary.Add throws if
				// Data.Inst.Tasks holds the same tid twice.
				TempTaskData tempTaskData = new TempTaskData(item.tid, item.receiveAward);
				tempTaskDict.Add(item.tid, tempTaskData);
				Task config = Config.Inst.TaskHash[item.tid];
				string tempDicKey = TempTaskDataHashKey(config);
				// Keeps the highest FinishValue per finish key; for example, server tasks on one
				// key with 5 and 10 leave 10.
				if (!maxScoreDict.ContainsKey(tempDicKey))
				{
					maxScoreDict.Add(tempDicKey, config.FinishValue);
				}
				else if (maxScoreDict[tempDicKey] < config.FinishValue)
				{
					maxScoreDict[tempDicKey] = config.FinishValue;
				}
			}
			// A tid set by ForTestRecommend wins once and is then cleared. The result is null if
			// that tid is not in the cached list.
			if (_forTestTid != string.Empty)
			{
				ret = ConfigTaskList.Find(obj => obj.Id == _forTestTid);
				_forTestTid = string.Empty;
				return ret;
			}
			for (int i = ConfigTaskList.Count - 1; i >= 0; i--)
			{
				if (IsJumpOverTaskWhenDoing(ConfigTaskList[i]))
				{
					continue;
				}
				// Claimed tasks are removed from the cached list itself, so the list also stays
				// shorter for later calls.
				if (IsAlreadClaimedTask(ConfigTaskList[i], tempTaskDict, maxScoreDict))
				{
					ConfigTaskList.RemoveAt(i);
				}
				else
				{
					if (ret == null)
					{
						return ConfigTaskList[i];
					}
					else
					{
						// Between the server task and the first open config task, the one with the
						// higher OrderNum wins; ties go to the config task.
						return ret.OrderNum > ConfigTaskList[i].OrderNum ? ret : ConfigTaskList[i];
					}
				}
			}
			return null;
		}


		/// <summary>
		/// True when any server task known to config still has its award unclaimed.
		/// </summary>
		public bool IsContainFinished()
		{
			foreach (nornera.proto.Task serverTask in Data.Inst.Tasks)
			{
				if (!serverTask.receiveAward && Config.Inst.TaskHash.Dict.ContainsKey(serverTask.tid))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the quest-panel contents. RECOMMEND holds one config task, COMPLETE holds
		/// unclaimed server tasks, and each category id holds up to TASK_SHOW_COUNT open config
		/// tasks of that type. Keys with nothing to show are left out.
		/// </summary>
		public Dictionary<string, List<object>> GetDicLordTask()
		{
			Dictionary<string, TempTaskData> tempTaskDict = new Dictionary<string, TempTaskData>();
			Dictionary<string, int> maxScoreDict = new Dictionary<string, int>();
			Dictionary<string, List<object>> ret = new Dictionary<string, List<object>>();
			List<nornera.proto.Task> serverTasks = new List<nornera.proto.Task>();
			foreach (nornera.proto.Task item in Data.Inst.Tasks)
			{
				if (!Config.Inst.TaskHash.Contains(item.tid))
					continue;
				if (!item.receiveAward)
				{
					serverTasks.Add(item);
				}
				TempTaskData tempTaskData = new TempTaskData(item.tid, item.receiveAward);
				tempTaskDict.Add(item.tid, tempTaskData);
				Task config = Config.Inst.TaskHash[item.tid];
				string tempDicKey = TempTaskDataHashKey(config);
				if (!maxScoreDict.ContainsKey(tempDicKey))
				{
					maxScoreDict.Add(tempDicKey, config.FinishValue);
				}
				else if (maxScoreDict[tempDicKey] < config.FinishValue)
				{
					maxScoreDict[tempDicKey] = config.FinishValue;
				}
			}
			// Sorted by descending OrderNum.
			serverTasks.Sort((nornera.proto.Task x, nornera.proto.Task y) =>
			{
				Task xtask = Config.Inst.TaskHash[x.tid];
				Task ytask = Config.Inst.TaskHash[y.tid];
				return ytask.OrderNum - xtask.OrderNum;
			});
			List<object> listComplete = new List<object>();
			Task recommendTask = null;
			for (int i = 0; i < serverTasks.Count; i++)
			{
				// Adds while the count is at most TASK_SHOW_COUNT, so up to six server tasks are
				// kept.
				if (listComplete.Count <= TASK_SHOW_COUNT)
				{
					listComplete.Add(serverTasks[i]);
				}
				else
				{
					break;
				}
			}

			List<string> categories = Config.Inst.TaskCategoryHash.Keys().ToList();
			// Sorted as integers, so "2" comes before "10"; every category key has to parse as an
			// int.
			categories.Sort((string x, string y) => int.Parse(x) - int.Parse(y));
			for (int j = 0; j < categories.Count; j++)
			{
				List<object> categorieTaskList = new List<object>();
				// The whole cached list is rescanned for every category. Claimed tasks are removed
				// on the first pass, and the recommendation is chosen during that first pass.
				for (int i = ConfigTaskList.Count - 1; i >= 0; i--)
				{
					string tid = ConfigTaskList[i].Id;
					if (IsAlreadClaimedTask(ConfigTaskList[i], tempTaskDict, maxScoreDict))
					{
						ConfigTaskList.RemoveAt(i);
					}
					else
					{
						if (IsJumpOverTaskWhenDoing(ConfigTaskList[i]))
						{
							continue;
						}
						bool isServerTask = tempTaskDict.ContainsKey(tid) && !tempTaskDict[tid].claimed;
						// The recommendation is the highest-OrderNum config task that is not
						// claimed, not in progress and not already a server task.
						if (recommendTask == null && !isServerTask)
						{
							recommendTask = ConfigTaskList[i];
							ret.Add(RECOMMEND, new List<object>() { recommendTask });
						}
						else if (i == 0 || recommendTask != null)
						{
							if (!ret.ContainsKey(COMPLETE))
							{
								if (listComplete.Count > 0)
								{
									ret.Add(COMPLETE, listComplete);
								}
							}
						}

						// recommendTask is non-null whenever isServerTask is false, because the
						// branch above sets it in that case.
						if (!isServerTask && ConfigTaskList[i].Id != recommendTask.Id)
						{
							if (categories[j] == ConfigTaskList[i].Type)
							{
								categorieTaskList.Add(ConfigTaskList[i]);
								// Stops filling this category at TASK_SHOW_COUNT entries.
								if (categorieTaskList.Count >= TASK_SHOW_COUNT)
								{
									break;
								}
							}
						}
					}

				}
				if (categorieTaskList.Count > 0)
				{
					ret.Add(categories[j], categorieTaskList);
				}
			}
			return ret;
		}

		/// <summary>
		/// 一些特殊系统任务判断
		/// </summary>
		private bool IsJumpOverTaskWhenDoing(Task task)
		{
			// True when the task's goal is already reached or under way, so it is skipped. That
			// covers a count task whose building count is met, a building upgrading to exactly
			// FinishValue, a running recruitment of that soldier id, and a technology upgrading to
			// FinishValue.
			if (task.FinishHash == Config.Inst.TaskFinishHashIds.BuildingsId)
			{
				var buildings = Data.Inst.GetBuildingsByBid(task.FinishHashSubField);
				return buildings.Count >= task.FinishValue;
			}
			else if (Config.Inst.BuildingHash.Contains(task.FinishHash))
			{
				var buildings = Data.Inst.GetBuildingsByBid(task.FinishHash);
				foreach (var building in buildings)
				{
					if (building.state == Building.BuildingState.STATE_UPGRADING && building.level + 1 == task.FinishValue)
					{
						return true;
					}
				}
				return false;

			}
			else if (Config.Inst.SoldierHash.Contains(task.FinishHash))
			{
				foreach (var recruit in Data.Inst.SoldierRecruits)
				{
					// A recruitment counts as running while its stateEndTime is after the current
					// UTC time.
					if (recruit.sid == task.FinishHash && recruit.stateEndTime > GameUtils.NowUTC())
					{
						return true;
					}
				}
				return false;
			}
			else if (Config.Inst.TechnologyHash.Contains(task.FinishHash))
			{
				foreach (var technology in Data.Inst.Technologys)
				{
					if (technology.tid == task.FinishHash &&
					task.FinishValue == technology.level + 1 &&
					technology.state == Technology.TechnologyState.STATE_UPGRADING)
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// A task counts as done when the server holds it with its award claimed. A gradual task
		/// (IsGradual 1) also counts as done when a server task on the same finish key has a
		/// FinishValue at least as high. With 10 recorded for a key, a gradual task on that key
		/// needing 5 is skipped and one needing 15 is not.
		/// </summary>
		private bool IsAlreadClaimedTask(Task configTask, Dictionary<string, TempTaskData> tempTaskDict, Dictionary<string, int> maxScoreDict)
		{
			if (tempTaskDict.ContainsKey(configTask.Id) && tempTaskDict[configTask.Id].claimed)
			{
				return true;
			}
			if (configTask.IsGradual == 1)
			{
				string tempDictKey = TempTaskDataHashKey(configTask);
				if (maxScoreDict.ContainsKey(tempDictKey) && maxScoreDict[tempDictKey] >= configTask.FinishValue)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks buildings, then technologies, then challenge stages for a name. Any other id is
		/// returned as it is, and a null or empty id gives an empty string.
		/// </summary>
		public string FindName(string finishHash)
		{
			if (string.IsNullOrEmpty(finishHash))
			{
				return string.Empty;
			}
			else if (Config.Inst.BuildingHash.Contains(finishHash))
			{
				return Config.Inst.BuildingHash[finishHash].Name;
			}
			else if (Config.Inst.TechnologyHash.Contains(finishHash))
			{
				return Config.Inst.TechnologyHash[finishHash].Name;
			}
			else if (Config.Inst.ChallengeStageHash.Contains(finishHash))
			{
				return Config.Inst.ChallengeStageHash[finishHash].Name;
			}
			else
			{
				return finishHash;
			}
		}

		public string GetTaskTitle(Task task)
		{

			// Same key form as TempTaskDataHashKey, except that an empty FinishHash with no
			// sub-field leaves the key empty and skips the statistic lookup.
			string tempDictKey = string.Empty;
			if (!string.IsNullOrEmpty(task.FinishHashSubField))
			{
				tempDictKey = task.FinishHash + "-" + task.FinishHashSubField;
			}
			else if (!string.IsNullOrEmpty(task.FinishHash))
			{
				tempDictKey = task.FinishHash;
			}
			int score = 0;
			if (tempDictKey != string.Empty)
			{
				// Uses the first statistic whose sid equals the key; if none matches, progress
				// stays 0.
				foreach (var stat in Data.Inst.UserTaskStatisticss)
				{
					if (stat.sid == tempDictKey)
					{
						score = stat.value;
						break;
					}
				}
			}

			if (!string.IsNullOrEmpty(task.Name))
			{
				// The placeholders receive the target, the capped progress and the target again; a
				// score of 7 against FinishValue 5 shows 5.
				return GameUtils.ReplacePlaceholder(task.Name, new object[] { GameUtils.FormatNumber(task.FinishValue), GameUtils.FormatNumber(Math.Min(score, task.FinishValue)), GameUtils.FormatNumber(task.FinishValue) });
			}
			else
			{
				// Without a task name, the category text is filled with the finish target's name
				// and FinishValue. If that text is empty too, an empty string is returned.
				string key = Config.Inst.TaskCategoryHash[task.Type].Text;
				if (!string.IsNullOrEmpty(key))
				{
					return GameUtils.ReplacePlaceholder(key, new object[] { FindName(task.FinishHash), GameUtils.FormatNumber(task.FinishValue) });
				}				
			}
			return string.Empty;
		}

		/// <summary>
		/// Looks the id up in resources, goods, materials, then heroes (returning the hero's
		/// fragment name). The first table that holds it wins, and "None" comes back when none
		/// does.
		/// </summary>
		public string GetAwardNameByTid(string tid)
		{
			if (Config.Inst.ResourceHash.Contains(tid))
			{
				return Config.Inst.ResourceHash[tid].Name;
			}
			else if (Config.Inst.GoodsHash.Contains(tid))
			{
				return Config.Inst.GoodsHash[tid].Name;
			}
			else if (Config.Inst.MaterialHash.Contains(tid))
			{
				return Config.Inst.MaterialHash[tid].Name;
			}
			else if (Config.Inst.HeroHash.Contains(tid))
			{
				return Config.Inst.HeroHash[tid].FragmentName;
			}
			return "None";
		}

		/// <summary>
		/// Returns the server task for this config task only while its award is unclaimed and its
		/// tid is still in config.
		/// </summary>
		public nornera.proto.Task GetClaimTask(Task ct)
		{
			if (ct == null)
			{
				return null;
			}
			foreach (nornera.proto.Task serverTask in Data.Inst.Tasks)
			{
				if (!serverTask.receiveAward && Config.Inst.TaskHash.Contains(serverTask.tid) && ct.Id == serverTask.tid)
				{
					return serverTask;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the resource ids from GetReWardListById, with the amounts discarded, followed by
		/// the task's thingId when that is not empty.
		/// </summary>
		public List<string> GetTimeTaskRewardList(TimeTask task)
		{
			List<int> List = new List<int>();
			List<string> ResTidList = GetReWardListById(ref List, task);
			if (task != null && task.thingId != string.Empty)
			{
				ResTidList.Add(task.thingId);
			}
			return ResTidList;
		}

		/// <summary>
		/// The power id is listed first, then each award's ThingId in config order. An empty or
		/// unknown tid gives an empty list.
		/// </summary>
		public List<string> GetLordTaskRewardList(string tid)
		{
			List<string> rewardList = new List<string>();
			if (!string.IsNullOrEmpty(tid) && Config.Inst.TaskAwardHashList.Contains(tid))
			{
				List<TaskAward> TaskIdAward = Config.Inst.TaskAwardHashList[tid].Array;
				rewardList.Add(Config.Inst.Constants.PowerId);
				TaskIdAward.ForEach(x =>
				{
					rewardList.Add(x.ThingId);
				});
			}
			return rewardList;
		}

		/// <summary>
		/// One-shot override that GetRecommendTask reads and then clears.
		/// </summary>
		string _forTestTid = string.Empty;
		public void ForTestRecommend(string tid)
		{
			_forTestTid = tid;
		}
	}
}
