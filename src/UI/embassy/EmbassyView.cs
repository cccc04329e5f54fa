/*
 * Shows the reinforcement troops other players have stationed at the player's embassy, with a
 * label of soldiers used against capacity. SetData keeps only the shared troop entries that are
 * reinforcing and staying, and sizes the list. The row renderer fills each row from a per-view
 * user cache and queues any owner uid it cannot resolve. SetData then fetches the queued uids in
 * one request and patches the rows through SetListUserInfo. The capacity comes from the embassy
 * level and a building buff and is recomputed when buildings change, while troop changes rerun
 * SetData. BeforeData must run before SetData because it creates the cache and the pending-uid
 * set.
 */
using System;
using config;
using nornera.proto;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;
using commonData = data;
using DG.Tweening;
using System.Collections.Generic;

namespace UI.embassy
{

    public class EmbassyView : BaseView<UIEmbassy>
    {
        /// <summary>
        /// Owner profiles already fetched, keyed by uid. The cache is kept across SetData calls, so
        /// repeated refreshes only request uids not seen before, and it is recreated in BeforeData.
        /// </summary>
        private Dictionary<int, UserInfo> userInfoDict;
        /// <summary>
        /// Uids that rendered rows could not resolve from userInfoDict. Rows add to it while they
        /// render, and the batch request in SetData drains it.
        /// </summary>
        private HashSet<int> uidRequests;
        private List<TargetTroops> _reinforceTroops;
        /// <summary>
        /// Soldier capacity from config and buffs. It stays 0, or keeps its last value, when the
        /// embassy level is outside the configured range.
        /// </summary>
        private int _reinforceLimit = 0;
        private int _reinforceSoldiers = 0;

        public EmbassyView() : base()
        {
        }

        protected override UIEmbassy InitUI()
        {
            return UIEmbassy.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            // Opens the member picker in "reinforce" mode. MemberView reads this "type" and passes
            // it down to each member row, where it picks what the row's button does.
            RegisterOpenFull<MemberView>(UI.reinforceButton, new Params { { "type", "reinforce" } }, CloseOption.NONE);
            UI.sendBackAllBtn.onClick.Set(() =>
            {
                Confirm(MessageKey.Embassy_sendBackAll, () =>
                {
                    SendCommand(CommandType.SEND_BACK_ALL_REINFORCE_TROOPS);
                });
            });
        }
        
        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("embassy", "img_reinforce");
            userInfoDict = new Dictionary<int, UserInfo>();
            uidRequests = new HashSet<int>();
            UIUitls.SetList(UI.troopList, RenderTroopListItem, (EventContext context) =>
            {
                UIQuarterTroopItem item = (UIQuarterTroopItem)context.data;
                // Clicking a row flips its breakdown open or closed through the row's IsExtend
                // setter.
                item.IsExtend = !item.IsExtend;
            });
            SetReinforceLimit();
        }

        protected override void SetData()
        {
            // Only troops sent to reinforce that are currently staying count, so marching troops
            // and other tasks are left out of both the list and the soldier total.
            _reinforceTroops = commonData::Data.Inst.TargetTroopss.FindAll((TargetTroops targetTroops) =>
            {
                return targetTroops.task.Equals(TargetTroops.TroopTask.TASK_REINFORCE) && targetTroops.state.Equals(TargetTroops.TroopState.STATE_STAY);
            });
            // Setting numItems renders the rows, and that rendering is what fills uidRequests, so
            // it must come before the uidRequests check below.
            UI.troopList.numItems = _reinforceTroops.Count;
            CalculateTroopsSoldiers();
            UI.stateControl.selectedPage = _reinforceTroops.Count == 0 ? "none" : "troops";
            if(uidRequests.Count > 0)
            {
                LoadUsersInfoReq req = new LoadUsersInfoReq();
                foreach (int uid in uidRequests)
                {
                    req.searchUids.Add(uid);
                }
                // Cleared before the request goes out, so uids queued by later renders start a new
                // batch instead of being resent with this one.
                uidRequests.Clear();
                HandleProcess((short)MsgId.ID_LOAD_USERS_INFO, ProtoUtils.ToArray(req), (byte[] pbByteArray) =>
                {
                    LoadUsersInfoResp response =  ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                    if (response.code == 0)
                    {
                        foreach(UserInfo userInfo in response.userInfos)
                        {
                            // The indexer overwrites any earlier profile for the same uid instead
                            // of throwing on a duplicate.
                            userInfoDict[userInfo.uid] = userInfo;
                        }
                        // The rows were already rendered without these names, so they are patched
                        // in place rather than rerendered.
                        SetListUserInfo();
                    }
                    else
                    {
                        ReportNetError(response.code);
                    }
                });
            }
        }

        /// <summary>
        /// Fills owner details into rows whose troop is set but whose user info has not been
        /// applied yet (isSetUser false). Rows whose owner is still missing from the cache are left
        /// as they are.
        /// </summary>
        public void SetListUserInfo()
        {
            GObject[] objs = UI.troopList.GetChildren();
            foreach(GObject obj in objs)
            {
                UIQuarterTroopItem troopItem = (UIQuarterTroopItem)obj;
                if(troopItem.TargetTroops != null && !troopItem.isSetUser)
                {
                    int targetUid = troopItem.TargetTroops.sourceUid;
                    UserInfo userInfo = null;
                    userInfoDict.TryGetValue(targetUid, out userInfo);
                    if(userInfo != null)
                    {
                        troopItem.SetUserInfo(userInfo);
                    }
                }
            }
        }
        
        private void RenderTroopListItem(int index, GObject obj)
        {
            UIQuarterTroopItem item = (UIQuarterTroopItem)obj;
            if(_reinforceTroops != null && index < _reinforceTroops.Count)
            {
                TargetTroops targetTroops = _reinforceTroops[index];
                item.InitWithData(targetTroops);
                int targetUid = targetTroops.sourceUid;
                // The player's own troops need no profile lookup, so their uid is never queued.
                if (targetUid != commonData::Data.Inst.User.uid)
                {
                    UserInfo userInfo = null;
                    userInfoDict.TryGetValue(targetUid, out userInfo);
                    if (userInfo != null)
                    {
                        item.SetUserInfo(userInfo);
                    }
                    else
                    {
                        uidRequests.Add(targetUid);
                    }
                }

            }
        }

        void SetReinforceLimit()
        {
            // 计算驻防限制
            int embassyLv = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.EmbassyId);
            // EmbassyUpgradeList is indexed by level minus one, so level 1 reads entry 0. The
            // range check keeps a level of 0 (no embassy), or one above the upgrade cap, from
            // indexing outside the list.
            int maxEmbassyLv = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(Config.Inst.BuildingIds.EmbassyId);
            if(embassyLv > 0 && embassyLv <= maxEmbassyLv)
            {
                EmbassyUpgrade embassyUpgrade = Config.Inst.EmbassyUpgradeList[embassyLv - 1];
                // The configured limit passes through the building buff, which gives the capacity
                // that is shown.
                _reinforceLimit = buff.BuildingBuff.Inst.MaxReinforceSoldiers(embassyUpgrade.ReinforceLimit);
            }
            // 显示驻防限制
            SetArmyLimit();
        }

        /// <summary>
        /// Sums the soldier counts over the staying troops. Each soldiers string holds
        /// comma-separated id,count pairs, and only the odd positions are counts, so
        /// "101,50,102,30" gives 80. A trailing unpaired id is ignored by the Length/2 bound, and
        /// int.Parse throws FormatException on a non-numeric count.
        /// </summary>
        void CalculateTroopsSoldiers()
        {
            int soldiers = 0;
            foreach (TargetTroops troop in _reinforceTroops)
            {
                if (!string.IsNullOrEmpty(troop.soldiers))
                {
                    string[] soldierIds = troop.soldiers.Split(',');
                    for (int i = 0; i < (soldierIds.Length / 2); i++)
                    {
                        int number = int.Parse(soldierIds[i * 2 + 1]);
                        soldiers += number;
                    }
                }
            }
            _reinforceSoldiers = soldiers;
            SetArmyLimit();
        }
        
        /// <summary>
        /// Called by both SetReinforceLimit and CalculateTroopsSoldiers, so the "used/limit" label
        /// reflects whichever side changed last.
        /// </summary>
        private void SetArmyLimit()
        {
            UIUitls.Set(UI.armyLimitLabel, GameUtils.FormatThousandNumber(_reinforceSoldiers) + "/" + GameUtils.FormatThousandNumber(_reinforceLimit));
        }

        /// <summary>
        /// Passes the view's periodic tick to each row so that marching rows can refresh their
        /// countdown.
        /// </summary>
        public override void TimeProgress()
        {
            GObject[] objs = UI.troopList.GetChildren();
            foreach (GObject obj in objs)
            {
                UIQuarterTroopItem item = obj as UIQuarterTroopItem;
                item.TimeProgress();
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]
            {
                DataType.TARGET_TROOPSS,
                DataType.BUILDINGS ,
            };
        }

        /// <summary>
        /// Building changes only affect the capacity, so they rerun SetReinforceLimit. Troop
        /// changes, and any other data type, rerun the full SetData.
        /// </summary>
        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BUILDINGS:
                    {
                        RegisterDataHandler(() =>
                        {
                            SetReinforceLimit();
                        });
                        break;
                    }
                case DataType.TARGET_TROOPSS:
                default:
                    {
                        RegisterDataHandler(() =>
                        {
                            SetData();
                        });
                        break;
                    }
            }
        }


    }

	


}
