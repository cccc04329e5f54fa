/*
 * Turns union actions from the UI, each passed as a Params bag, into protobuf requests and applies
 * the server's reply on the client. It covers creating, joining, leaving and disbanding unions,
 * member ranks and officers, union info edits, applications, diplomacy messages, gifts,
 * technology, help requests, barbarian goods, invitations, the union castle and the vortex. Each
 * method reads its arguments and rejects some input locally: ids of zero or less, a player who is
 * not leader, too few diamonds, or an invalid name. It then sends the request's ToArray bytes to
 * HandleProcess with a MsgId and a callback that parses the reply. On RetCode.SUCCESS the callback
 * updates Data.Inst, the views or the world scene; on any other code it passes the code to
 * ReportNetError. Actions that cost diamonds are sent only from inside the callback given to
 * UICommon.Inst.CheckCostConfirm.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using nornera;
using nornera.proto;
using data;
using config;
using UI;
using UI.union;
using UI.components;
using manager;

namespace controller
{
	/// <summary>
	/// Declares no fields. Everything it reads or changes lives in the Data, Config, UIManager and
	/// UICommon singletons or in the views, so each callback works with whatever those hold when
	/// the reply arrives.
	/// </summary>
	public class UnionController : BaseController
	{
        public UnionController() : base() { }

        /// <summary>
        /// Creating a union runs four gates in order: the name and tag check, the diamond check,
        /// the cost confirmation, then the server request. The new union's data is loaded only
        /// after a successful reply.
        /// </summary>
        public void CreateUnionFunc(Params _params)
        {
            string unionName = _params.GetString("unionName");
            string unionTag = _params.GetString("unionTag");
            // The name and tag check comes first, so a bad name shows its own message even when
            // diamonds are also short. MessageKey.None means both the name and the tag passed.
            MessageKey errorKey = UnionCommon.Inst.CheckUnionNameAndTagError(unionName, unionTag);
            if (errorKey != MessageKey.None)
            {
                Tips(errorKey, GameTips.TIPSICON.ALERT);
                return;
            }
            // The configured creation cost is checked locally. For example, 400 diamonds against a
            // cost of 500 reports DIAMOND_SHORTAGE, and no confirmation is ever shown.
            if (Data.Inst.User.diamond < Config.Inst.Constants.CreateUnionDiamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }
            // The request is built only inside the confirmation callback, so nothing reaches the
            // server unless that callback is invoked. unionFlag and language are read from _params
            // only at that moment.
            UICommon.Inst.CheckCostConfirm(CostConfirmType.DEFAULT, Config.Inst.Constants.CreateUnionDiamond, () =>
            {
                CreateUnionReq req = new CreateUnionReq()
                {
                    unionName = unionName,
                    unionTag = unionTag,
                    unionFlag = _params.GetString("unionFlag"),
                    language = _params.GetString("language"),
                };
                HandleProcess((short)MsgId.ID_CREATE_UNION, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CreateUnionResp resp = ProtoUtils.ParseFrom<CreateUnionResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // Both the union data and the union list data are loaded before CloseAll,
                        // so the new union is already in Data when UnionHomeView opens.
                        Data.Inst.Init(resp.unionData);
                        Data.Inst.Init(resp.unionListData);
                        LogUtils.D("retcode: " + resp.code);
                        CloseAll();
                        UIManager.Inst.OpenFull<UnionHomeView>();
                        // This notification is sent after the views change. Leave, disband and
                        // join send the same one.
                        GameNotification.Inst.SendNotifiaction(NotificationType.UNION_ENTER_OR_EXIST);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });
        }

        /// <summary>
        /// An id of zero or less is dropped silently: no request is sent and nothing is logged.
        /// </summary>
        public void ApplyJoinUnionFunc(Params _params)
        {
            int unionId = _params.GetInt("unionId");
            if (unionId > 0)
            {
                ApplyJoinReq req = new ApplyJoinReq()
                {
                    unionId = unionId
                };
                HandleProcess((short)MsgId.ID_APPLY_JOIN, req.ToArray(), (byte[] pbByteArray) =>
                {
                    ApplyJoinResp resp = ProtoUtils.ParseFrom<ApplyJoinResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        Tips(MessageKey.UnionApply_tip, GameTips.TIPSICON.NORMAL);
                        // Either data block may be missing from the reply. Each one is loaded only
                        // when present, and otherwise the existing Data stays as it was.
                        if (resp.unionData != null)
                        {
                            Data.Inst.Init(resp.unionData);
                        }
                        if (resp.unionListData != null)
                        {
                            Data.Inst.Init(resp.unionListData);
                        }
                        // After the reply, the local union record decides the screen. A unionId
                        // above zero means the player is now in a union, and the view switches to
                        // the union home. Otherwise the join list is told that this union was
                        // applied to.
                        if (Data.Inst.Union != null && Data.Inst.Union.unionId > 0)
                        {
                            CloseAll();
                            UIManager.Inst.OpenFull<UnionHomeView>();
                        }
                        else
                        {
                            // The join view is looked up with GetOpenedView. If it is not found,
                            // the apply state is simply not refreshed.
                            UnionJoinView unonView = GetOpenedView<UnionJoinView>();
                            if (unonView != null)
                            {
                                unonView.RefreshApplyData(unionId);
                            }
                        }
                        // The sound and the notification follow every success, whichever branch
                        // ran above.
                        MusicUtils.PlaySound("apply_union", 1f);
                        GameNotification.Inst.SendNotifiaction(NotificationType.UNION_ENTER_OR_EXIST);
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// The request carries no fields; the server works out which union to leave.
        /// </summary>
        public void LeaveUnionFunc()
        {
            LeaveUnionReq req = new LeaveUnionReq();
            HandleProcess((short)MsgId.ID_LEAVE_UNION, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The local diplomacy cache is reset and the union data deleted before
                    // CloseAll and the notification. This way the union is already gone from Data
                    // when the notification goes out.
                    LocalCache.Inst.UnionDiplomacyRestZero();
                    Data.Inst.DeleteUnion();
                    CloseAll();
                    GameNotification.Inst.SendNotifiaction(NotificationType.UNION_ENTER_OR_EXIST);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// On success, disbanding only closes all views and sends the notification. Unlike
        /// LeaveUnionFunc, this method clears no local cache or union data.
        /// </summary>
        public void DisbandUnionFunc()
        {
            DisbandUnionReq req = new DisbandUnionReq();
            HandleProcess((short)MsgId.ID_DISBAND_UNION, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseAll();
                    GameNotification.Inst.SendNotifiaction(NotificationType.UNION_ENTER_OR_EXIST);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Loads the member list, either for the player's own union or for another one.
        /// </summary>
        public void LoadUnionMembersFunc(Params _params)
        {
            int unionId = _params.GetInt("unionId");
            bool isFaraway = _params.GetBool("isFaraway");
            LoadUnionMembersReq req = new LoadUnionMembersReq();
            req.isFaraway = isFaraway;
            // unionId is set only for a foreign union and otherwise stays at the proto default.
            // For example, with a user unionId of 12: a request for 12 leaves unionId unset, while
            // a request for 30 sends 30. isFaraway is always sent.
            if (Data.Inst.User.unionId != unionId)
            {
                req.unionId = unionId;
            }
            HandleProcess((short)MsgId.ID_LOAD_UNION_MEMBERS, req.ToArray(), (byte[] pbByteArray) =>
            {
                LoadUnionMembersResp resp = ProtoUtils.ParseFrom<LoadUnionMembersResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    LogUtils.D("retcode: " + resp.code + "++++" + resp.userInfos.Count);
                    // The list goes only to a UnionMemberView that is current when the reply
                    // arrives. If another view is on top, the list is discarded.
                    if (resp.userInfos != null)
                    {
                        UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                        if (unonView != null)
                        {
                            unonView.LoadMembersCallBack(resp.userInfos);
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
        /// On success, promote, demote and kick all ask the current member view to RefreshMembers
        /// rather than changing its list locally. Promote and demote also show the rank-change tip.
        /// memberUid is not range-checked here.
        /// </summary>
        public void PromoteMembersFunc(Params _params)
        {
            PromoteMembersReq req = new PromoteMembersReq()
            {
                memberUid = _params.GetInt("memberUid"),
            };
            HandleProcess((short)MsgId.ID_PROMOTE_MEMBERS, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // UIManager.Inst.Tips is called directly here, while other methods use the
                    // inherited Tips.
                    UIManager.Inst.Tips(MessageKey.Union_posChange, GameTips.TIPSICON.NORMAL);
                    UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                    if (unonView != null)
                    {
                        unonView.RefreshMembers();
					}
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Same flow as PromoteMembersFunc with the demote message id. The same rank-change tip is
        /// shown and the member list reloads.
        /// </summary>
        public void DemoteMembersFunc(Params _params)
        {
            DemoteMembersReq req = new DemoteMembersReq()
            {
                memberUid = _params.GetInt("memberUid"),
            };
            HandleProcess((short)MsgId.ID_DEMOTE_MEMBERS, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    UIManager.Inst.Tips(MessageKey.Union_posChange, GameTips.TIPSICON.NORMAL);
                    UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                    if (unonView != null)
                    {
                        unonView.RefreshMembers();
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Same flow as PromoteMembersFunc with the kick message id, but success only logs and
        /// reloads the member list; no tip is shown.
        /// </summary>
        public void KickMembersFunc(Params _params)
        {
            KickMembersReq req = new KickMembersReq()
            {
                memberUid = _params.GetInt("memberUid"),
            };
            HandleProcess((short)MsgId.ID_KICK_MEMBERS, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    LogUtils.D("retcode: " + resp.code);
                    UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                    if (unonView != null)
                    {
                        unonView.RefreshMembers();
					}
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Appoints a member to an officer slot; only the leader may do this.
        /// </summary>
        public void AppointOfficerFunc(Params _params)
        {
            // The privilege check is local. Any position other than UNION_POS_LEADER reports
            // UNION_INSUFFICIENT_PRIVILEGE, and no request is sent.
            if (Data.Inst.User.unionPos != User.UnionPos.UNION_POS_LEADER)
            {
                ReportNetError(RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                return;
            }
            int memberUid = _params.GetInt("memberUid");
            if (memberUid > 0)
            {
                int num = _params.GetInt("unionOfficer");
                // The int becomes the request enum by name: GetName turns it into a member name,
                // and Parse turns that name back into the enum. An int with no named member makes
                // GetName return null, and Enum.Parse then throws ArgumentNullException.
                string name = Enum.GetName(typeof(AppointOfficerReq.UnionOfficer), num);
                AppointOfficerReq.UnionOfficer unionOfficer = (AppointOfficerReq.UnionOfficer)Enum.Parse(typeof(AppointOfficerReq.UnionOfficer), name);
                AppointOfficerReq req = new AppointOfficerReq()
                {
                    memberUid = memberUid,
                    unionOfficer = unionOfficer,
                };
                HandleProcess((short)MsgId.ID_APPOINT_OFFICER, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        LogUtils.D("retcode: " + resp.code);
                        // CloseCurrent runs before the lookup. The member list is refreshed only
                        // if UnionMemberView is the current view once the top view has closed.
                        CloseCurrent();
                        UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                        if (unonView != null)
                        {
                            unonView.RefreshMembers();
                        }
                     }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                // A memberUid of zero or less is only logged; no request is sent.
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Removes an officer appointment. It uses the same leader-only local check and positive
        /// memberUid rule as AppointOfficerFunc, but it does not close the current view on success.
        /// </summary>
        public void CancelAppointOfficerFunc(Params _params)
        {
            if (Data.Inst.User.unionPos != User.UnionPos.UNION_POS_LEADER)
            {
                ReportNetError(RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                return;
            }
            int memberUid = _params.GetInt("memberUid");
            if (memberUid > 0)
            {
                CancelAppointOfficerReq req = new CancelAppointOfficerReq()
                {
                    memberUid = memberUid,
                };
                HandleProcess((short)MsgId.ID_CANCEL_APPOINT_OFFICER, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        LogUtils.D("retcode: " + resp.code);
                        UnionMemberView unonView = GetCurrentView<UnionMemberView>();
                        if (unonView != null)
                        {
                            unonView.RefreshMembers();
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Toggles one privilege for one union position. The leader check runs first, as in the
        /// officer methods.
        /// </summary>
        public void EditUnionPrivilegeFunc(Params _params)
        {
            if (Data.Inst.User.unionPos != User.UnionPos.UNION_POS_LEADER)
            {
                ReportNetError(RetCode.UNION_INSUFFICIENT_PRIVILEGE);
                return;
            }
            int unionPos = _params.GetInt("unionPos");
            // The same name round-trip as in AppointOfficerFunc: a unionPos int with no named
            // member throws in Enum.Parse.
            string name = Enum.GetName(typeof(EditUnionPrivilegeReq.UnionPos), unionPos);
            EditUnionPrivilegeReq.UnionPos unionPos2 = (EditUnionPrivilegeReq.UnionPos)Enum.Parse(typeof(EditUnionPrivilegeReq.UnionPos), name);
            // pid is passed through as a string and is not checked. selected says whether the
            // privilege is granted or removed for that position.
            EditUnionPrivilegeReq req = new EditUnionPrivilegeReq()
            {
                pid = _params.GetString("pid"),
                unionPos = unionPos2,
                selected = _params.GetBool("selected"),
            };
            HandleProcess((short)MsgId.ID_EDIT_UNION_PRIVILEGE, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                // A success needs no client work here; only failures are reported.
                if (resp.code == RetCode.SUCCESS)
                {

                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Sends a union info edit after charging a cost that depends on which fields hold a valid
        /// value.
        /// </summary>
        public void EditUnionInfoFunc(Params _params)
        {
            string unionTag = _params.GetString("unionTag");
            string unionName = _params.GetString("unionName");
            string unionFlag = _params.GetString("unionFlag");
            string language = _params.GetString("language");
            int needDiamond = 0;
            // Only one price is charged, and the flag price wins. A valid flag costs
            // ChangeUnionFlagDiamond even when the name or tag changes too. A valid name or tag
            // alone costs EditUnionNameAndTagDiamond. If none of the three is valid, the price is
            // 0.
            if (unionFlag.IsValidName())
            {
                needDiamond = Config.Inst.Constants.ChangeUnionFlagDiamond;
            }
            else if (unionName.IsValidName() || unionTag.IsValidName())
            {
                needDiamond = Config.Inst.Constants.EditUnionNameAndTagDiamond;
            }
            
            // With a price of 0, this check fails only when the diamond count is below zero, so a
            // free edit always goes on to confirmation.
            if (Data.Inst.User.diamond < needDiamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }
            // All four strings are sent as they came in, including ones that failed IsValidName.
            // Only the price depends on that check.
            UICommon.Inst.CheckCostConfirm(CostConfirmType.DEFAULT, needDiamond, () =>
            {
                EditUnionInfoReq req = new EditUnionInfoReq()
                {
                    unionTag = unionTag,
                    unionName = unionName,
                    unionFlag = unionFlag,
                    language = language,
                };
                HandleProcess((short)MsgId.ID_EDIT_UNION_INFO, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // On success the current view closes. No local union data is updated here.
                        CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });
        }

        /// <summary>
        /// Sends the intro text without any local check. On success the current view closes, and
        /// nothing in Data is changed here.
        /// </summary>
        public void EditUnionIntroFunc(Params _params)
        {
            string intro = _params.GetString("intro");
            EditUnionIntroReq req = new EditUnionIntroReq()
            {
                intro = intro,
            };
            HandleProcess((short)MsgId.ID_EDIT_UNION_INTRO, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseCurrent();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Same flow as EditUnionIntroFunc, for the announcement text.
        /// </summary>
        public void EditUnionAnnouncementFunc(Params _params)
        {
            string announcement = _params.GetString("announcement");
            EditUnionAnnouncementReq req = new EditUnionAnnouncementReq()
            {
                announcement = announcement,
            };
            HandleProcess((short)MsgId.ID_EDIT_UNION_ANNOUNCEMENT, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseCurrent();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Sends the minimum power for recruits as a long, plus the freeAdd flag. Neither value is
        /// checked locally. On success the current view closes.
        /// </summary>
        public void EditUnionRecruitmentLimitFunc(Params _params)
        {
            long leastPowerLimit = _params.GetLong("leastPowerLimit");
            bool freeAdd = _params.GetBool("freeAdd");
            EditUnionRecruitmentLimitReq req = new EditUnionRecruitmentLimitReq()
            {
                leastPowerLimit = leastPowerLimit,
                freeAdd = freeAdd,
            };
            HandleProcess((short)MsgId.ID_EDIT_UNION_RECRUITMENT_LIMIT, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    CloseCurrent();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Accepts an application by its applyId. An id of zero or less only logs. On success,
        /// nothing is done locally.
        /// </summary>
        public void AcceptApplicationFunc(Params _params)
        {
            int applyId = _params.GetInt("applyId");
            if (applyId > 0)
            {
                AcceptApplicationReq req = new AcceptApplicationReq()
                {
                    applyId = applyId
                };
                HandleProcess((short)MsgId.ID_ACCEPT_APPLICATION, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// The mirror of AcceptApplicationFunc with the refuse message id. It follows the same
        /// positive-id rule and does nothing locally on success.
        /// </summary>
        public void RefuseApplicationFunc(Params _params)
        {
            int applyId = _params.GetInt("applyId");
            if (applyId > 0)
            {
                RefuseApplicationReq req = new RefuseApplicationReq()
                {
                    applyId = applyId
                };
                HandleProcess((short)MsgId.ID_REFUSE_APPLICATION, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Posts a diplomacy message to the union given by unionId; the id is not range-checked.
        /// </summary>
        public void WriteUnionDiplomacyFunc(Params _params)
        {
            int unionId = _params.GetInt("unionId");
            string message = _params.GetString("message");
            // The message must pass IsValidName. If it fails, NAME_INVALID is reported and no
            // request is sent.
            if (!message.IsValidName())
            {
                ReportNetError(RetCode.NAME_INVALID);
                return;
            }
            WriteUnionDiplomacyReq req = new WriteUnionDiplomacyReq()
            {
                unionId = unionId,
                message = message,
            };
            HandleProcess((short)MsgId.ID_WRITE_UNION_DIPLOMACY, req.ToArray(), (byte[] pbByteArray) =>
            {
                WriteUnionDiplomacyResp resp = ProtoUtils.ParseFrom<WriteUnionDiplomacyResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The new entry from the reply is handed to UnionDiplomacyView only if that
                    // view is current. A reply with no entry leaves the view as it is.
                    if (resp.unionDiplomacy != null)
                    {
                        UnionDiplomacyView unonView = GetCurrentView<UnionDiplomacyView>();
                        if (unonView != null)
                        {
                            unonView.WriteDiplomacyCallBack(resp.unionDiplomacy);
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
        /// Deletes a diplomacy entry, which must have a positive id.
        /// </summary>
        public void DeleteUnionDiplomacyFunc(Params _params)
        {
            int diplomacyId = _params.GetInt("diplomacyId");
            if (diplomacyId > 0)
            {
                DeleteUnionDiplomacyReq req = new DeleteUnionDiplomacyReq()
                {
                    diplomacyId = diplomacyId
                };
                HandleProcess((short)MsgId.ID_DELETE_UNION_DIPLOMACY, req.ToArray(), (byte[] pbByteArray) =>
                {
                    DeleteUnionDiplomacyResp resp = ProtoUtils.ParseFrom<DeleteUnionDiplomacyResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The view removes the id echoed back in the reply, not the one that was
                        // sent. A reply id of zero or less changes nothing.
                        if (resp.diplomacyId > 0)
                        {
                            UnionDiplomacyView unonView = GetCurrentView<UnionDiplomacyView>();
                            if (unonView != null)
                            {
                                unonView.DeleteDiplomacyCallBack(resp.diplomacyId);
                            }
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Opens one gift, or all gifts when openAll is set. giftId must be positive even with
        /// openAll; otherwise only "noGifts" is logged.
        /// </summary>
        public void OpenUnionGiftFunc(Params _params)
        {
            int giftId = _params.GetInt("giftId");
            bool openAll = _params.GetBool("openAll");
            if (giftId > 0)
            {
                OpenUnionGiftReq req = new OpenUnionGiftReq();
                req.openAll = openAll;
                req.giftId = giftId;
                
                HandleProcess((short)MsgId.ID_OPEN_UNION_GIFT,req.ToArray(), (byte[] pbByteArray) =>
                {
                    OpenUnionGiftResp resp = ProtoUtils.ParseFrom<OpenUnionGiftResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The claim tip appears on every success, even when the reply holds no
                        // items.
                        UIManager.PlainTips(Locale.Text(LocaleKey.Quest_claimSucc), GameTips.TIPSICON.REWARD);
                        
                        // The view callback and the reward sound run only when the reply holds at
                        // least one item. The view is given the whole reply and the giftId that
                        // was sent.
                        if (resp.things != null && resp.things.Count > 0)
                        {
                            UnionGiftView unonView = GetCurrentView<UnionGiftView>();
                            if (unonView != null)
                            {
	                            unonView.OpenGiftCallBack(resp, giftId);
                            }
                            MusicUtils.PlaySound("get_reward", 1f);
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("noGifts");
            }
        }

        /// <summary>
        /// Deletes one gift, or all gifts when deleteAll is set. giftId is not checked, so a
        /// deleteAll request can carry 0. On success the current UnionGiftView, if any, is told to
        /// refresh.
        /// </summary>
        public void DeleteUnionGiftFunc(Params _params)
        {
            int giftId = _params.GetInt("giftId");
            bool deleteAll = _params.GetBool("deleteAll");
            DeleteUnionGiftReq req = new DeleteUnionGiftReq();
            req.giftId = giftId;
            req.deleteAll = deleteAll;
            HandleProcess((short)MsgId.ID_DELETE_UNION_GIFT, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    UnionGiftView unonView = GetCurrentView<UnionGiftView>();
                    if (unonView != null)
                    {
                        unonView.DeleteGiftCallBack();
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }


        /// <summary>
        /// Donates to a union technology, either free or for diamonds.
        /// </summary>
        public void DonateUnionTechnologyFunc(Params _params)
        {
            bool useDiamond = _params.GetBool("useDiamond");
            // The request-and-reply logic is wrapped in one action. The diamond path runs it after
            // confirmation, the free path runs it at once, and both send the same request.
            Action preDonateFunc = () =>
             {
                 DonateUnionTechnologyReq req = new DonateUnionTechnologyReq()
                 {
                     tid = _params.GetString("tid"),
                     useDiamond = useDiamond
                 };
                 
                 HandleProcess((short)MsgId.ID_DONATE_UNION_TECHNOLOGY, req.ToArray(), (byte[] pbByteArray) =>
                 {
                     DonateUnionTechnologyResp resp = ProtoUtils.ParseFrom<DonateUnionTechnologyResp>(pbByteArray);
                     if (resp.code == RetCode.SUCCESS)
                     {
                         // A critRatio above 1 marks a critical donation and plays the effect in
                         // the current donate view. For example, 2 plays it and 1 does not. The
                         // donation sound plays on every success.
                         if (resp.critRatio > 1)
                         {
                             UnionDonateView donView = UIManager.GetCurrentView<UnionDonateView>();
                             if (donView != null)
                             {
                                 donView.CritEffect(resp.critRatio);
                             }
                         }
                         MusicUtils.PlaySound("union_donation", 1f);
                     }
                     else
                     {
                         ReportNetError(resp.code);
                     }
                 });
             };
            if (useDiamond)
            {
                // The diamond price comes from UnionCommon.DonateNeedDiamond at call time. If that
                // price is above the player's diamonds, DIAMOND_SHORTAGE is reported and no
                // confirmation is shown.
                int needDiamond = UnionCommon.Inst.DonateNeedDiamond();
                if (needDiamond > Data.Inst.User.diamond)
                {
                    ReportNetError(RetCode.DIAMOND_SHORTAGE);
                    return;
                }
                UICommon.Inst.CheckCostConfirm(CostConfirmType.DONATE, needDiamond, preDonateFunc);
            }
            else
            {
                preDonateFunc();
            }
        }

        /// <summary>
        /// Resets donation times. The only guard is the local diamond check against
        /// DonationResetDiamond; unlike the other diamond paths, no cost confirmation is shown. On
        /// success, nothing is done locally.
        /// </summary>
        public void ResetDonationTimesFunc(Params _params)
        {
            if (Data.Inst.User.diamond < Config.Inst.Constants.DonationResetDiamond)
            {
                ReportNetError(RetCode.DIAMOND_SHORTAGE);
                return;
            }
            ResetDonationTimesReq req = new ResetDonationTimesReq();
            HandleProcess((short)MsgId.ID_RESET_DONATION_TIMES, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {

                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Recommends a technology by its string tid, which is not checked. Cancel and research,
        /// below, identify the technology by an int technologyId instead.
        /// </summary>
        public void RecommendUnionTechnologyFunc(Params _params)
        {
            RecommendUnionTechnologyReq req = new RecommendUnionTechnologyReq()
            {
                tid = _params.GetString("tid")
            };
            HandleProcess((short)MsgId.ID_RECOMMEND_UNION_TECHNOLOGY, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Cancels a recommendation by technologyId. An id of zero or less only logs "noGifts", and
        /// no request is sent.
        /// </summary>
        public void CancelRecommendUnionTechnologyFunc(Params _params)
        {
            int technologyId = _params.GetInt("technologyId");
            if (technologyId > 0)
            {
                CancelRecommendUnionTechnologyReq req = new CancelRecommendUnionTechnologyReq()
                {
                    technologyId = technologyId,
                };
                HandleProcess((short)MsgId.ID_CANCEL_RECOMMEND_UNION_TECHNOLOGY, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("noGifts");
            }
        }

        /// <summary>
        /// Starts research on a technology. It follows the same positive technologyId rule and log
        /// as the cancel method, and does nothing locally on success.
        /// </summary>
        public void ResearchUnionTechnologyFunc(Params _params)
        {
            int technologyId = _params.GetInt("technologyId");
            if (technologyId > 0)
            {
                ResearchUnionTechnologyReq req = new ResearchUnionTechnologyReq()
                {
                    technologyId = technologyId,
                };
                HandleProcess((short)MsgId.ID_RESEARCH_UNION_TECHNOLOGY, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("noGifts");
            }
        }

        /// <summary>
        /// Asks the union for help with one queue. The whole Params bag is logged before anything
        /// is read.
        /// </summary>
        public void AskUnionHelpFunc(Params _params)
        {
            LogUtils.D(_params);
            // queueType is stored in Params as an object and unboxed straight into the request
            // enum. queueId is not range-checked.
            AskUnionHelpReq.QueueType queueType = (AskUnionHelpReq.QueueType)_params.GetObject("queueType");
            int queueId = _params.GetInt("queueId");
            AskUnionHelpReq req = new AskUnionHelpReq()
            {
                queueId = queueId,
                queueType = queueType,
            };
            HandleProcess((short)MsgId.ID_ASK_UNION_HELP, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // Unlike most methods here, success is passed to ReportNetSuccess with this
                    // message id.
                    UIManager.Inst.ReportNetSuccess(MsgId.ID_ASK_UNION_HELP);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Sends help for several requests at once. The list must be non-null and non-empty, and
        /// otherwise only "error" is logged.
        /// </summary>
        public void DoUnionHelpFunc(Params _params)
        {
            // The stored object is cast to List<int>. A non-null value of any other type makes the
            // cast throw.
            List<int> helpIds = (List<int>)_params.GetObject("helpIds");
            if (helpIds != null && helpIds.Count > 0)
            {
                DoUnionHelpReq req = new DoUnionHelpReq();
                // The ids are copied one at a time into the request's own helpIds list, in order
                // and with any duplicates kept.
                foreach (int id in helpIds)
                {
                    req.helpIds.Add(id);
                }
                HandleProcess((short)MsgId.ID_DO_UNION_HELP, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }
        /// <summary>
        /// Starts identifying one barbarian goods item. goodsId must be positive, and otherwise
        /// only "error" is logged. On success, nothing is done locally.
        /// </summary>
        public void StartIdentifyBarbarianGoodsFunc(Params _params)
        {
            int goodsId = _params.GetInt("goodsId");
            if (goodsId > 0)
            {
                StartIdentifyBarbarianGoodsReq req = new StartIdentifyBarbarianGoodsReq()
                {
                    goodsId = goodsId
                };
                HandleProcess((short)MsgId.ID_START_IDENTIFY_BARBARIAN_GOODS, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Opens a barbarian goods item and shows what it drops.
        /// </summary>
        public void OpenBarbarianGoodsFunc(Params _params)
        {
            int goodsId = _params.GetInt("goodsId");
            if (goodsId > 0)
            {
                OpenBarbarianGoodsReq req = new OpenBarbarianGoodsReq()
                {
                    goodsId = goodsId
                };
                HandleProcess((short)MsgId.ID_OPEN_BARBARIAN_GOODS, req.ToArray(), (byte[] pbByteArray) =>
                {
                    ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        // The reward window opens only while BarbarianGoodsView is current and the
                        // reply holds items. Otherwise the items are not shown by this method.
                        BarbarianGoodsView goodsView = GetCurrentView<BarbarianGoodsView>();
                        if (goodsView != null)
                        {
                            if (resp.things != null && resp.things.Count > 0)
                            {
                                Params args = new Params();
                                args.Add("things", resp.things);
                                UIManager.Inst.OpenWindow<CommonRewardView>(args);
                                MusicUtils.PlaySound("get_reward", 1f);
                            }
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Speeds up a barbarian goods item with acceleration items, optionally buying them first.
        /// </summary>
        public void SpeedUpBarbarianGoodsFunc(Params _params)
        {
            int goodsId = _params.GetInt("goodsId");
            if (goodsId > 0)
            {
                int acceleratedNumber = _params.GetInt("acceleratedNumber");
                bool buyAndUse = _params.GetBool("buyAndUse");
                // The send logic is wrapped in one action, so the buy path can run it after
                // confirmation and the plain path can run it directly.
                Action func = () =>
                {
                    SpeedUpBarbarianGoodsReq req = new SpeedUpBarbarianGoodsReq()
                    {
                        goodsId = goodsId,
                        acceleratedNumber = acceleratedNumber,
                        buyAndUse = buyAndUse,
                    };
                    HandleProcess((short)MsgId.ID_SPEED_UP_BARBARIAN_GOODS, req.ToArray(), (byte[] pbByteArray) =>
                    {
                        ThingsResp resp = ProtoUtils.ParseFrom<ThingsResp>(pbByteArray);
                        if (resp.code == RetCode.SUCCESS)
                        {
                            // If a batch-use or buy dialog is on top, it is closed before the
                            // rewards are shown. Only one CloseCurrent happens, even if both
                            // lookups return a view.
                            BatchUseView useView = GetCurrentView<BatchUseView>();
                            BuyGoodsView buyView = GetCurrentView<BuyGoodsView>();
                            if (useView != null || buyView != null)
                            {
                                CloseCurrent();
                            }
                            // The goods view is found with GetOpenedView, not GetCurrentView, and
                            // it must be found for the reward window to open.
                            BarbarianGoodsView goodsView = GetOpenedView<BarbarianGoodsView>();
                            if (goodsView != null)
                            {
                                if (resp.things != null && resp.things.Count > 0)
                                {
                                    Params args = new Params();
                                    args.Add("things", resp.things);
                                    UIManager.Inst.OpenWindow<CommonRewardView>(args);
                                    MusicUtils.PlaySound("get_reward", 1f);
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
                    int price = 0;
                    // The price is the shop price of the first selling sid for the acceleration
                    // item, times the count. For example, a price of 20 and acceleratedNumber 3
                    // gives 60. With no selling sid, the price stays 0 and the confirmation is
                    // shown for 0.
                    List<string> goodsSids = BagCommon.Inst.GoodsSellingSids(config.Config.Inst.GoodsIds.AcceleratedGoodsId, false);
                    if (goodsSids.Count > 0)
                    {
                        price = config.Config.Inst.ShopHash[goodsSids[0]].Price * acceleratedNumber;
                    }
                    UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, price, func);
                }
                else
                {
                    func();
                }
            }
            else
            {
                LogUtils.D("error");
            }
        }
        /// <summary>
        /// Deletes one barbarian goods item. goodsId must be positive, and otherwise only "error"
        /// is logged. On success, nothing is done locally.
        /// </summary>
        public void DeleteBarbarianGoodsFunc(Params _params)
        {
            int goodsId = _params.GetInt("goodsId");
            if (goodsId > 0)
            {
                DeleteBarbarianGoodsReq req = new DeleteBarbarianGoodsReq()
                {
                    goodsId = goodsId,
                };
                HandleProcess((short)MsgId.ID_DELETE_BARBARIAN_GOODS, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {

                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
            else
            {
                LogUtils.D("error");
            }
        }

        /// <summary>
        /// Invites a player to the union. A targetUid of zero or less does nothing at all, not even
        /// a log. On success, nothing is done locally.
        /// </summary>
        public void InviteToUnionFunc(Params _params)
        {
            int targetUid = _params.GetInt("targetUid");
            if (targetUid > 0)
            {
                InviteToUnionReq req = new InviteToUnionReq()
                {
                    targetUid = targetUid,
                };
                HandleProcess((short)MsgId.ID_INVITE_TO_UNION, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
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
        /// Accepts an invitation identified by a mail id. An id of zero or less does nothing.
        /// </summary>
        public void AcceptInviteFunc(Params _params)
        {
            int mailId = _params.GetInt("mailId");
            if (mailId > 0)
            {
                // The mail id is sent in the request's groupId field.
                AcceptInviteReq req = new AcceptInviteReq()
                {
                    groupId = mailId,
                };
                HandleProcess((short)MsgId.ID_ACCEPT_INVITE, req.ToArray(), (byte[] pbByteArray) =>
                {
                    AcceptInviteResp resp = ProtoUtils.ParseFrom<AcceptInviteResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        if (resp.unionData != null)
                        {
                            Data.Inst.Init(resp.unionData);
                        }
                        if (resp.unionListData != null)
                        {
                            Data.Inst.Init(resp.unionListData);
                        }
                        // This check reads User.unionId, while ApplyJoinUnionFunc reads
                        // Union.unionId. Both require the union record to be present. If the check
                        // fails, success has no visible effect.
                        if (Data.Inst.Union != null && Data.Inst.User.unionId > 0)
                        {
                            CloseAll();
                            UIManager.Inst.OpenFull<UnionHomeView>();
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// Hands leadership to another member. A memberUid of zero or less does nothing. On success
        /// the current view is closed through the static UIManager.CloseCurrent.
        /// </summary>
        public void TransferLeaderFunc(Params _params)
        {
            int memberUid = _params.GetInt("memberUid");
            if (memberUid > 0)
            {
                TransferLeaderReq req = new TransferLeaderReq()
                {
                    memberUid = memberUid,
                };
                HandleProcess((short)MsgId.ID_TRANSFER_LEADER, req.ToArray(), (byte[] pbByteArray) =>
                {
                    CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        UIManager.CloseCurrent();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        /// <summary>
        /// Applies for an officer slot. No local position check is made here. The int is turned
        /// into the enum by the same name round-trip as AppointOfficerFunc, so an int with no named
        /// member throws.
        /// </summary>
        public void ApplyOfficerFunc(Params _params)
        {
            int unionOfficer = _params.GetInt("unionOfficer");
            string name = System.Enum.GetName(typeof(ApplyOfficerReq.UnionOfficer), unionOfficer);
            ApplyOfficerReq.UnionOfficer unionOfficer2 = (ApplyOfficerReq.UnionOfficer)Enum.Parse(typeof(ApplyOfficerReq.UnionOfficer), name);
            ApplyOfficerReq req = new ApplyOfficerReq()
            {
                unionOfficer = unionOfficer2,
            };
            HandleProcess((short)MsgId.ID_APPLY_OFFICER, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Searches unions by keyword and language, one page at a time from startIndex.
        /// </summary>
        public void SearchUnionsFunc(Params _params)
        {
            int startIndex = _params.GetInt("startIndex");
            // searchNullTip is not sent. Like startIndex, it is kept for the reply and handed back
            // to the view, which uses them for paging and for the empty-result message.
            bool searchNullTip = _params.GetBool("searchNullTip");
            string language = _params.GetString("language");
            string keyWord = _params.GetString("keyWord");
            SearchUnionsReq req = new SearchUnionsReq()
            {
                keyWord = keyWord,
                language = language,
                startIndex = startIndex,
            };
            HandleProcess((short)MsgId.ID_SEARCH_UNIONS, req.ToArray(), (byte[] pbByteArray) =>
            {
                SearchUnionsResp resp = ProtoUtils.ParseFrom<SearchUnionsResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The results reach UnionJoinView only if it is the current view when the
                    // reply arrives.
                    UnionJoinView unonView = UIManager.GetCurrentView<UnionJoinView>();
                    if (unonView != null)
                    {
                        unonView.RefreshData(resp, startIndex, searchNullTip);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Places the union castle at kingdom and xy, with neither value checked locally.
        /// </summary>
        public void DeployUnionCastle(Params _params)
        {
            string kingdom = _params.GetString("kingdom");
            int xy = _params.GetInt("xy");
            PutUnionCastleOnMapReq req = new PutUnionCastleOnMapReq()
            {
                kingdom = kingdom,
                xy = xy
            };
            HandleProcess((short)MsgId.ID_PUT_UNION_CASTLE_ON_MAP, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // On success the world scene leaves placement mode and the deploy sound plays.
                    // If there is no world scene logic, both steps are skipped.
                    WorldSceneLogic worldSceneLogic = ObjectUtils.WorldSceneLogic();
                    if (worldSceneLogic != null)
                    {
                        worldSceneLogic.ExitPlaceMode();
                        MusicUtils.PlaySound("deploy", 1f);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Removes the union castle. The request carries no fields.
        /// </summary>
        public void DestroyUnionCastleFunc(Params _params)
		{
            bool buildAgain = _params.GetBool("buildAgain");
            int xy = Data.Inst.UnionCastle.xy;
            DestroyUnionCastleReq req = new DestroyUnionCastleReq();
            HandleProcess((short)MsgId.ID_DESTROY_UNION_CASTLE, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    // When buildAgain is set, a successful removal goes straight into map
                    // placement for a new union castle.
                    if (buildAgain)
                    {
                        UICommon.Inst.GotoMapDeploy(DeployType.DEPLOY_UNION_CASTLE);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Asks to replace the castle commander for the given unionId, with no local checks. On
        /// success, nothing is done locally.
        /// </summary>
        public void ReplaceUnionCastleCommanderFunc(Params _params)
        {
            int unionId = _params.GetInt("unionId");
            ReplaceUnionCastleCommanderReq req = new ReplaceUnionCastleCommanderReq()
            {
                unionId = unionId
            };
            HandleProcess((short)MsgId.ID_REPLACE_UNION_CASTLE_COMMANDER, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    
				}
                else
                {
                    ReportNetError(resp.code);
                }
            });
		}

		/// <summary>
		/// Sends a field-less refresh of the union daily state. Only failures are acted on.
		/// </summary>
		public void refreshUnionDailyFunc()
        {
            refreshUnionDailyReq req = new refreshUnionDailyReq();
			HandleProcess((short)MsgId.ID_REFRESH_UNION_DAILY, req.ToArray(), (byte[] pbByteArray) =>
			{
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
				if (resp.code == RetCode.SUCCESS)
				{

				}
				else
				{
					ReportNetError(resp.code);
				}
			});
		}

		/// <summary>
		/// Summons a vortex at kingdom and xy. On success, it leaves placement mode through the
		/// world scene logic and plays the deploy sound, like DeployUnionCastle.
		/// </summary>
		public void summonVortexFunc(Params _params)
        {
            string kingdom = _params.GetString("kingdom");
            int xy = _params.GetInt("xy");
            summonVortexReq req = new summonVortexReq();
            req.kingdom = kingdom;
            req.xy = xy;
            HandleProcess((short)MsgId.ID_SUMMON_VORTEX, req.ToArray(), (byte[] pbByteArray) =>
            {
                CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
                if (resp.code == RetCode.SUCCESS)
                {
                    ObjectUtils.WorldSceneLogic().ExitPlaceMode();
                    MusicUtils.PlaySound("deploy", 1f);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }
    }
}
