/*
 * Sends mail actions to the server and updates the open mail screen from the replies. It covers
 * sending personal and union mail, reading with reward collection, replying, deleting, marking,
 * translating, and loading a battle report to replay. Each handler reads its inputs from a Params
 * bag, checks them locally where it can, passes a serialized request to HandleProcess, and in the
 * reply delegate either refreshes the current MailHomeView or reports the error code. When no
 * MailHomeView is current at reply time, a successful reply leaves the screen untouched.
 */
using System.Collections.Generic;
using controller;
using data;
using manager;
using nornera.proto;
using UI.mail;
using UnityEngine;
using war;

namespace controller
{
    /// <summary>
    /// Handlers pull their inputs from Params by string key, so the key names used here must match
    /// those set by the callers.
    /// </summary>
    public class MailController : BaseController
    {
        /// <summary>
        /// Sends a personal mail to "userName"; the title and content are checked locally, the
        /// recipient name is not.
        /// </summary>
        public void SendPersonMailFunc(Params _params)
        {
            string _userName = _params.GetString("userName");
            string _title = _params.GetString("title");
            string _content = _params.GetString("content");

            // Title and content must each be non-empty and within the configured maximum; with a
            // title limit of 30, a 30-character title passes and a 31-character one stops here.
            if (_title.Length > 0 && _content.Length > 0 && _title.Length <= config.Config.Inst.Constants.MaxMailTitleLength &&
                _content.Length <= config.Config.Inst.Constants.MaxMailContentLength)
            {
                SendPersonMailReq req = new SendPersonMailReq();
                req.userName = _userName;
                req.title = _title;
                req.content = _content;

                HandleProcess(MsgId.ID_SEND_PERSON_MAIL, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                UIManager.Tips(MessageKey.Mail_sendSuccess, GameTips.TIPSICON.NORMAL);

                                CloseCurrent();
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                // Any failed length rule, too long as well as empty, ends up in this debug log,
                // and nothing is shown to the player.
                LogUtils.D("empty");
            }
        }

        /// <summary>
        /// Same length rules as a personal mail, without a recipient; on success a tip is shown and
        /// the current view is closed.
        /// </summary>
        public void SendUnionMailFunc(Params _params)
        {
            string _title = _params.GetString("title");
            string _content = _params.GetString("content");

            if (_title.Length > 0 && _content.Length > 0 && _title.Length <= config.Config.Inst.Constants.MaxMailTitleLength &&
                _content.Length <= config.Config.Inst.Constants.MaxMailContentLength)
            {
                SendUnionMailReq req = new SendUnionMailReq();
                req.title = _title;
                req.content = _content;

                HandleProcess(MsgId.ID_SEND_UNION_MAIL, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                UIManager.Tips(MessageKey.Mail_sendSuccess, GameTips.TIPSICON.NORMAL);

                                CloseCurrent();
                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                LogUtils.D("empty");
            }
        }

        /// <summary>
        /// Marks the mail groups in "list" as read and claims their rewards in a single request.
        /// </summary>
        public void ReadMailAndGetReward(Params _params)
        {
            List<int> list = _params.GetObject("list") as List<int>;

            ReadMailAndGetAwardReq request = new ReadMailAndGetAwardReq();
            // Each id from the caller's list is copied into the request's groupIds in order.
            list.ForEach(x => request.groupIds.Add(x));

            HandleProcess(MsgId.ID_READ_MAIL_AND_GET_AWARD, ProtoUtils.ToArray(request),
                delegate(byte[] pbByteArray)
                {
                    ReadMailAndGetAwardResp resp = ProtoUtils.ParseFrom<ReadMailAndGetAwardResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            // The view is refreshed with the group ids and things returned by the
                            // server, not with the list that was sent.
                            MailHomeView view = UIManager.GetCurrentView<MailHomeView>();
                            if (view != null)
                            {
                                view.RefreshAfterReadAll(resp.groupIds, resp.things);
                            }

                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });
        }

        /// <summary>
        /// The "mailId" argument is sent as the groupId of the reply.
        /// </summary>
        public void ReplyMailFunc(Params _params)
        {
            ReplyMailReq req = new ReplyMailReq();
            req.groupId = _params.GetInt("mailId");            
            req.content = _params.GetString("content");

            HandleProcess(MsgId.ID_REPLY_MAIL, ProtoUtils.ToArray(req),
                delegate (byte[] pbByteArray)
                {
                    ReplyMailResp resp = ProtoUtils.ParseFrom<ReplyMailResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            MailHomeView view = UIManager.GetCurrentView<MailHomeView>();
                            if (view != null)
                            {
                                // The personal mail list is rebuilt from the mail returned in the
                                // reply.
                                view.UI.mailContent.RefreshPersonMailList(resp.personMail);
                            }

                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });

        }

        /// <summary>
        /// Deletes the groups in "list"; "type" is passed as an int and cast to the request's
        /// MailType enum.
        /// </summary>
        public void DeleteMail(Params _params)
        {
            List<int> list = _params.GetObject("list") as List<int>;
            DeleteMailReq.MailType type = (DeleteMailReq.MailType) _params.GetInt("type");

            DeleteMailReq request = new DeleteMailReq();
            list.ForEach(x => request.groupIds.Add(x));
            request.type = type;

            // An empty list sends nothing and reports nothing.
            if (request.groupIds.Count > 0)
            {
                HandleProcess(MsgId.ID_DELETE_MAIL, ProtoUtils.ToArray(request),
                    delegate(byte[] pbByteArray)
                    {
                        DeleteMailResp resp = ProtoUtils.ParseFrom<DeleteMailResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                MailHomeView view = UIManager.GetCurrentView<MailHomeView>();
                                if (view != null)
                                {
                                    view.RefreshAfterDelete(resp.groupIds);
                                    // The delete sound plays only when the mail view is current,
                                    // together with its refresh.
                                    MusicUtils.PlaySound("delete_mail");
                                }

                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
        }

        /// <summary>
        /// Sends a mark request for mail group "id"; the view is then refreshed with the group id
        /// echoed in the reply.
        /// </summary>
        public void FavorMail(Params _parmas)
        {
            int mailId = _parmas.GetInt("id");
            FavorMailReq request = new FavorMailReq();
            request.groupId = mailId;

            HandleProcess(MsgId.ID_FAVOR_MAIL, ProtoUtils.ToArray(request),
                delegate(byte[] pbByteArray)
                {
                    FavorMailResp resp = ProtoUtils.ParseFrom<FavorMailResp>(pbByteArray);
                    switch (resp.code)
                    {
                        case RetCode.SUCCESS:
                            MailHomeView view = UIManager.GetCurrentView<MailHomeView>();
                            if (view != null)
                            {                               
                                view.RefreshAfterMark(resp.groupId);
                            }

                            break;
                        default:
                            ReportNetError(resp.code);
                            break;
                    }
                });

        }

        /// <summary>
        /// Asks the server to translate the body of one mail, and does nothing unless both the
        /// TranslateMail and a current MailHomeView exist.
        /// </summary>
        public void TranslateFunc(Params _params)
        {
            TranslateMail traMail = (_params.GetObject("mail") as TranslateMail);
            MailHomeView view = UIManager.GetCurrentView<MailHomeView>();
            if (traMail != null && view != null)
            {
                // The translating flag stops a second request for the same mail while one is still
                // in flight.
                if (traMail.translating)
                {
                    return;
                }
                // The flag is set and the list redrawn before sending, so the row can show the
                // pending state right away.
                traMail.translating = true;
                view.UI.mailContent.contentList.RefreshVirtualList();
                
                TranslateReq req = new TranslateReq();
                req.text = traMail.mail.content;
                req.id = traMail.mail.id.ToString();

                HandleProcess(MsgId.ID_TRANSLATE, ProtoUtils.ToArray(req),
                    delegate(byte[] pbByteArray)
                    {
                        TranslateResp resp = ProtoUtils.ParseFrom<TranslateResp>(pbByteArray);
                        // A reply counts only if it succeeded and its id matches this mail's id as
                        // a string; any other reply takes the failure path below.
                        if (resp.code == RetCode.SUCCESS && resp.id == traMail.mail.id.ToString())
                        {
                            view.UI.mailContent.CheckTranslation(resp);
                        }
                        else
                        {
                            ReportNetError(resp.code);                                
                            // On failure the translating flag is cleared and the list redrawn, so
                            // the mail can be translated again.
                            traMail.translating = false;
                            view.UI.mailContent.contentList.RefreshVirtualList();
                        }
                    });
            }
        }

        /// <summary>
        /// Loads round battle data for report group "groupId" and enters the war scene set up for
        /// the given "warType".
        /// </summary>
        public void BattleDetail(Params _params)
        {
            int uid = _params.GetInt("uid");
            // A missing or zero "uid" falls back to the logged-in user's own uid.
            if (uid == 0)
            {
                uid = Data.Inst.User.uid;
            }
            int groupId = _params.GetInt("groupId");
            object warTypeO = _params.GetObject("warType");

            // Both ids must be positive, otherwise FAIL is reported without a request.
            if (groupId > 0 && uid > 0)
            {
                GetRoundBattleDataReq req = new GetRoundBattleDataReq();
                req.reportUid = uid;
                req.groupId = groupId;

                HandleProcess(MsgId.ID_GET_ROUND_BATTLE_DATA, ProtoUtils.ToArray(req),
                    delegate (byte[] pbByteArray)
                    {
                        GetRoundBattleDataResp resp = ProtoUtils.ParseFrom<GetRoundBattleDataResp>(pbByteArray);
                        switch (resp.code)
                        {
                            case RetCode.SUCCESS:
                                // Without a "warType" argument a successful reply changes nothing.
                                if (warTypeO != null)
                                {
                                    WarSceneLogic.WarType warType = (WarSceneLogic.WarType) warTypeO;
                                    // The shared static warParams is replaced on every success
                                    // before it is set up for the type, so no state from an
                                    // earlier battle carries over.
                                    WarSceneLogic.warParams = new WarSceneLogic.WarParams();
                                    switch (warType)
                                    {
                                        case WarSceneLogic.WarType.HUNT:
                                            // The type-specific arguments are read from _params
                                            // when the reply arrives, so they must still be in the
                                            // bag at that point.
                                            WarSceneLogic.warParams.InitHunt(resp.roundBattleResultDatas, _params.GetInt("huntBoost"), _params.GetInt("monsterLevel"));
                                            break;
                                        case WarSceneLogic.WarType.BABARIAN:
                                            WarSceneLogic.warParams.InitBabarian(resp.roundBattleResultDatas);
                                            break;
                                        case WarSceneLogic.WarType.CHALLENGE:
                                            WarSceneLogic.warParams.InitChallenge(resp.roundBattleResultDatas, _params.GetString("stage"));
                                            break;
                                        case WarSceneLogic.WarType.NORMAL:
                                            WarSceneLogic.warParams.InitNormal(resp.roundBattleResultDatas, uid);
                                            break;
                                    }

                                    // Runs after the switch for any war type; a type not listed
                                    // goes to war with freshly created, uninitialized warParams.
                                    UI.UICommon.Inst.GotoWar(true);
                                }

                                break;
                            default:
                                ReportNetError(resp.code);
                                break;
                        }
                    });
            }
            else
            {
                ReportNetError(RetCode.FAIL);
            }
        }
    }
}
