/*
 * Lists the player's union members grouped by union position, as the picker behind the embassy's
 * reinforce button and other member actions. SetData requests the member list with isFaraway set
 * and groups it by position through UnionCommon. It then renders one UIMemberGroup per position,
 * in the fixed leader-to-R1 order held in _tempUnionPos. The "type" view parameter read in
 * BeforeData goes to every group and row and chooses what their buttons do. For reinforcing, a row
 * calls back into LoadUserReinforceToMarch, which checks the target's embassy capacity before
 * opening the march view.
 */
using UnityEngine;
using FairyGUI;
using nornera.proto;
using commonData = data;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

namespace UI.embassy
{
    public class MemberView : BaseView<UIMember>
    {
        /// <summary>
        /// Members keyed by the int value of their union position. It is assigned only after a
        /// successful member response.
        /// </summary>
        private Dictionary<int, List<UserInfo>> posDic;
        private string _type;
        private List<UserInfo> _userInfos;
        /// <summary>
        /// The six positions in display order; the group list index maps directly into this array.
        /// </summary>
        private User.UnionPos[] _tempUnionPos;

        public MemberView() : base()
        {
        }

        protected override UIMember InitUI()
        {
            return UIMember.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void BeforeData()
        {
            _type = ViewParam.GetString("type");
            UIUitls.SetList(UI.memberGroupList, RenderMemberGroupListItem, (FairyGUI.EventContext context) => { });
            _tempUnionPos = new User.UnionPos[] { User.UnionPos.UNION_POS_LEADER,
                User.UnionPos.UNION_POS_OFFICER, User.UnionPos.UNION_POS_R4,
                User.UnionPos.UNION_POS_R3,
                User.UnionPos.UNION_POS_R2,User.UnionPos.UNION_POS_R1 };
        }

         protected override void SetData()
        {
            LoadUnionMembersReq req = new LoadUnionMembersReq();
            req.isFaraway = true;
            HandleProcess((short)MsgId.ID_LOAD_UNION_MEMBERS, ProtoUtils.ToArray(req), (byte[] pbByteArray) =>
            {
                LoadUnionMembersResp response = ProtoUtils.ParseFrom<LoadUnionMembersResp>(pbByteArray);
                if (response.code == 0)
                {
                    _userInfos = response.userInfos;
                    posDic = UnionCommon.Inst.FindPosMembers(_userInfos);
                    // The list length is the number of positions, not members, so empty positions
                    // still get a group row.
                    UI.memberGroupList.numItems = _tempUnionPos.Length;
                }
                else
                {
                    ReportNetError(response.code);
                }

            });
        }
 
        private void RenderMemberGroupListItem(int index, GObject obj)
        {
            UIMemberGroup item = (UIMemberGroup)obj;
            User.UnionPos unionPos = _tempUnionPos[index];
            List<UserInfo> userInfos = null;
            // A position with no members leaves userInfos null, which InitWithGroup treats as an
            // empty group.
            posDic.TryGetValue((int)unionPos, out userInfos);
            item.InitWithGroup(unionPos, userInfos, _type, ViewParam);
        }

        /// <summary>
        /// Called from a member row in "reinforce" mode. A maxReinforce of 0 is reported as the
        /// target having no embassy, and a filled capacity is reported as full. Otherwise the march
        /// view opens with the remaining room, so a max of 5000 with 3200 stationed passes a
        /// leftReinforce of 1800.
        /// </summary>
        public void LoadUserReinforceToMarch(int targetUid)
        {
            LoadUserInfoReq req = new LoadUserInfoReq() { searchUid = targetUid, reinforce = true };
            HandleProcess((short)MsgId.ID_LOAD_USER_INFO, ProtoUtils.ToArray(req), (byte[] pbByteArray) =>
            {
                LoadUserInfoResp response = ProtoUtils.ParseFrom<LoadUserInfoResp>(pbByteArray);
                if (response.code == 0)
                {
                    if (response.userInfo.maxReinforce == 0)
                    {
                        manager.UIManager.Inst.ReportNetError(RetCode.TARGET_NO_EMBASSY);
                    }
                    else
                    {
                        if (response.userInfo.reinforce >= response.userInfo.maxReinforce)
                        {
                            UIManager.ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);                          
                        }
                        else
                        {
                            Params _params = new Params();
                            _params["targetUser"] = response.userInfo;
                            _params["targetUid"] = response.userInfo.uid;
                            _params["task"] = MarchTroopReq.TroopTask.TASK_REINFORCE;
							_params["targetXy"] = response.userInfo.xy;
                            _params["kingdom"] = response.userInfo.kingdom;
							_params["targetMapType"] = MAP_TYPE.CASTLE;
                            _params["leftReinforce"] = (response.userInfo.maxReinforce - response.userInfo.reinforce);
                            // Marks the march as a union action only when the player is in a union
                            // (id above 0) and the target is in that same union.
                            _params["militaryAct"] = commonData::Data.Inst.User.unionId > 0 && commonData::Data.Inst.User.unionId == response.userInfo.unionId;
                            UIManager.OpenFull<military.MarchView>(_params);
                        }
                    }
                }
                else
                {
                    UIManager.ReportNetError(response.code);
                }
            });
        }

    }
}
