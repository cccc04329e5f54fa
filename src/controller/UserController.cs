/*
 * Sends user-related requests to the server and applies the replies, covering login extras,
 * teleporting, user lookups and reward claims. Each public method reads its inputs from a Params
 * bag, builds a protobuf request and passes it with a MsgId to HandleProcess. It also passes a
 * callback that parses the reply bytes into the matching response type and branches on its
 * RetCode. On success the callback may write into LocalCache, move the map view, play a sound or
 * notify the UI, and any other code goes to ReportNetError. Transfer can place a cost confirmation
 * in front of the send when buyAndUse is set.
 */
namespace controller
{
    using System;
    using System.Collections.Generic;
    using data;
    using manager;
    using nornera.proto;

    public class UserController : BagController
    {
        #region 网络命令

        /// <summary>
        /// 惰性登陆需要获取的额外信息
        /// </summary>
        public void LazyLoginDataFunc()
        {
            LazyLoginDataReq req = new LazyLoginDataReq();
            
            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_LAZY_LOGIN_DATA, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
            {
                // 2接收到返回协议之后的处理
                LazyLoginDataResp resp = ProtoUtils.ParseFrom<LazyLoginDataResp>(pbByteArray);
                // Only a SUCCESS reply touches the cache; any other code leaves every cached value
                // as it was.
                if (resp.code == RetCode.SUCCESS)
                {
                    // 数据初始化
                    data.LocalCache.Inst.LazyLoginDataComplete = true;

                    // A null list leaves the previously cached troops in place instead of clearing
                    // them.
                    if (resp.marchingTroopss != null)
                    {
                        // 领地行军书
                        data.LocalCache.Inst.RelatedTroops = resp.marchingTroopss;
                    }
                    if (resp.chatChannelDatas != null)
                    {
                        // 保存聊天频道信息和聊天历史记录
                        foreach (ChatChannelData cc in resp.chatChannelDatas)
                        {
                            // Each entry carries its own channel and that channel's messages, so
                            // the cache is seeded once per channel in the reply.
                            data.LocalCache.Inst.InitChannelChats(cc.chatChannel, cc.chatMessage);
                        }
                    }

                    // 未读邮件
                    data.LocalCache.Inst.UnreadMails = resp.unreadMails;

                    // 联盟外交(为了显示联盟功能按钮上红点)
                    data.LocalCache.Inst.UpdateAllianceLazyRedDot(resp.unionDiplomacy);

                    // 3向UI模块发消息
                    GameNotification.Inst.SendNotifiaction(NotificationType.LAZY_LOGIN_COMPLETE, new Params()
                    {
                        {"response", resp}
                    });
                }
                else
                {
                    // The reply's code is passed on unchanged, so the user sees the server's
                    // reason.
                    ReportNetError(resp.code);
                }
            });
        }
        /// <summary>
        /// Teleports using the goods id gid to the kingdom and packed coordinate targetXy; when
        /// buyAndUse is true the item is bought in the same request after the player confirms the
        /// cost.
        /// </summary>
        public void Transfer(Params _params)
        {
            string gid = _params.GetString("gid");
            string kingdom = _params.GetString("kingdom");
            int targetXy = _params.GetInt("targetXy");
            bool buyAndUse = _params.GetBool("buyAndUse");

            // The closure captures the four values read above, so a send that runs later, after
            // the confirmation dialog, still uses the values from the original call.
            Action transferAciton = delegate {
                TransferReq req = new TransferReq()
                {
                    gid = gid,
                    kingdom = kingdom,
                    targetXy = targetXy,
                    buyAndUse = buyAndUse
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_TRANSFER, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // For the random-teleport item the map jumps to the player's own city from
                        // Data.Inst.City instead of staying at the placement target.
                        if (gid.Equals(config.Config.Inst.GoodsIds.RandomTeleportId))
                        {
                            // 如果是传送到安全区，默认进入城内
                            UI.UICommon.Inst.GotoMap(data.Data.Inst.City.xy, data.Data.Inst.City.kingdom, true, false);
                        }
                        else
                        {
                            // If no world scene logic is found, the success path does nothing
                            // further; otherwise it leaves place mode, plays the deploy sound and
                            // asks listeners to recenter.
                            WorldSceneLogic logic = ObjectUtils.WorldSceneLogic();
                            if (logic != null)
                            {
                                logic.ExitPlaceMode();
                                MusicUtils.PlaySound("deploy", 1f);
                                GameNotification.Inst.SendNotifiaction(NotificationType.SET_CENTER_POS, null);
                            }
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            };

            if (buyAndUse)
            {
                // The price comes from any shop entry selling this gid; with no entry the cost is
                // 0 and the confirmation is still shown.
                config.Shop shop = BagCommon.Inst.GetAnyShopItemByGid(gid);
                int cost = shop != null ? shop.Price : 0;
                UI.UICommon.Inst.CheckCostConfirm(UI.CostConfirmType.BUY, cost, transferAciton);
            }
            else
            {
                // Without a purchase no dialog is shown and the request goes out at once.
                transferAciton();
            }
        }

        /// <summary>
        /// 擒获野蛮人
        /// </summary>
        public void CatchUserRoleFunc(Params _params)
        {
            int prisonerUid = _params.GetInt("prisonerUid");

            // A uid of zero or below sends nothing and reports nothing.
            if (prisonerUid > 0)
            {
                CatchUserRoleReq req = new CatchUserRoleReq()
                {
                    prisonerUid = prisonerUid
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_CATCH_USER_ROLE, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // A successful catch only writes the code to the debug log; nothing else
                        // changes here.
                        LogUtils.D("retcode: " + resp.code);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// 根据用户id加载用户信息
        /// </summary>
        public void LoadUserInfoFunc(Params _params)
        {
            int searchUid = _params.GetInt("searchUid");

            // Only positive uids are requested; other values return silently.
            if (searchUid > 0)
            {
                LoadUserInfoReq req = new LoadUserInfoReq()
                {
                    searchUid = searchUid
                };

                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_LOAD_USER_INFO, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {
                    // 2接收到返回协议之后的处理
                    LoadUserInfoResp resp = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// 批量查询用户头像信息（联盟情报）
        /// </summary>
        public void LoadUsersInfoFunc(Params _params)
        {
            // The caller must store a non-null List<int> under searchUids, because the cast and
            // the Count check below both rely on it.
            List<int> searchUids = (List<int>)_params.GetObject("searchUids");

            // An empty list sends no request.
            if (searchUids.Count > 0)
            {
                LoadUsersInfoReq req = new LoadUsersInfoReq();
                // Ids are copied one by one into the request's repeated field in list order, with
                // duplicates kept.
                foreach (var uid in searchUids)
                {
                    req.searchUids.Add(uid);
                }
                // 1向服务器发送请求协议
                HandleProcess(MsgId.ID_LOAD_USERS_INFO, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
                {

                    // 2接收到返回协议之后的处理
                    LoadUsersInfoResp resp = ProtoUtils.ParseFrom<LoadUsersInfoResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }


        /// <summary>
        /// 领取活动奖励
        /// </summary>
        public void GetEventAwardFunc(Params _params)
        {
            // eid and awardId are sent exactly as read, with no local check.
            GetEventAwardReq req = new GetEventAwardReq()
            {
                eid = _params.GetString("eid"),
                awardId = _params.GetString("awardId")
            };

            // 1向服务器发送请求协议
            HandleProcess(MsgId.ID_GET_EVENT_AWARD, ProtoUtils.ToArray(req), delegate(byte[] pbByteArray)
            {
                // 2接收到返回协议之后的处理
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // Success only plays the reward sound here.
                    MusicUtils.PlaySound("get_reward", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        #endregion
    }
}
