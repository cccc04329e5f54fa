/*
 * Ranking screen that asks the server for a rank list for the chosen tab and scope, fills a list
 * with person or union rows, and keeps a pinned 'my rank' row at the top or bottom while the
 * player's own row is scrolled out of view. BeforeData resets state and sends the first
 * GET_RANK_LIST, and tab changes or the whichRank toggle send it again. Replies arrive through
 * ServerDataCallBack, which stores the rows and calls InitMyRankItem. That method loads the
 * player's or union's own info, fills the pinned row, then calls InitList to set the row count and
 * fire onScroll once.
 */
using System;
using config;
using data;
using FairyGUI;
using nornera.proto;
using UnityEngine;
using System.Collections.Generic;
using manager;
namespace UI.set
{
    public class RankInfoView : BaseView<UIRankInfo>
    {

        private List<UserInfo> userList;
        private List<UnionInfo> unionList;

        /// <summary>
        /// 1-based position of the player's row in the current list. It is 0 after a reset, -1 on a
        /// union tab when the player has no union, and 10000 when the union is not in the list. It
        /// is static, so all instances share it, and the scroll handler only places the pinned row
        /// when the value lies between 1 and numItems.
        /// </summary>
        public static int myRank;

        /// <summary>
        /// Set from the tab name in InitList and read by ListItemRender to choose userList or
        /// unionList, so it must match the list that numItems was taken from.
        /// </summary>
        private bool isPersonPage;
        private static EventCallback1 bgk;
        public RankInfoView()
        {
        }

        protected override UIRankInfo InitUI()
        {
            return UIRankInfo.CreateInstance();
        }

        protected override void BeforeData()
        {
            isPersonPage = true;
            UI.myRankItem.visible = false;
            userList = new List<UserInfo>();
            unionList = new List<UnionInfo>();
            myRank = 0;
            // Registers ListItemRender to draw rows, with an empty click action.
            UIUitls.SetList(UI.rankList, ListItemRender, x => { }, true);
            int cmd = (int)CommandType.GET_RANK_LIST;
            Params param = new Params();
            // The request type comes from the tab page name together with the whichRank toggle,
            // through GetRankType.
            param.Add("type", (int)GetRankType(UI.tabState.selectedPage));
            SendCommand((CommandType)cmd, param);

            int CastleMaxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            int CastleUpgradeMaxLevel = BuildingCommon.Inst.GetBuildingUpgradeMaxLevel(Config.Inst.BuildingIds.CastleId);
            // whichRank, the scope toggle, is shown only once the castle's max level has reached
            // its upgrade max level. While it is hidden, GetRankType still reads its selected
            // state.
            if(CastleMaxLevel < CastleUpgradeMaxLevel)
            {
                UI.whichRank.visible = false;
            }
            else
            {
                UI.whichRank.visible = true;
            }
        }

        protected override void SetData()
        {

        }

        /// <summary>
        /// Maps a tab page name to a request type. A selected whichRank picks the *_ALL types,
        /// otherwise the *_SERVER types. Unknown names fall back to KILL_ALL or KILL_SERVER; for
        /// example, a page named "foo" with whichRank cleared reaches the final return and gets
        /// KILL_SERVER.
        /// </summary>
        private GetRankListReq.RankType GetRankType(string type)
        {
            if (UI.whichRank.selected)
            {
                switch (type)
                {
                    case "personKill":
                        return GetRankListReq.RankType.KILL_ALL;
                    case "personPower":
                        return GetRankListReq.RankType.POWER_ALL;
                    case "unionKill":
                        return GetRankListReq.RankType.KILL_UNION_ALL;
                    case "unionPower":
                        return GetRankListReq.RankType.POWER_UNION_ALL;
                    default:
                        return GetRankListReq.RankType.KILL_ALL;
                }
            }
            else
            {
                switch (type)
                {
                    case "personKill":
                        return GetRankListReq.RankType.KILL_SERVER;
                    case "personPower":
                        return GetRankListReq.RankType.POWER_SERVER;
                    case "unionKill":
                        return GetRankListReq.RankType.KILL_UNION_SERVER;
                    case "unionPower":
                        return GetRankListReq.RankType.POWER_UNION_SERVER;
                }
            }
            return GetRankListReq.RankType.KILL_SERVER;
        }

        protected override void Handle()
        {
            UI.tabState.onChanged.Set(() => {
                // Rows are cleared and the pinned row hidden before sending, so stale data does
                // not show while the new list loads.
                UI.rankList.numItems = 0;
                UI.myRankItem.visible = false;
                GetRankListReq.RankType type = GetRankType(UI.tabState.selectedPage);

                Params param = new Params();
                param.Add("type", (int)type);
                SendCommand(CommandType.GET_RANK_LIST, param);
            });

            // Clicking the scope toggle reuses the tab handler, so a change of scope sends the
            // request again for the current tab.
            UI.whichRank.onClick.Set(()=> {
                UI.tabState.onChanged.Call();
            });

            UI.rankList.scrollPane.onScroll.Add(() => {
                // The pinned row is only placed on person tabs or when the player has a union. On
                // union tabs without a union, the pinned row stays as InitList left it.
                if(isPersonPage || data.Data.Inst.User.unionId != 0)
                {
                    if (myRank > 0 && myRank -1 < UI.rankList.numItems)
                    {
                        // The row offset assumes every row is as tall as myRankItem plus the
                        // list's line gap. For example, rank 5 with height 100 and gap 10 gives 4
                        // * 110 = 440.
                        float myRankPos = (myRank - 1) * (UI.myRankItem.height + UI.rankList.lineGap);
                        //myRankItem相对rankList在上面
                        if (UI.rankList.scrollPane.posY > myRankPos)
                        {
                            UI.myRankState.SetSelectedPage("top");
                        }
                        //myRankItem相对rankList在下面
                        else if (UI.rankList.scrollPane.posY + UI.rankList.height - UI.myRankItem.height < myRankPos)
                        {
                            UI.myRankState.SetSelectedPage("bottom");
                        }
                        else
                        {
                            UI.myRankState.SetSelectedPage("hide");
                        }
                        // At either scroll end, the estimate above is replaced by a check of the
                        // rendered child at that offset, using root coordinates. If the row's
                        // tempObj marker lies below the list's bottom edge, the row is pinned to
                        // the bottom; if its top is above the list, it is pinned to the top.
                        if (UI.rankList.scrollPane.percY == 0 || UI.rankList.scrollPane.percY == 1)
                        {
                            Vector2 rankListRootPos = UI.rankList.LocalToRoot(Vector2.zero, GRoot.inst);
                            // tempObj is moved to the list's bottom-left corner so that this edge
                            // can be read in root coordinates.
                            UI.tempObj.SetXY(UI.rankList.x, UI.rankList.y + UI.rankList.height);

                            Vector2 tempPos = UI.tempObj.LocalToRoot(Vector2.zero, GRoot.inst);
                            GObject[] objs = UI.rankList.GetChildren();

                            for (int i = 0; i < objs.Length; i++)
                            {
                                // A child matches only if its y equals the computed offset
                                // exactly. If none matches, the choice made above stays.
                                if (objs[i].y == myRankPos)
                                {
                                    UIRankItem myRank = objs[i] as UIRankItem;
                                    Vector2 rankPos = objs[i].LocalToRoot(Vector2.zero, GRoot.inst);
                                    if (myRank.tempObj.LocalToRoot(Vector2.zero, GRoot.inst).y > tempPos.y)
                                    {
                                        UI.myRankState.SetSelectedPage("bottom");
                                    }
                                    else if (rankPos.y < rankListRootPos.y)
                                    {
                                        UI.myRankState.SetSelectedPage("top");
                                    }
                                    else
                                    {
                                        UI.myRankState.SetSelectedPage("hide");
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When myRank lies outside the listed rows, the pinned row is shown unless
                        // the list is scrolled to its very bottom.
                        UI.myRankItem.visible = !UI.rankList.scrollPane.isBottomMost;
                    }
                }
            });
        }

        /// <summary>
        /// Union rows come first: if the reply holds any unionInfos, its userInfos are ignored. If
        /// both are null or empty, the lists and the screen stay unchanged. myRank is taken from
        /// the reply only for person lists; union rank is worked out in InitMyRankItem.
        /// </summary>
        public void ServerDataCallBack(GetRankListResp resp)
        {
            if(resp.unionInfos != null && resp.unionInfos.Count > 0)
            {
                unionList.Clear();
                resp.unionInfos.ForEach(x => { unionList.Add(x); });
                InitMyRankItem();
            }
            else if(resp.userInfos != null && resp.userInfos.Count > 0)
            {
                userList.Clear();
                resp.userInfos.ForEach(x => { userList.Add(x); });
                myRank = resp.myRank;
                InitMyRankItem();
            }
        }

        /// <summary>
        /// Resets the pinned row to "bottom" and scrolls to the top. It then fetches the player's
        /// own user or union info, and only calls InitList after that second request succeeds. On
        /// failure the error is reported and the list is not refilled.
        /// </summary>
        private void InitMyRankItem()
        {
            UI.myRankState.SetSelectedPage("bottom");
            UI.rankList.scrollPane.ScrollTop();
            if (UI.tabState.selectedPage.Contains("person"))
            {
                LoadUserInfoReq req = new LoadUserInfoReq { searchUid = data.Data.Inst.User.uid };
                HandleProcess((short)MsgId.ID_LOAD_USER_INFO, req.ToArray(), delegate (byte[] pbByteArray) {
                    LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        UI.myRankItem.InitPersonData(myRank, resp.userInfo, UI.tabState.selectedPage);
                        InitList();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            //union
            else
            {
                if(data.Data.Inst.Union.unionId != 0)
                {
                    LoadUnionInfoReq unionReq = new LoadUnionInfoReq();
                    unionReq.unionId = data.Data.Inst.Union.unionId;
                    HandleProcess((short)MsgId.ID_LOAD_UNION_INFO, unionReq.ToArray(), delegate (byte[] pbByteArray) {
                        LoadUnionInfoResp resp = pbByteArray.ParseFrom<LoadUnionInfoResp>();
                        if (resp.code == RetCode.SUCCESS)
                        {
                            myRank = -1;
                            // Union rank is the 1-based index of the player's union in unionList.
                            // For example, a match at index 2 gives rank 3. No match gives 10000,
                            // which the scroll handler treats as outside the list.
                            for (int i = 0; i < unionList.Count; i++)
                            {
                                if (data.Data.Inst.Union.unionId == unionList[i].unionId)
                                {
                                    myRank = i + 1;
                                    break;
                                }
                            }
                            myRank = myRank == -1 ? 10000 : myRank;
                            UI.myRankItem.InitUnionData(myRank, resp.unionInfo, UI.tabState.selectedPage);
                            InitList();
                        }
                        else
                        {
                            ReportNetError(resp.code);
                        }
                    });
                }
                else
                {
                    // -1 together with a hidden pinned row marks a player without a union.
                    myRank = -1;
                    UI.myRankItem.visible = false;
                    InitList();
                }
            }
        }


        /// <summary>
        /// index is 0-based, so the rank shown is index + 1. isPersonPage must already match the
        /// tab, or the wrong list is read.
        /// </summary>
        private void ListItemRender(int index, FairyGUI.GObject obj)
        {
            UIRankItem item = obj as UIRankItem;
            if (isPersonPage)
            {
                item.InitPersonData(index + 1, userList[index], UI.tabState.selectedPage);
            }
            else
            {
                item.InitUnionData(index + 1, unionList[index], UI.tabState.selectedPage);
            }
        }



        private void InitList()
        {
            // isPersonPage is updated before numItems so that rows drawn by the count change read
            // the right list.
            isPersonPage = UI.tabState.selectedPage.Contains("person");
            UI.rankList.numItems = UI.tabState.selectedPage.Contains("person") ? userList.Count : unionList.Count;
            // The pinned row shows on every tab when the player has a union, and only on person
            // tabs otherwise.
            UI.myRankItem.visible = data.Data.Inst.User.unionId != 0 ? true : isPersonPage;
            UI.myRankItem.buttonState.SetSelectedPage("down");
            // Calling onScroll once places the pinned row for the new list without waiting for the
            // user to scroll.
            UI.rankList.scrollPane.onScroll.Call();
        }


        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
