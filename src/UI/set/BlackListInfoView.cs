/*
 * Shows the blocked-users list with server-side user details. Each SetData sends a LoadUsersInfo
 * request for every blacklisted uid. The response is matched back to blacklist entries by uid and
 * keyed by entry id, and InidListData turns that map into two parallel lists that drive the list
 * renderer.
 */
using System.Collections.Generic;
using FairyGUI;
using nornera.proto;

namespace UI.set
{
    /// 屏蔽列表
    public class BlackListInfoView : BaseView<UIBlackListInfo>
    {
        List<int> blackIdList;
        List<UserInfo> infoList;

        public BlackListInfoView()
        {
        }
        protected override UIBlackListInfo InitUI()
        {
            return UIBlackListInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            blackIdList = new List<int>();
            infoList = new List<UserInfo>();
        }

        protected override void SetData()
        {
            GetDataFromServer();
        }

        private void GetDataFromServer()
        {
            LoadUsersInfoReq request = new LoadUsersInfoReq();
            // Asks for one uid per blacklist entry.
            data.Data.Inst.UserBlacklists.ForEach(x =>
            {
                request.searchUids.Add(x.targetUid);
            });
            request.isFaraway = false;
            HandleProcess((short)MsgId.ID_LOAD_USERS_INFO, request.ToArray(), (bytes) =>
            {
                var resp = bytes.ParseFrom<LoadUsersInfoResp>();
                if ((int)resp.code == 0)
                {
                    if (resp.userInfos != null)
                    {
                        Dictionary<int, UserInfo> dic = new Dictionary<int, UserInfo>();
                        // Keys the map by blacklist entry id, so each list item carries the id it
                        // needs alongside the user's info.
                        foreach (var x in resp.userInfos)
                        {
                            foreach (var z in data.Data.Inst.UserBlacklists)
                            {
                                if (x.uid == z.targetUid)
                                {
                                    dic.Add(z.id, x);
                                }
                            }
                        }
                        InidListData(dic);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });

        }

        private void InidListData(Dictionary<int, UserInfo> dic)
        {
            blackIdList.Clear();
            infoList.Clear();
            // A Dictionary enumerates Keys and Values in matching order, so index i of both lists
            // belongs to the same entry.
            blackIdList.AddRange(dic.Keys);
            infoList.AddRange(dic.Values);
            UI.blackList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UIBlackListItem;
                item.InitData(blackIdList[index], infoList[index]);
            };
            UI.blackList.numItems = infoList.Count;
            // The empty tip shows only when no entry matched a returned user.
            UI.emptyTip.visible = infoList.Count == 0;
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]
            {
                DataType.USER_BLACKLISTS,
            };
        }
    }
}
