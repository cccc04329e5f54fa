/*
 * Renders one row of the union member list and wires the one action button that fits the row.
 * InitWithMember first picks a typeControl page from three inputs: who is viewing (whoCheck), the
 * row's union position, and optionType. It then fills in either the member's details or an
 * empty-post tip. Last, it calls Handle, which reads the chosen page and attaches a click handler
 * to that page's button only. ConstructFromXML must run before InitWithMember, because every field
 * it binds is looked up by child index. InitWithMember also stores user and optionType on the
 * instance so that the click handlers can use them later.
 */
using data;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UI.components;
using UI.mail;
using UI.role;
using UnityEngine;

namespace UI.union
{
    public class UIMemberItem : GComponent
    {
        /// <summary>
        /// The four controllers are bound by index 0 to 3, so their order must match the component
        /// layout: action type, officer slot filled or empty, online state, and position icon
        /// visibility.
        /// </summary>
        public Controller typeControl;
        public Controller officialState;
        public Controller onlineState;
        public Controller unionPosState;
        public GLabel player;
        public GTextField timeLabel;
        public GButton appointButton;
        public GButton transferButton;
        public GImage emptyFlag;
        public GTextField officialTips;
        public GButton applyButton;
        public GLabel posIcon;
        public GTextField memberName;
        public GTextField powerLabel;
        public GTextField killPowerLabel;
        public GButton dismissButton;
        public GButton checkButton;
        public GButton sendMailButton;
        public Transition t0;

        public const string URL = "ui://ndxf9vu1jhy8c";

        /// <summary>
        /// Kept from InitWithMember so Handle can tell a direct "appoint" row with a known member
        /// from an empty post that opens a member chooser.
        /// </summary>
        private string optionType;

        private UIUnionPos _unionPos;

        /// <summary>
        /// This is the same object as the userInfo passed to InitWithMember; the "check" handler
        /// reads the member name from it.
        /// </summary>
        private nornera.proto.UserInfo user;

        /// <summary>
        /// Reset to 0 on every InitWithMember call, so an empty post row reports 0.
        /// </summary>
        public int MemberUid { get; private set; }

        /// <summary>
        /// Assigned only when InitWithMember receives a userInfo and not reset otherwise, so a row
        /// with no member keeps the value from an earlier call.
        /// </summary>
        public string MemberUnionTag { get; private set; }

        /// <summary>
        /// Assigned only when InitWithMember receives a userInfo and not reset otherwise, so a row
        /// with no member keeps the value from an earlier call.
        /// </summary>
        public int MemberUnionPos { get; private set; }

        /// <summary>
        /// Registers the package named after this namespace ("UI.union") before creating
        /// "MemberItem" from the "union" package, so the package is loaded on first use.
        /// </summary>
        public static UIMemberItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMemberItem).Namespace);
            return (UIMemberItem)UIPackage.CreateObject("union", "MemberItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indices 5, 8, 11, 14 and 15 are skipped on purpose; if the layout changes,
            // every later index shifts and the casts fail.
            this.typeControl = this.GetControllerAt(0);
            this.officialState = this.GetControllerAt(1);
            this.onlineState = this.GetControllerAt(2);
            this.unionPosState = this.GetControllerAt(3);
            this.player = (GLabel)this.GetChildAt(0);
            this.timeLabel = (GTextField)this.GetChildAt(1);
            this.appointButton = (GButton)this.GetChildAt(2);
            this.transferButton = (GButton)this.GetChildAt(3);
            this.emptyFlag = (GImage)this.GetChildAt(4);
            this.officialTips = (GTextField)this.GetChildAt(6);
            this.applyButton = (GButton)this.GetChildAt(7);
            this.posIcon = (GLabel)this.GetChildAt(9);
            this.memberName = (GTextField)this.GetChildAt(10);
            this.powerLabel = (GTextField)this.GetChildAt(12);
            this.killPowerLabel = (GTextField)this.GetChildAt(13);
            this.dismissButton = (GButton)this.GetChildAt(16);
            this.checkButton = (GButton)this.GetChildAt(17);
            this.sendMailButton = (GButton)this.GetChildAt(18);
            this.t0 = this.GetTransitionAt(0);
        }

        /// <summary>
        /// unionPos is the position shown by the row, not always the member's own rank, and
        /// unionOfficer is the officer post the row stands for, with 0 meaning no post. userInfo is
        /// null when the post is empty.
        /// </summary>
        public void InitWithMember(WhoCheck whoCheck, string optionType, nornera.proto.UserInfo userInfo, int unionPos, int unionOfficer = 0)
        {
            this.user = userInfo;
            this.optionType = optionType;
            this.MemberUid = 0;

            // If posIcon is not a UIUnionPos, _unionPos is null and all position icon updates
            // below are skipped.
            _unionPos = posIcon as UIUnionPos;

            // The branches are checked in order and the first match wins. Viewing another union's
            // member with a known position always gives "sendMail", ahead of the self-check below.
            if (whoCheck == WhoCheck.UNION_OTHER && unionPos != (int)nornera.proto.User.UnionPos.UNION_POS_UNKNOWN)
            {
                typeControl.SetSelectedPage("sendMail");
            }
            else if ((int)Data.Inst.User.unionPos == unionPos &&
                userInfo != null &&
                userInfo.uid == Data.Inst.User.uid &&
                userInfo.userName == Data.Inst.User.name) // 对自己的操作显示空白
            {
                typeControl.SetSelectedPage("none");
            }
            else if (unionPos == (int)nornera.proto.User.UnionPos.UNION_POS_CHECK) // 是待审核成员
            {
                typeControl.SetSelectedPage("check");
            }
            else if (unionPos == (int)nornera.proto.User.UnionPos.UNION_POS_UNKNOWN)
            {
                // 是普通的成员
                if (whoCheck == WhoCheck.UNION_LEADER)
                {
                    // 对普通的成员是任命操作
                    if (optionType.Equals("transfer"))
                    {
                        // 转让队长属性
                        typeControl.SetSelectedPage("transfer");
                    }
                    else if (userInfo == null)
                    {
                        // This page is only chosen when userInfo is null, so its click opens the
                        // member chooser instead of appointing a member directly.
                        typeControl.SetSelectedPage("appoint");
                    }
                    else
                    {
                        // 有人开出显示撤销
                        typeControl.SetSelectedPage("dismiss");
                    }
                }
                else if (whoCheck == WhoCheck.UNION_MEMBER)
                {
                    // 对普通的成员是申请
                    if (userInfo == null)
                    {
                        // 无人开出显示申请
                        nornera.proto.UserOfficerApply userOfficerApply =
                            Data.Inst.UserOfficerApplyByOfficer(unionOfficer);
                        // The viewer's own officer post is checked before any pending application,
                        // so a current officer sees a blank page even if an application record
                        // exists.
                        if ((int) global::data.Data.Inst.User.unionOfficer != 0)
                        {
                            // 已经是官员，显示空白
                            typeControl.SetSelectedPage("none");
                        }
                        else if (userOfficerApply != null)
                        {
                            // 已经申请过该职位，显示已申请
                            typeControl.SetSelectedPage("applied");
                        }
                        else
                        {
                            // 没有申请过，可以申请
                            typeControl.SetSelectedPage("apply");
                        }
                    }
                    else if (userInfo.uid == Data.Inst.User.uid)
                    {
                        // 官员有自己显示空白
                        typeControl.SetSelectedPage("none");
                    }
                    else
                    {
                        // 显示查看
                        typeControl.SetSelectedPage("check");
                    }
                }
                else if (userInfo != null) // 政府直接查看军队信息
                {
                    // A viewer who is neither leader nor member of this union gets the mail action
                    // whenever the slot has a member.
                    typeControl.SetSelectedPage("sendMail");
                }
                else
                {
                    // The same case with an empty slot leaves nothing to act on.
                    typeControl.SetSelectedPage("none");
                }
            }
            else
            {
                // 其他情况显示真实的分页
                typeControl.SetSelectedPage(optionType);
            }

            // 分页的显示是否是军团官员
            if (userInfo != null)
            {
                // From here the row shows member details instead of the empty-post tip.
                this.officialState.SetSelectedPage("yes");
                this.MemberUid = userInfo.uid;
                this.MemberUnionTag = userInfo.unionTag;
                this.MemberUnionPos = (int)userInfo.unionPos;
                UIUitls.Set(this.memberName, userInfo.userName);
                (this.player as UIPlayerIcon).InitWithUserRole(userInfo);
                UIUitls.Set(this.powerLabel, userInfo.power);
                UIUitls.Set(this.killPowerLabel, userInfo.troopsKilled);
                // For another union's member, online state and last-login time are hidden: the row
                // shows "notOnline" with a blank time.
                if (whoCheck == WhoCheck.UNION_OTHER)
                {
                    this.onlineState.SetSelectedPage("notOnline");
                    UIUitls.Set(this.timeLabel, string.Empty);

                }
                else if (userInfo.online == false)
                {
                    // 如果不在线则是离线
                    this.onlineState.SetSelectedPage("notOnline");
                    // A lastLoginTime of 0 counts as unknown, so the label is blank instead of a
                    // formatted past time.
                    if (userInfo.lastLoginTime == 0)
                    {
                        UIUitls.Set(this.timeLabel, string.Empty);
                    }
                    else
                    {
                        UIUitls.Set(this.timeLabel, GameUtils.FormatPastTime(userInfo.lastLoginTime));

                    }
                }
                else
                {
                    this.onlineState.SetSelectedPage("online");
                }
                if( _unionPos != null )
                {
                    this.unionPosState.SetSelectedPage("show");
                    // The icon uses the member's own position and officer post; the final false
                    // argument is passed as is.
                    this._unionPos.InitWithUnionPos((int)userInfo.unionPos, (int)userInfo.unionOfficer, false);
                }
                
            }
            else
            {
                // 无人开出显示空白
                this.timeLabel.text = string.Empty;
                this.officialState.SetSelectedPage("no");
                // Viewers from another union, and users who already hold a post, see only the post
                // name. Any other viewer sees the apply tip wrapped around that name.
                if (whoCheck == WhoCheck.UNION_OTHER || (int)global::data.Data.Inst.User.unionOfficer != 0)
                {

                    UIUitls.Set(this.officialTips, UICommon.Inst.UnionOfficerStr(unionOfficer));

                }
                else
                {
                   
                    UIUitls.Set(this.officialTips, Locale.Text(LocaleKey.UnionMember_applyTip, UICommon.Inst.UnionOfficerStr(unionOfficer)));
                }
            }

            // This runs after the userInfo block. An empty officer post still shows an icon, built
            // from rank R1 together with the post id.
            if (unionOfficer != 0 && userInfo == null && _unionPos != null )
            {
                this.unionPosState.SetSelectedPage("show");
                this._unionPos.InitWithUnionPos((int)nornera.proto.User.UnionPos.UNION_POS_R1, unionOfficer, false);
            }

            // Must come last, because Handle decides what to wire from typeControl.selectedPage,
            // which is set above.
            this.Handle(unionOfficer, userInfo);
        }

        /// <summary>
        /// onClick.Set replaces any earlier listener, so a reused row does not stack handlers.
        /// Buttons whose page is not selected keep whatever handler they had before.
        /// </summary>
        private void Handle(int unionOfficer, nornera.proto.UserInfo userInfo)
        {
            // 默认空白什么都不处理
            if (this.typeControl.selectedPage.Equals("appoint"))
            {
                // The "appoint" page can also come from the final else branch in InitWithMember,
                // which selects optionType as the page. In that case a member may be present, and
                // the click sends the appointment at once.
                if (optionType == "appoint" && userInfo != null)
                {
                    this.appointButton.onClick.Set(context =>
                    {
                        // Stops the click from bubbling up to the list item that contains this
                        // button.
                        context.StopPropagation();
                        Params @params = new Params();
                        @params["memberUid"] = userInfo.uid;
                        @params["unionOfficer"] = unionOfficer;

                        manager.ControllerManager manager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                        manager.SendCommand(CommandType.APPOINT_OFFICER, @params);
                    });

                }
                else
                {
                    // With no member to appoint, the click opens CommonMemberView with type
                    // "appoint" and the post id, so a member can be picked there.
                    this.appointButton.onClick.Set(evenContext =>
                    {
                        evenContext.StopPropagation();
                        Params @params = new Params();
                        @params.Add("type", "appoint");
                        @params.Add("unionOfficer", unionOfficer);
                        manager.UIManager uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
                        uiManager.OpenWindow<CommonMemberView>(@params);
                    });
                }
            }
            else if (this.typeControl.selectedPage.Equals("transfer"))
            {
                // 任命队长
                this.transferButton.onClick.Set(context =>
                {
                    // Sends the transfer for the uid captured when the handler was set, not for
                    // the row's current member.
                    context.StopPropagation();
                    Params @params = new Params();
                    @params.Add("memberUid", userInfo.uid);
                    // 新接口，转让队长
                    manager.ControllerManager manager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                    manager.SendCommand(CommandType.TRANSFER_LEADER, @params);
                });

            }
            else if (this.typeControl.selectedPage.Equals("dismiss"))
            {
                // Removes the officer post from the member shown in this row.
                this.dismissButton.onClick.Set(evenContext =>
                {
                    evenContext.StopPropagation();
                    Params @params = new Params();
                    @params["memberUid"] = userInfo.uid;
                    manager.ControllerManager manager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                    manager.SendCommand(CommandType.CANCEL_APPOINT_OFFICER, @params);
                });
            }
            else if (this.typeControl.selectedPage.Equals("apply"))
            {
                // Sends only the post id, with no member uid, for the current user's own
                // application.
                this.applyButton.onClick.Set(evenContext =>
                {
                    evenContext.StopPropagation();
                    Params @params = new Params();
                    @params["unionOfficer"] = unionOfficer;
                    manager.ControllerManager manager = GameSystem.Inst.GetManager<manager.ControllerManager>();
                    manager.SendCommand(CommandType.APPLY_OFFICER, @params);
                });
            }
            else if (this.typeControl.selectedPage.Equals("check"))
            {
                // 查看(军团官员查看申请军团的成员)
                this.checkButton.onClick.Set(context =>
                {
                    context.StopPropagation();
                    // Shows the member view's mask before the popup opens; every UIMemberMenu
                    // button hides it again.
                    UnionMemberView unionMemberView = UIManager.Inst.GetCurrentView<UnionMemberView>();
                    unionMemberView.UI.maskArea.visible = true;
                    UIMemberMenu uiMemberMenu = UIMemberMenu.CreateInstance();
                    manager.UIManager uiManager = GameSystem.Inst.GetManager<manager.UIManager>();
                    // The last argument tells the menu whether the member is in the viewer's
                    // union, and the menu passes it into its privilege checks.
                    uiMemberMenu.InitData(user.userName, userInfo.uid, (int)userInfo.unionPos,
                        userInfo.unionId == Data.Inst.User.unionId);
                    uiManager.Popup(uiMemberMenu, this.checkButton);
                });
            }
            else if (this.typeControl.selectedPage.Equals("sendMail"))
            {
                // 发送邮件
                this.sendMailButton.onClick.Set(evenContext =>
                {
                    evenContext.StopPropagation();
                    Params @params = new Params();
                    @params["name"] = userInfo.userName;
                    // Opens the full-screen mail editor with the recipient name filled in.
                    UIManager.Inst.OpenFull<WriteMailView>(@params);
                });
            }
        }
    }
}
