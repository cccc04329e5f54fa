/*
 * Sends temple and kingdom requests: conferring and revoking vassal titles, announcements,
 * decrees, largess and worship. Each method builds a protobuf body from _params keys, sends it
 * through HandleProcess and parses a CommonResp. On success it refreshes or closes whichever
 * affected views are found; on any other code it calls ReportNetError. No method checks anything
 * locally before sending.
 */
using System;
using config;
using data;
using manager;
using nornera.proto;
using UI.chat;
using UI.embassy;
using UI.role;
using UI.world;

namespace controller
{
    public class TempleController : BaseController
    {

        public TempleController()
        {
        }
        #region 请求
        /// <summary>
        /// 封臣封号
        /// </summary>
        /// <param name="_params"></param>
        public void AwardTitleFunc(Params _params)
        {
            // tid and targetUid are kept as locals because the response callback compares them
            // after the server answers.
            string tid = _params.GetString("tid");
            int targetUid = _params.GetInt("targetUid");
            AwardTitleReq body = new AwardTitleReq()
            {
                officerId = _params.GetString("officerId"),
                targetUid = targetUid,
                tid = tid
            };

            HandleProcess(MsgId.ID_AWARD_TITLE, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The appoint view is located with GetOpenedView, and MemberView is closed
                    // only inside this branch. If the appoint view is not found, a current
                    // MemberView stays open.
                    TempleAppointView view = GetOpenedView<TempleAppointView>();
                    if (view != null)
                    {
                        view.RefreshVassalData();

                        MemberView memberView = GetCurrentView<MemberView>();
                        if (memberView != null)
                        {
                            // CloseCurrent closes whatever window is current, which was just
                            // confirmed to be MemberView.
                            this.CloseCurrent();
                        }
                    }

                    // Role info is reloaded only when it shows the same uid that received the
                    // title.
                    RoleInfoView infoView = GetOpenedView<RoleInfoView>();
                    if (infoView != null && infoView.RoleUid == targetUid)
                    {
                        infoView.LoadRoleUserInfo();
                    }

                    // Only the title matching QueenId triggers a TempleView refresh; other titles
                    // leave it as is.
                    if (tid.Equals(Config.Inst.VassalTitleIds.QueenId))
                    {
                        TempleView templeView = GetOpenedView<TempleView>();
                        if (templeView != null)
                        {
                            templeView.RefreshUIData();
                        }
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }
        /// <summary>
        /// 撤销封臣称号
        /// </summary>
        /// <param name="_params"></param>
        public void CancelAwardTitleFunc(Params _params)
        {
            int targetUid = _params.GetInt("targetUid");
            CancelAwardTitleReq body = new CancelAwardTitleReq()
            {
                targetUid = targetUid
            };

            HandleProcess(MsgId.ID_CANCEL_AWARD_TITLE, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // Here both views are looked up with GetCurrentView rather than GetOpenedView
                    // as in AwardTitleFunc, and MemberView is not closed.
                    TempleAppointView view = GetCurrentView<TempleAppointView>();
                    if (view != null)
                    {
                        view.RefreshVassalData();
                    }
                    RoleInfoView infoView = GetCurrentView<RoleInfoView>();
                    if (infoView != null && infoView.RoleUid == targetUid)
                    {
                        infoView.LoadRoleUserInfo();
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 王国宣告
        /// </summary>
        /// <param name="_params"></param>
        public void KingdomAnnounceFunc(Params _params)
        {
            KingdomAnnounceReq body = new KingdomAnnounceReq()
            {
                announcement = _params.GetString("announcement")
            };

            HandleProcess(MsgId.ID_KINGDOM_ANNOUNCE, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The current window closes first, and ChatView is looked up afterwards, so it
                    // is refreshed only if it becomes the current view after that close.
                    this.CloseCurrent();
                    ChatView chatView = GetCurrentView<ChatView>();
                    if (chatView != null)
                    {
                        chatView.SetChatDatas(true);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 圣旨赏赐
        /// </summary>
        /// <param name="_params"></param>
        public void DecreeFunc(Params _params)
        {
            DecreeReq body = new DecreeReq()
            {
                did = _params.GetString("did")
            };

            HandleProcess(MsgId.ID_DECREE, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // Success only reports through ReportNetSuccess with the message id; no view
                    // is refreshed.
                    UIManager.ReportNetSuccess(nornera.proto.MsgId.ID_DECREE);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 国王赏赐
        /// </summary>
        /// <param name="_params"></param>
        public void GiveLargessFunc(Params _params)
        {
            GiveLargessReq body = new GiveLargessReq()
            {
                gid = _params.GetString("gid"),
                targetUid = _params.GetInt("targetUid")
            };

            HandleProcess(MsgId.ID_GIVE_LARGESS, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    UIManager.ReportNetSuccess(nornera.proto.MsgId.ID_GIVE_LARGESS);
                    // The order is: report success, close the current window, then refresh
                    // TempleGrantView only if it becomes the current view after the close.
                    this.CloseCurrent();
                    TempleGrantView view = GetCurrentView<TempleGrantView>();
                    if (view != null)
                    {
                        view.RefreshGrantData();
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// 王后朝拜
        /// </summary>
        /// <param name="_params"></param>
        public void WorshipFunc(Params _params)
        {
            WorshipReq body = new WorshipReq()
            {
                targetUid = _params.GetInt("targetUid")
            };

            HandleProcess(MsgId.ID_WORSHIP, ProtoUtils.ToArray(body), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                // Success produces no visible effect here; only failure codes are reported.
                if (resp.code != RetCode.SUCCESS)
                {
                    ReportNetError(resp.code);
                }
            });
        }
        #endregion
    }
}
