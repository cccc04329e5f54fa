/*
 * Shows the embassy supply board: a list of still-valid resource requests, with the player's own
 * first and newer ones above older ones. It also wires buttons to publish a request, cancel one,
 * or open the member list for transport. BeforeData must run before SetData, because it creates
 * the user-info cache and pending-uid set that SetData and the row renderer use. Setting the
 * list's item count renders rows through RenderTroopListItem, which records other players' uids
 * missing from the cache; SetData then sends one batched lookup, stores the replies and fills
 * unnamed rows via SetListUserInfo.
 */
using config;
using data;
using FairyGUI;
using FairyGUI.Utils;
using buff;
using nornera.proto;
using System.Collections.Generic;
using manager;
using UI.components;

namespace UI.embassy
{
    public class SupplyView : BaseView<UISupply>
    {
        /// <summary>
        /// Cache of fetched player info keyed by uid; it is only recreated in BeforeData, so uids
        /// already answered are not requested again across SetData calls.
        /// </summary>
        private Dictionary<int, nornera.proto.UserInfo> userInfoDict;
        /// <summary>
        /// Uids of listed requests whose owner info is not cached yet; filled while rows render and
        /// emptied once a lookup request is built from it.
        /// </summary>
        private HashSet<int> uidRequests;
        /// <summary>
        /// Sorted requests backing the list; a row's index is its index here, so this must be
        /// assigned before numItems is set.
        /// </summary>
        private List<ResourceNeed> tempResourceNeeds;

        protected override UISupply InitUI()
        {
            return UISupply.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            UI.requireResButton.onClick.Set(delegate
            {
                bool unique = true;
                foreach (ResourceNeed rn in data.Data.Inst.ResourceNeeds)
                {
                    // An own request is still active while needTime plus the expiry constant is
                    // after now, e.g. needTime 1000, expiry 3600, now 4000 gives 4600 > 4000, so
                    // publishing another is refused.
                    if (rn.needUid == Data.Inst.User.uid && rn.needTime + Config.Inst.Constants.ResourceNeedExpiredTime > GameUtils.NowUTC())
                    {
                        unique = false;
                        break;
                    }
                }
                if (!unique)
                {
                    ReportNetError(RetCode.RESOUCE_NEED_UNIQUE);
                }
                else
                {
                    UIManager.OpenWindow<PublishDemandView>(null);
                }
            });

            UI.cancelResButton.onClick.Set(delegate
            {
                SendCommand(CommandType.CANCEL_RESOURCE_NEED);

            });

            Params p = new Params();
            p.Add("type", "transport");
            RegisterOpenFull<MemberView>(UI.supplyButton, p);
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("embassy", "img_supply");
            userInfoDict = new Dictionary<int, UserInfo>();
            uidRequests = new HashSet<int>();
            UIUitls.SetList(UI.requirementList, RenderTroopListItem, delegate (EventContext context)
            {

            });
            // Tax and capacity are set once here and afterwards only when buildings change.
            SetSupplyLimit();
        }

        protected override void SetData()
        {
            tempResourceNeeds = EmbassyCommon.Inst.GetValidResourceNeeds();
            // Negating each CompareTo sorts descending: first by ResourceNeedBelongMe (for a bool,
            // true first), then by needTime, so needTime 200 comes before 100.
            tempResourceNeeds.Sort(delegate (ResourceNeed a, ResourceNeed b)
            {
                int result = -EmbassyCommon.Inst.ResourceNeedBelongMe(a).CompareTo(EmbassyCommon.Inst.ResourceNeedBelongMe(b));
                if (result == 0)
                {
                    result = -a.needTime.CompareTo(b.needTime);
                }
                return result;
            });
            // Assigning the count drives RenderTroopListItem for the rows, which is what fills
            // uidRequests read below.
            UI.requirementList.numItems = tempResourceNeeds.Count;
            UI.stateControl.selectedPage = tempResourceNeeds.Count > 0 ? "content" : "none";

            bool published = false;
            foreach (ResourceNeed rn in tempResourceNeeds)
            {
                if (rn.needUid == Data.Inst.User.uid && rn.needTime + Config.Inst.Constants.ResourceNeedExpiredTime > GameUtils.NowUTC())
                {
                    published = true;
                    break;
                }
            }
            // Controller pages are named "true" and "false", matching the lowered bool text.
            UI.resPublished.selectedPage = published.ToString().ToLower();

            // Uids added by rows rendered later wait in the set until the next SetData call.
            if (uidRequests.Count > 0)
            {
                LoadUsersInfoReq req = new LoadUsersInfoReq();
                req.isFaraway = true;
                foreach (int uid in uidRequests)
                {
                    req.searchUids.Add(uid);
                }
                // Cleared before the reply arrives, so after a failed lookup a uid is sent again
                // only if a row re-renders and adds it.
                uidRequests.Clear();

                HandleProcess((short)MsgId.ID_LOAD_USERS_INFO,
                               ProtoUtils.ToArray(req),
                               delegate (byte[] pbByteArray)
                               {
                                   LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);

                                   if (resp.code == 0)
                                   {
                                       foreach (UserInfo ui in resp.userInfos)
                                       {
                                           userInfoDict[ui.uid] = ui;
                                       }

                                       SetListUserInfo();
                                   }
                                   else
                                   {
                                       ReportNetError(resp.code);
                                   }
                               });
            }
        }

        public void SetListUserInfo()
        {
            // Every child is cast to UIRequireItem; rows already marked isSetUser, including the
            // player's own, are skipped.
            GObject[] uiQueues = UI.requirementList.GetChildren();
            foreach (GObject g in uiQueues)
            {
                UIRequireItem uiReq = (UIRequireItem) g;
                if (uiReq.resourceNeed != null && !uiReq.isSetUser)
                {
                    int uid = uiReq.resourceNeed.needUid;
                    UserInfo userInfo = null;
                    userInfoDict.TryGetValue(uid, out userInfo);

                    if (userInfo != null)
                    {
                        uiReq.SetUserInfo(userInfo);
                    }
                }
            }
        }

        private void RenderTroopListItem(int index, GObject obj)
        {
            UIRequireItem uiQueue = (UIRequireItem) obj;
            ResourceNeed resourceNeed = tempResourceNeeds[index];
            uiQueue.InitWithData(resourceNeed);

            int uid = resourceNeed.needUid;

            // The player's own row is filled from local user data in InitWithData, so no lookup is
            // queued for it.
            if (uid != Data.Inst.User.uid)
            {
                UserInfo userInfo = null;
                userInfoDict.TryGetValue(uid, out userInfo);
                if (userInfo != null)
                {
                    uiQueue.SetUserInfo(userInfo);
                }
                else
                {
                    // need request
                    uidRequests.Add(uid);
                }
            }
        }

        private void SetSupplyLimit()
        {
            int level = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.EmbassyId);
            // Upgrade entries are indexed from zero while levels start at one, e.g. level 3 reads
            // entry 2; the embassy level must be at least 1.
            EmbassyUpgrade upgrade = Config.Inst.EmbassyUpgradeList[level - 1];

            UIUitls.Set(UI.taxLabel, upgrade.TransportTax + "%");
            // The configured limit is passed through the military buff to get the displayed
            // capacity.
            int maxValue = MilitaryBuff.Inst.TransportCapacity(upgrade.TransportLimit);
            UIUitls.Set(UI.supplyLimitLabel, maxValue);
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.RESOURCE_NEEDS, DataType.BUILDINGS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Buildings only refresh the supply limit; every other interest, here RESOURCE_NEEDS,
            // rebuilds the list.
            switch(dataType)
            {
                default:
                    {
                        RegisterDataHandler(SetData);
                        break;
                    }
                case DataType.BUILDINGS:
                    {
                        RegisterDataHandler(SetSupplyLimit);
                        break;
                    }
            }
        }
    }
}
