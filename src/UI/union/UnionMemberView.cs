/*
 * Lists union members grouped by rank, for either the player's own union or another union passed
 * in as "unionId". SetData asks the server for the member list. The reply replaces the static
 * _tempUnionMembers, UnionCommon groups those members into posDic by rank, and the list shows one
 * row per rank in _tempUnionPos with that rank's members. Every watched data change triggers a new
 * server request.
 */
using data;
using UnityEngine;
using manager;
using FairyGUI;
using nornera.proto;
using System.Collections.Generic;
using config;

/// <summary>
/// 盟员管理页
/// </summary>
namespace UI.union
{
	public class UnionMemberView : BaseView<UIUnionMember>
    {
        /// <summary>
        /// Worked out once in BeforeData from the union id and passed to every rank group.
        /// </summary>
        WhoCheck whoCheck;

		private int _unionId;//打开的联盟Id

		// 盟职数组
		private User.UnionPos[] _tempUnionPos;
		// 盟员列表
		public static List<UserInfo> _tempUnionMembers;
		// 形式｛盟职ID，该盟职下的盟员列表｝的字典
		private Dictionary<int,List<UserInfo>> posDic;
        
        protected override UIUnionMember InitUI()
        {
            return UIUnionMember.CreateInstance();
        }

        protected override void Handle()
        {

			// 点击查看盟职详细
			UI.detailButton.onClick.Set((context) =>{
				// The popup is anchored to the tapped button.
				var button = (GButton)context.sender;
				var text = string.Empty;
				// Builds one line per officer buff as "name: description"; the description stays
				// empty when the buff id has no UserBuff entry.
				foreach(var uuob in config.Config.Inst.UnionOfficerBuffHash.Values()){
					var uuobname = UICommon.Inst.UnionOfficerStr(int.Parse(uuob.Id));
					var desc = string.Empty;
					config.UserBuff ub;
					config.Config.Inst.UserBuffHash.Dict.TryGetValue (uuob.Buff, out ub);
					if (ub != null) {
						// Fills the buff's description placeholder with the officer's buff value.
						desc = GameUtils.FormatStr(ub.DescriptionWithPlaceholder, uuob.BuffValue);
					}
					text += GameUtils.FormatStr("{0}: {1}", uuobname, desc) + "\n";
				}
				// Removes the final newline so the popup has no trailing blank line.
				text = text.TrimEnd('\n');
				manager.UIManager.Inst.PlainPopup(text, button);

			});

			// Any touch on the mask hides it.
			UI.maskArea.onTouchBegin.Set (() => {
				UI.maskArea.visible = false;
			});
        }

        protected override void BeforeData()
        {
			posDic = new Dictionary<int, List<UserInfo>>();
            // A union id of 0 falls back to the player's own union.
            _unionId = ViewParam.GetInt("unionId");
            if (_unionId == 0)
            {
                _unionId = Data.Inst.User.unionId;
            }
            whoCheck = UnionCommon.Inst.WhoIsCheck(_unionId);
            UIUitls.SetList(UI.memberGroupList, RenderMemberGroupListItem, (context) => {
			}, false);
			UI.memberGroupList.scrollItemToViewOnClick = false;
			// Fixes the row order from leader down to R1; a row index maps straight to a rank
			// here.
			_tempUnionPos = new User.UnionPos[]{User.UnionPos.UNION_POS_LEADER, User.UnionPos.UNION_POS_OFFICER, User.UnionPos.UNION_POS_R4, User.UnionPos.UNION_POS_R3, User.UnionPos.UNION_POS_R2, User.UnionPos.UNION_POS_R1};
        }

		private void RenderMemberGroupListItem(int index, GObject obj)
		{
			var item = (UIMemberGroup)obj;
			var pos = _tempUnionPos[index];
			List<UserInfo> mems = posDic[(int)pos];
			// The last argument tells the group whether the viewer is looking at their own union.
			item.InitWithGroup(whoCheck, "check", pos, mems, Data.Inst.User.unionId == _unionId);
		}

        protected override void SetData()
        {
			LoadUnionMembers ();
        }

		/// <summary>
		/// 根据盟员加载情况，刷新成员列表
		/// </summary>
		private void SetUnionPosGroup()
		{
			// Replaces the grouping wholesale, so ranks from the previous load don't linger.
			posDic = UnionCommon.Inst.FindPosMembers(_tempUnionMembers);
			// 根据posDic刷新list
			UI.memberGroupList.numItems =  0;
			UI.memberGroupList.numItems = _tempUnionPos.Length;

		}

		// 请求获取成员列表
		private void LoadUnionMembers()
		{
			var req = new LoadUnionMembersReq();
			// The union id is set on the request only for another union; for the player's own
			// union it is left at its default.
			if (Data.Inst.User.unionId != _unionId) {
				req.unionId = _unionId;
			}
			HandleProcess (MsgId.ID_LOAD_UNION_MEMBERS, req.ToArray (), (pbByteArray) => {
				var resp = ProtoUtils.ParseFrom<LoadUnionMembersResp> (pbByteArray);
				if (resp.code == 0) {
					// A null member list leaves the previous members and display unchanged.
					if(resp.userInfos!= null){
						LoadMembersCallBack(resp.userInfos);
					}
				} else {
					ReportNetError(resp.code);
				}
			});
		}

		/// <summary>
		/// _tempUnionMembers is static, so every instance of this view shares the same member list.
		/// </summary>
		public void LoadMembersCallBack(List<UserInfo> userInfos)
		{
			// 刷新成员总字典
			if (_tempUnionMembers == null) {
				_tempUnionMembers = new List<UserInfo> ();
			} else {
				_tempUnionMembers.Clear();
			}
			foreach (var member in userInfos) {
				_tempUnionMembers.Add (member);
			}
			SetUnionPosGroup();
		}

		// 任命转让等操作之后刷新
		public void RefreshMembers()
		{
			SetData();
		}

		/// <summary>
		/// 注册需要关注的数据变化
		/// </summary>
		/// <returns>数据对象</returns>
		protected override DataType[] DataInterests ()
		{
			return new []{DataType.UNION, DataType.UNION_PRIVILEGES, DataType.USER_OFFICER_APPLYS, DataType.USER};
		}

		/// <summary>
		/// 处理数据变化
		/// </summary>
		/// <param name="dataType">数据类型</param>
		protected override void HandleDataChange (DataType dataType)
		{
			// Both branches do the same thing: any watched change schedules SetData, which
			// requests the members again.
			switch (dataType) {
			case DataType.USER_OFFICER_APPLYS:
				RegisterDataHandler(SetData);
				break;
			default:
				RegisterDataHandler(SetData);
				break;
			}
		}

		public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
	}
}
