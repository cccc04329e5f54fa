/*
 * A collapsible block for one union position inside the member picker: a header with the position
 * icon, name and member count, above a list of UIMemberItem rows. InitWithGroup stores the
 * non-null members, wires the row renderer and click handlers, and opens the block when it has
 * members. SetExtend resizes the inner list. It then asks the parent to recompute its bounds, so
 * the outer list re-lays out when a block opens or closes.
 */
using System.Collections.Generic;
using FairyGUI;
using nornera.proto;
using UI.components;
using UnityEngine;
using DG.Tweening;

namespace UI.embassy
{
    public class UIMemberGroup : GComponent
    {
        // 联盟成员列表
        private List<UserInfo> _memberUserInfos;
        // 联盟成员人数
        private int _memberCount = 0;
        // 展开收起
        private bool _isExtend = false;

        #region UI
        /// <summary>
        /// The controller whose "extend" or "none" page SetExtend picks.
        /// </summary>
        public Controller extendShow;

        public GList memberList;
        public GImage leaderFlag;
        public GLabel groupIcon;
        public GTextField groupNameLabel;
        public GTextField countLabel;
        public GGraph clickArea;

        public const string URL = "ui://a3v2d00st4vie";
        #endregion

        /// <summary>
        /// The setter only redraws when the value actually changes.
        /// </summary>
        public bool IsExtend
        {
            get
            {
                return _isExtend;
            }
            set
            {
                if(_isExtend != value)
                {
                    _isExtend = value;
                    SetExtend();
                }
                
            }
        }

        public void InitWithGroup(User.UnionPos unionPos, List<UserInfo> memberUserInfos, string operateType, Params viewParams = null)
        {
            // Null entries are dropped so the row renderer never receives one and the count
            // matches what is drawn. A null input stays null and counts as zero.
            _memberUserInfos = memberUserInfos == null ? null : memberUserInfos.FindAll((UserInfo userInfo) =>
            {
                return userInfo != null;
            });
            this.leaderFlag.visible = (unionPos == User.UnionPos.UNION_POS_LEADER);
            // Officers draw the position icon with 1 as the second argument; every other position
            // uses 0.
            if (unionPos == User.UnionPos.UNION_POS_OFFICER)
            {
                UIUnionPos posCom = groupIcon as UIUnionPos;
                posCom.InitWithUnionPos((int)unionPos, 1, true);
            }
            else
            {
                UIUnionPos posCom = groupIcon as UIUnionPos;
                posCom.InitWithUnionPos((int)unionPos, 0, true);
            }
            // Only leader and officer groups show a name; other ranks leave the label blank.
            if (unionPos == User.UnionPos.UNION_POS_LEADER || unionPos == User.UnionPos.UNION_POS_OFFICER)
            {
                UIUitls.Set(groupNameLabel, UICommon.Inst.UnionPosStr((int)unionPos, 0));
            }
            else
            {
                UIUitls.Set(groupNameLabel, string.Empty);
            }
            _memberCount = _memberUserInfos == null ? 0 : _memberUserInfos.Count;
            UIUitls.Set(countLabel, _memberCount); 
            this.memberList.scrollPane.touchEffect = false;
            // The renderer captures this call's operateType and viewParams, so initialising the
            // group again replaces both.
            this.memberList.itemRenderer = delegate(int index, GObject obj)
            {
                UIMemberItem item = (UIMemberItem)obj;
                UserInfo userInfo = _memberUserInfos[index];
                item.InitWithMember(userInfo, operateType, viewParams);
            };
            this.memberList.onClickItem.Set((EventContext context) =>
            {
                UIMemberItem memberItem = (UIMemberItem)context.data;
                Params param = new Params() { { "roleUid", memberItem.MemberUid } };
                manager.UIManager.Inst.OpenFull<role.RoleInfoView>(param);
            });
            // The group opens by default when it has members. The explicit SetExtend after it is
            // needed because the setter skips redrawing when the value is unchanged, as with a
            // group that was already open.
            IsExtend = _memberCount > 0;
            SetExtend();
            this.clickArea.onClick.Set(delegate()
            {
                // An empty group cannot be opened.
                if (_memberCount == 0)
                {
                    return;
                }
                else
                {
                    IsExtend = !IsExtend;
                }

            });
        }

        private void SetExtend()
        {
            float listHeigth = 0f;
            if (_isExtend)
            {
                this.memberList.numItems = _memberCount;
                // Rows are laid out at a fixed 109 units each, so three members give a height of
                // 327. A collapsed group has a height of 0.
                listHeigth = _memberCount * 109;
            }
            else
            {
                this.memberList.numItems = 0;
            }
            this.extendShow.selectedPage = _isExtend ? "extend" : "none" ;
            this.memberList.SetSize(this.memberList.width, listHeigth);

            // Recomputing bounds on this component and on its parent makes the enclosing list pick
            // up the new height.
            this.EnsureBoundsCorrect();
            if (this.parent != null)
            {
                this.parent.EnsureBoundsCorrect();
            }
        }

        public static UIMemberGroup CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMemberGroup).Namespace);
            return (UIMemberGroup)UIPackage.CreateObject("embassy", "MemberGroup");
        }

        /// <summary>
        /// Fields are bound by controller and child index, so the indices must match the order in
        /// the "MemberGroup" package component. A mismatch throws InvalidCastException on the
        /// casts.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            extendShow = this.GetControllerAt(0);

            memberList = (GList)this.GetChildAt(1);
            leaderFlag = (GImage)this.GetChildAt(3);
            groupIcon = (GLabel)this.GetChildAt(4);
            groupNameLabel = (GTextField)this.GetChildAt(5);
            countLabel = (GTextField)this.GetChildAt(6);
            clickArea = (GGraph)this.GetChildAt(8);
        }
    }
}
