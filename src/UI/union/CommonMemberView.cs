/*
 * Lists union members grouped by rank so that one can be picked for an office ("appoint") or for
 * leadership ("transfer"), with a name search in both modes. BeforeData reads the mode and fixes
 * which rank slots the outer group list shows. SetData then starts a server load, and its callback
 * fills the member list, the lowercase name lookup and the rank-to-members map. Only after that
 * does it set the group count, so rendering never runs on empty data. In appoint mode a second
 * request finds applicants for the office; they are moved out of their rank group and shown in the
 * first slot instead. Searching replaces every group with one group of matches, and clearing the
 * keyword reloads everything.
 */
using System;
using DG.Tweening;
using FairyGUI;
using manager;
using UnityEngine;
using UI.components;
using nornera.proto;
using System.Collections.Generic;

namespace UI.union
{
    /**
     * 联盟职务通用封装，可根据外界参数设置，可转让（联盟盟主限定），可任命（联盟职位限定）
     */ 
    public class CommonMemberView : BaseView<UICommonMember>
    {
        /// <summary>
        /// True while a search result replaces the rank groups; RenderMemberGroupListItem reads it
        /// to choose what each group shows.
        /// </summary>
        private bool search;
        /// <summary>
        /// Created on the first search and cleared before each one, so it holds only the latest
        /// matches.
        /// </summary>
        private List<nornera.proto.UserInfo> searchList;
        /// <summary>
        /// 1-联盟职务key
        /// </summary>
        private Dictionary<int, List<nornera.proto.UserInfo>> posDic;

        /// <summary>
        /// Mode from the view parameters; any value other than "appoint" or "transfer" is rewritten
        /// to "none", which has no rank slots and so renders no groups.
        /// </summary>
        private string _type;
        private int _unionOfficerInt;
        /// <summary>
        /// Order of the rank slots in the group list; the index a group is rendered at is an index
        /// into this array.
        /// </summary>
        private nornera.proto.User.UnionPos[] _tempUnionPos;

        /// <summary>
        /// Reused across loads by clearing rather than replacing; in appoint mode applicants are
        /// removed from it before the groups are built.
        /// </summary>
        private List<nornera.proto.UserInfo> _tempMembersList;
        /// <summary>
        /// Members who applied for the chosen office in appoint mode; they are rendered in the
        /// first slot in place of leaders.
        /// </summary>
        private List<nornera.proto.UserInfo> _tempApplyOfficerMembers;

        /// <summary>
        /// Search index keyed by lowercased user name; two names that differ only by case share one
        /// key, and the later member overwrites the earlier one.
        /// </summary>
        private Dictionary<string, nornera.proto.UserInfo> memberDic;

        public CommonMemberView()
        {
        }

        protected override UICommonMember InitUI() 
        {
            return UICommonMember.CreateInstance();
        }

        protected override void BeforeData()
        {
            _type = ViewParam.GetString("type");

            // Groups are drawn by RenderMemberGroupListItem, but numItems is set only once member
            // data has arrived.
            UIUitls.SetList(UI.memberGroupList, RenderMemberGroupListItem, delegate { }, false);
            UI.memberGroupList.scrollItemToViewOnClick = false;
            
            if(_type.Equals("appoint"))
            {
                _unionOfficerInt = ViewParam.GetInt("unionOfficer");
                UIUitls.Set(UI.titleLabel, LocaleText(LocaleKey.CommonMember_appoint, UICommon.Inst.UnionOfficerStr(_unionOfficerInt)));

                // The first slot here, UNION_POS_LEADER, is rendered as the applicant list rather
                // than as the leader group.
                _tempUnionPos = new nornera.proto.User.UnionPos[] { User.UnionPos.UNION_POS_LEADER, User.UnionPos.UNION_POS_R4, User.UnionPos.UNION_POS_R3, User.UnionPos.UNION_POS_R2, User.UnionPos.UNION_POS_R1 };

            }
            else if(_type.Equals("transfer"))
            {
                UIUitls.Set(UI.titleLabel, LocaleText(LocaleKey.CommonMember_transfer));

                // Transfer lists the officer slot and ranks R4 down to R1; it has no leader slot.
                _tempUnionPos = new nornera.proto.User.UnionPos[] { User.UnionPos.UNION_POS_OFFICER, User.UnionPos.UNION_POS_R4, User.UnionPos.UNION_POS_R3, User.UnionPos.UNION_POS_R2, User.UnionPos.UNION_POS_R1 };

            }
            else
            {
                _type = "none";
                _tempUnionPos = new User.UnionPos[] { };
            }

            // Created once per open; the name lookup is cleared and refilled on every load.
            _tempApplyOfficerMembers = new List<UserInfo>();
            memberDic = new Dictionary<string, UserInfo>();
        }

        protected override void SetData()
        {
            // Search mode is turned off before reloading so the groups render from posDic again.
            search = false;
            LoadUnionMembers();
        }

        private void LoadUnionMembers()
        {
            LoadUnionMembersReq req = new LoadUnionMembersReq();

            HandleProcess(MsgId.ID_LOAD_UNION_MEMBERS, req.ToArray(), delegate (byte[] pbByteArray)
            {
                LoadUnionMembersResp resp = ProtoUtils.ParseFrom<LoadUnionMembersResp>(pbByteArray);
                // A non-zero code is reported. A successful reply with no userInfos leaves the
                // view as it was.
                if (resp.code == 0)
                {
                    if (resp.userInfos != null)
                    {
                        LoadMembersCallBack(resp.userInfos);
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        public void LoadMembersCallBack(List<nornera.proto.UserInfo> userInfos) {

            if (_tempMembersList == null)
            {
                _tempMembersList = new List<nornera.proto.UserInfo>();
            }
            else
            {
                _tempMembersList.Clear();
            }

            memberDic.Clear();

            foreach (nornera.proto.UserInfo info in userInfos)
            {
                _tempMembersList.Add(info);
                
                // The current user stays in _tempMembersList but is kept out of the search index,
                // so a search never finds them. In appoint mode, members who already hold an
                // office (unionOfficer not 0) are kept out too.
                if (info.userName != data.Data.Inst.User.name)
                {
                    if (_type.Equals("appoint") && (int)info.unionOfficer != 0) { continue; }

                    memberDic[info.userName.ToLower()] = info;
                }
            }

            // With nobody left to appoint, the empty state is shown and no applicant request is
            // sent.
            if(_type.Equals("appoint") && memberDic.Count == 0)
            {
                UI.showState.SetSelectedPage("noAppoint");
                return;
            }
            else
            {
                UI.showState.SetSelectedPage("normal");
            }

            if (_type.Equals("appoint"))
            {
                _tempApplyOfficerMembers.Clear();

                // Converts the office between two generated enums by member name: the value is
                // named through AppointOfficerReq.UnionOfficer and that name is parsed as
                // GetApplyOfficerMembersReq.UnionOfficer. Both enums must therefore define the
                // same names, or Enum.Parse throws.
                string officerName = Enum.GetName(typeof(nornera.proto.AppointOfficerReq.UnionOfficer), _unionOfficerInt);
                nornera.proto.GetApplyOfficerMembersReq.UnionOfficer pbOfficer = (nornera.proto.GetApplyOfficerMembersReq.UnionOfficer)Enum.Parse(typeof(nornera.proto.GetApplyOfficerMembersReq.UnionOfficer), officerName);
                nornera.proto.GetApplyOfficerMembersReq req = new nornera.proto.GetApplyOfficerMembersReq { 
                    unionOfficer = pbOfficer
                };
                HandleProcess(MsgId.ID_GET_APPLY_OFFICER_MEMBERS, req.ToArray(), delegate (byte[] pbByteArray)
                {
                    nornera.proto.GetApplyOfficerMembersResp resp = ProtoUtils.ParseFrom<nornera.proto.GetApplyOfficerMembersResp>(pbByteArray);
                    if (resp.code == 0)
                    {
                        if (resp.memberUids != null)
                        {
                            // Each applicant uid is matched against the loaded members, and a
                            // match is moved to the applicant list. The inner loop breaks straight
                            // after Remove because continuing a foreach over a changed list would
                            // throw. Uids with no loaded member are skipped.
                            foreach (int memberUid in resp.memberUids)
                            {
                                foreach (nornera.proto.UserInfo info in _tempMembersList)
                                {
                                    if (info.uid == memberUid)
                                    {
                                        _tempApplyOfficerMembers.Add(info);
                                        _tempMembersList.Remove(info);

                                        break;
                                    }
                                }
                            }

                            // posDic is built after the moves, so applicants are absent from their
                            // rank groups. The group count is set only here, so a reply without
                            // memberUids leaves the groups unfilled.
                            posDic = UnionCommon.Inst.FindPosMembers(_tempMembersList);

                            UI.memberGroupList.numItems = _tempUnionPos.Length;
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
                // Every mode other than appoint reaches here, so "none" also shows "noTransfer"
                // when the list holds a single member.
                if (_tempMembersList.Count == 1)
                {
                    UI.showState.SetSelectedPage("noTransfer");
                    return;
                }
                else
                {
                    UI.showState.SetSelectedPage("normal");
                }
                posDic = UnionCommon.Inst.FindPosMembers(_tempMembersList);

                UI.memberGroupList.numItems = _tempUnionPos.Length;
            }
        }

        private void RenderMemberGroupListItem(int index, GObject obj)
        {
            UIMemberGroup memberGroup = (UIMemberGroup)obj;

            // index is a slot in _tempUnionPos; during a search numItems is 1, so only slot 0 is
            // rendered.
            User.UnionPos pos = _tempUnionPos[index];

            // While searching, both branches render searchList the same way; they differ only in
            // normal mode.
            if (_type.Equals("appoint") && pos == User.UnionPos.UNION_POS_LEADER)
            {
                if (search)
                {
                    // While results show, the outer list ignores drags and the inner member list
                    // scrolls. Normal mode reverses this, so the page of groups scrolls as a
                    // whole.
                    UI.memberGroupList.scrollPane.touchEffect = false;
                    memberGroup.showState.SetSelectedPage("search");

                    memberGroup.InitWithApplys(_type, searchList, _unionOfficerInt);
                    memberGroup.memberList.scrollPane.touchEffect = true;
                }
                else
                {
                    UI.memberGroupList.scrollPane.touchEffect = true;
                    memberGroup.showState.SetSelectedPage("normal");

                    memberGroup.InitWithApplys(_type, _tempApplyOfficerMembers, _unionOfficerInt);
                    memberGroup.memberList.scrollPane.touchEffect = false;
                }
            }
            else
            {
                if (search)
                {
                    UI.memberGroupList.scrollPane.touchEffect = false;
                    memberGroup.showState.SetSelectedPage("search");

                    memberGroup.InitWithApplys(_type, searchList, _unionOfficerInt);
                    memberGroup.memberList.scrollPane.touchEffect = true;
                }
                else
                {
                    UI.memberGroupList.scrollPane.touchEffect = true;
                    memberGroup.showState.SetSelectedPage("normal");

                    // posDic is indexed by the slot's rank cast to int, so every slot in
                    // _tempUnionPos needs an entry there.
                    List<nornera.proto.UserInfo> tempUserInfos = posDic[((int)pos)];

                    WhoCheck whoCheck = UnionCommon.Inst.WhoIsCheck(data.Data.Inst.User.unionId);
                    memberGroup.InitWithGroup(whoCheck, _type, pos, tempUserInfos, false, _unionOfficerInt);

                    memberGroup.memberList.scrollPane.touchEffect = false;
                }
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[]{
                DataType.UNION,
            };
        }

        protected override void Handle()
        {
            UI.searchButton.onClick.Set(delegate
            {
                // An empty keyword shows a tip and leaves the current list untouched.
                if (string.IsNullOrEmpty(UI.keywordInput.text)) { Tips(MessageKey.Common_searchEmpty, GameTips.TIPSICON.ALERT); return; }

                if (searchList == null) { searchList = new List<nornera.proto.UserInfo>(); }

                searchList.Clear();

                foreach (string key in memberDic.Keys)
                {
                    // Case-insensitive substring match: for example, "ab" finds "Abby", which is
                    // stored as "abby".
                    if(key.Contains(UI.keywordInput.text.ToLower()))
                    { 
                        searchList.Add(memberDic[key]);
                    }
                }

                if (searchList.Count > 0)
                {
                    // Members holding an office sort first, then higher unionPos before lower.
                    searchList.Sort(delegate (nornera.proto.UserInfo x, nornera.proto.UserInfo y)
                    {
                        if((int)x.unionOfficer != 0 && (int)y.unionOfficer == 0)
                        {
                            return -1;
                        }

                        if ((int)y.unionOfficer != 0 && (int)x.unionOfficer == 0)
                        {
                            return 1;
                        }

                        // Worked example: x at unionPos 2 and y at 4 gives 4 - 2 = 2, which is
                        // positive, so y comes before x.
                        return (int)y.unionPos - (int)x.unionPos;
                    });

                    search = true;
                    // Setting zero before one makes the list drop its item and build slot 0 again
                    // in search state.
                    UI.memberGroupList.numItems = 0;
                    UI.memberGroupList.numItems = 1;
                }
                else
                {
                    Tips(MessageKey.Common_noResult, GameTips.TIPSICON.ALERT, UI.keywordInput.text);
                }
            });

            UI.keywordInput.onChanged.Set(delegate
            {
                // Clearing the keyword leaves search mode and reloads the members from the server
                // through SetData.
                if(UI.keywordInput.text == string.Empty)
                {
                    SetData();
                }
            });
        }
    }
}
