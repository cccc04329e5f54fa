/*
 * Shows one player's profile: BeforeData picks the uid, and SetData asks the server for that
 * user's info. The reply is stored in _roleUserInfo and rendered by SetRole, which fills in the
 * name, union position, armor, vassal title and stats. SetRole then chooses which action buttons
 * appear and in which slots, based on whether the profile is the viewer's own, whether the viewer
 * may invite, and whether the viewer holds a king or queen title. The click handlers wired in
 * Handle read _roleUserInfo at click time. Two public methods send separate requests: one opens
 * the statistics window and one starts a reinforcement march.
 */
using UnityEngine;
using FairyGUI;
using config;
using data;
using manager;
using nornera.proto;
using System.Collections.Generic;

namespace UI.role
{
    public class RoleInfoView : BaseView<UIRoleInfo>
    {
        /// <summary>
        /// Uid of the player whose profile is shown; set once in BeforeData before SetData sends
        /// the load request.
        /// </summary>
        private int _roleUid;
        public int RoleUid { get { return _roleUid; } }
        /// <summary>
        /// Server reply for _roleUid, replaced on each successful LoadRoleUserInfo; every button
        /// handler below reads it.
        /// </summary>
        private UserInfo _roleUserInfo;

        #region 功能实现
        protected override UIRoleInfo InitUI()
        {
            return UIRoleInfo.CreateInstance();
        }

        protected override void Handle()
        {
            // 邀请入会
            UI.inviteInUnionBtn.onClick.Set(delegate ()
            {
                Params param = new Params(new System.Collections.Generic.Dictionary<string, object>(){
                    { "targetUid", _roleUserInfo.uid }
                });

                // After sending the invite command, the button is disabled, and nothing in this
                // class turns it back on, so one invite is sent per open view.
                SendCommand(CommandType.INVITE_TO_UNION, param);
                UIManager.Tips(MessageKey.Role_beInvited, GameTips.TIPSICON.NORMAL);

                UI.inviteInUnionBtn.enabled = false;
            });
            // 设置
            UI.setButton.onClick.Set(delegate ()
            {
                UIRoleInfoPop popTip = UIRoleInfoPop.CreateInstance();
                // The popup is built fresh on each click and seeded with the currently loaded user
                // info.
                popTip.InitData(_roleUserInfo);

                UIManager.Popup(popTip, UI.setButton);
            });
            // 前往联盟按钮
            UI.guildButton.onClick.Set(delegate ()
            {
                // 打开联盟信息界面
                UIManager.OpenFull<UI.union.UnionInfoView>(new Params(new System.Collections.Generic.Dictionary<string, object>() { { "unionId", _roleUserInfo.unionId } }));
            });
            //联盟国王任命
            UI.kingAppointBtn.onClick.Set(delegate ()
            {
                // Passes the whole user info object, not just the uid, to the appointment view.
                UIManager.Inst.OpenFull<UI.world.TempleAppointView>(new Params(new System.Collections.Generic.Dictionary<string, object>() { { "targetRole", _roleUserInfo } }));
            });
            UI.power.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_power, UI.power);
            });
            UI.killPower.onClick.Set(() =>
            {
                Popup(PopupKey.MainRole_killTips, UI.killPower);
            });
        }

        /// <summary>
        /// 数据前置
        /// </summary>
        protected override void BeforeData()
        {
            // A zero uid falls back to the logged-in user's own uid, so the view shows the
            // viewer's own profile.
            _roleUid = ViewParam.GetInt("roleUid");
            if (_roleUid == 0)
            {
                _roleUid = Data.Inst.User.uid;
            }
        }

        /// <summary>
        /// 数据设置
        /// </summary>
        protected override void SetData()
        {
            LoadRoleUserInfo();
        }

        public void LoadRoleUserInfo()
        {
            // Sends a load request for _roleUid. On success it stores the reply and redraws
            // through SetRole; on failure the return code goes to ReportNetError and the old data
            // stays.
            LoadUserInfoReq req = new LoadUserInfoReq() { searchUid = _roleUid };
            HandleProcess((short)MsgId.ID_LOAD_USER_INFO, req.ToArray(), delegate (byte[] pbByteArray)
            {
                LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                if (RetCode.SUCCESS == resp.code)
                {
                    _roleUserInfo = resp.userInfo;
                    SetRole();
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        void SetRole()
        {
            // Nothing is drawn until a load has succeeded.
            if (_roleUserInfo != null)
            {
                InitArmor();

                // With a union tag the name is prefixed as "[TAG]Name" and placed right after the
                // union position icon, at unionPos.x + unionPos.width. Without one the icon is
                // reset and the name starts at the icon's own x.
                UI.components.UIUnionPos upos = UI.unionPos as UI.components.UIUnionPos;
                if (!string.IsNullOrEmpty(_roleUserInfo.unionTag))
                {
                    if (_roleUserInfo.unionTag == string.Empty)
                    {
                        UI.userNameTxt.Set(_roleUserInfo.userName);
                    }
                    else
                    {
                        UI.userNameTxt.Set(GameUtils.FormatStr("[{0}]", _roleUserInfo.unionTag) + _roleUserInfo.userName);
                    }

                    upos.InitWithUnionPos((int)_roleUserInfo.unionPos, (int)_roleUserInfo.unionOfficer, false);
                    UI.userNameTxt.x = UI.unionPos.x + UI.unionPos.width;
                }
                else
                {
                    upos.InitState();
                    UI.userNameTxt.x = UI.unionPos.x;
                    UI.userNameTxt.Set(_roleUserInfo.userName);
                }

                (UI.nobilityFlag as UINobilityIcon).InitWithNobility(_roleUserInfo.nobility);

                UI.vipTxt.Set(_roleUserInfo.vipLevel);

                UI.heroImage.visible = true;
                (UI.heroImage as UIHeroModel).InitWithHid(_roleUserInfo.leader, true);
                UI.powerCount.Set(_roleUserInfo.power);
                UI.userLevelLabel.Set("Lv." + _roleUserInfo.level);
                UI.enemyKillTxt.Set(GameUtils.FormatThousandNumber(_roleUserInfo.troopsKilled));

                // Only the first vassal title in the list is shown, and its name comes from
                // VassalTitleHash keyed by that title id.
                if (_roleUserInfo.vassalTitleIds.Count > 0)
                {
                    UI.vassalTitleGroup.visible = true;
                    string titleId = _roleUserInfo.vassalTitleIds[0];
                    UI.vassalIcon.url = UIUitls.IconPath("Vassals", titleId);
                    UI.vassalTitle.Set(Config.Inst.VassalTitleHash[titleId].Name);
                    UI.vassalIcon.onClick.Set(() =>
                    {
                        Popup(PopupKey.Vassaltitle_tips, UI.vassalIcon);
                    });
                }
                else
                {
                    UI.vassalTitleGroup.visible = false;
                }

                // Invite is offered only when the target has no union tag, the viewer's unionId is
                // above zero and the viewer holds the invite privilege.
                bool self = _roleUserInfo.uid == Data.Inst.User.uid;
                // 对方是没有联盟&&我的联盟&&有波权限
                bool canInviteToUnion = string.IsNullOrEmpty(_roleUserInfo.unionTag) && Data.Inst.User.unionId > 0 &&
                    UnionCommon.Inst.CheckPrivilege(Config.Inst.UnionPrivilegeIds.InviteToUnionId);

                // isKing depends on the viewer's own first vassal title
                // (Data.Inst.UserVassalTitles), not the target's: true when it is the king or
                // queen id.
                bool isKing = false;
                if (Data.Inst.UserVassalTitles.Count > 0)
                {
                    string tid = Data.Inst.UserVassalTitles[0].tid;
                    if(tid == Config.Inst.VassalTitleIds.KingId || tid == Config.Inst.VassalTitleIds.QueenId)
                    {
                        isKing = true;
                    }
                }
                if (self)
                {
                    _adjustButtonMyself(isKing);
                }else
                {
                    _adjustButtonOther(isKing, canInviteToUnion);
                }
            }
        }

        /// <summary>
        /// Three slot positions, built lazily from startPos on first use and cached, so later moves
        /// of startPos are not picked up. Slot 0 is startPos.x + 142, slot 1 is startPos.x + 71,
        /// slot 2 is startPos itself, all on startPos.y.
        /// </summary>
        Vector2[] left2right;
        Vector2[] LEFT_2_RIGHT
        {
            get
            {
                if (left2right == null)
                {
                    left2right = new Vector2[] {
                        new Vector2(UI.startPos.x + 142, UI.startPos.y),
                        new Vector2(UI.startPos.x + 71, UI.startPos.y),
                        UI.startPos.position,
                    };
                }

                return left2right;
            }
        }

        /// <summary>
        /// Makes the given buttons visible and places button i in slot i. Only as many as there are
        /// slots (three) get shown; callers hide all buttons beforehand, so any button not passed
        /// stays hidden.
        /// </summary>
        void __showButtons(GObject[] buttons)
        {
            for (int i = 0; i < buttons.Length && i < LEFT_2_RIGHT.Length; i++)
            {
                buttons[i].visible = true;
                buttons[i].xy = LEFT_2_RIGHT[i];
            }
        }

        /// <summary>
        /// On one's own profile only the union button shows, in slot 0 (x + 142). A king or queen
        /// also gets the appoint button in slot 1.
        /// </summary>
        void _adjustButtonMyself(bool IamKing)
        {
            bool f = false;
            UI.guildButton.visible = f;
            f = f;
            UI.inviteInUnionBtn.visible = f;
            f = f;
            UI.kingAppointBtn.visible = f;
            UI.setButton.visible = f;

            if (IamKing)
            {
                __showButtons(new GObject[]
                {

                    UI.guildButton,
                    UI.kingAppointBtn
                });
            }
            else
            {
                __showButtons(new GObject[]
                {

                    UI.guildButton,
                });
            }
        }
        /// <summary>
        /// For another player the settings button always takes slot 0. Slot 1 holds the invite
        /// button when inviting is allowed, otherwise the union button. The appoint button is added
        /// in slot 2 for a king or queen viewer.
        /// </summary>
        void _adjustButtonOther(bool IamKing, bool canInviteToUnion)
        {
            bool f = false;
            UI.guildButton.visible = f;
            f = f;
            UI.inviteInUnionBtn.visible = f;
            f = f;
            UI.kingAppointBtn.visible = f;
            UI.setButton.visible = f;

            if (canInviteToUnion)
            {
                if (!IamKing)
                {
                    __showButtons(new GObject[]
                    {
                        UI.setButton,
                        UI.inviteInUnionBtn,
                    });
                }
                else
                {
                    __showButtons(new GObject[]
                    {
                        UI.setButton,
                        UI.inviteInUnionBtn,
                        UI.kingAppointBtn,
                    });
                }
            }
            else
            {
                if (!IamKing)
                {
                    __showButtons(new GObject[]
                    {
                        UI.setButton,
                        UI.guildButton,
                    });
                }
                else
                {
                    __showButtons(new GObject[]
                    {
                        UI.setButton,
                        UI.guildButton,
                        UI.kingAppointBtn,
                    });
                }
            }
        }

        /// <summary>
        /// For each of the six equipment slots, the slot is reset to "empty", then every armor the
        /// user owns is checked against that slot's position. Slot i maps to a position through
        /// RoleCommon.GetPosition(i), so the array order must match that mapping. If several armors
        /// match one slot, the last one in the list is what stays shown.
        /// </summary>
        private void InitArmor()
        {
            UIArmorItem[] armors = new UIArmorItem[] { UI.weapon, UI.helmet, UI.clothes, UI.boots, UI.trousers, UI.accessory };
            for(int i = 0; i < armors.Length; i++)
            {
                armors[i].armorState.SetSelectedPage("empty");
                foreach (nornera.proto.Armor armor in _roleUserInfo.armors)
                {
                    config.Armor armorConfig = Config.Inst.ArmorHash[armor.aid];
                    if (armorConfig.Position == RoleCommon.Inst.GetPosition(i))
                    {
                        armors[i].SetArmorData(armor);
                        armors[i].armorState.SetSelectedPage("notEmpty");
                    }
                }
            }
        }

        #endregion
        //获得玩家效能统计的数据
        public void GetRoleStatData(int roleUid)
        {
            // Loads the statistics for the given uid and, on success, opens StatisticsView with
            // type "statisticsInfo". Any value other than "BuffInfo" makes that view list the
            // passed statistics.
            LoadUserStatisticsInfoReq req = new LoadUserStatisticsInfoReq();
            req.searchUid = roleUid;
            HandleProcess((short)MsgId.ID_LOAD_USER_STATISTICS_INFO, req.ToArray(), delegate (byte[] pbByteArray)
            {
                LoadUserStatisticsInfoResp resp = pbByteArray.ParseFrom<LoadUserStatisticsInfoResp>();
                if (RetCode.SUCCESS == resp.code)
                {
                    // 打开数据统计界面
                    UIManager.Inst.OpenWindow<StatisticsView>(new Params(new System.Collections.Generic.Dictionary<string, object>() { { "otherUserDataStatistics", resp.userDataStatistics }, { "type", "statisticsInfo" } }));
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }
        public void LoadUserReinforceToMarch(int targetUid)
        {
            // reinforce = true asks for the target's reinforcement capacity in the same user info
            // reply.
            LoadUserInfoReq req = new LoadUserInfoReq() { searchUid = targetUid, reinforce = true };
            HandleProcess((short)MsgId.ID_LOAD_USER_INFO, req.ToArray(), delegate (byte[] pbByteArray)
            {
                LoadUserInfoResp resp = pbByteArray.ParseFrom<LoadUserInfoResp>();
                if (RetCode.SUCCESS == resp.code)
                {
                    // A maxReinforce of zero is reported as the target having no embassy, and a
                    // full capacity as soldiers full; in both cases no march view opens.
                    if (resp.userInfo.maxReinforce == 0)
                    {
                        UIManager.Inst.ReportNetError(RetCode.TARGET_NO_EMBASSY);
                        return;
                    }
                    else if (resp.userInfo.reinforce >= resp.userInfo.maxReinforce)
                    {
                        UIManager.ReportNetError(RetCode.REINFORCE_SOLDIERS_FULL);
                        return;
                    }
                    else
                    {
                        Params args = new Params();
                        args["targetUser"] = resp.userInfo;
                        args["targetUid"] = resp.userInfo.uid;
                        args["task"] = MarchTroopReq.TroopTask.TASK_REINFORCE;
                        args["targetXy"] = resp.userInfo.xy;
                        args["kingdom"] = resp.userInfo.kingdom;
                        args["targetMapType"] = MAP_TYPE.CASTLE;
                        // Remaining room, for example maxReinforce 5000 and reinforce 3200 give
                        // 1800.
                        args["leftReinforce"] = resp.userInfo.maxReinforce - resp.userInfo.reinforce;
                        // True only when both players are in the same union and that union id is
                        // above zero.
                        args["militaryAct"] = (Data.Inst.User.unionId > 0 && Data.Inst.User.unionId == resp.userInfo.unionId);
                        UIManager.OpenFull<UI.military.MarchView>(args);
                    }
                }
                else
                {
                    UIManager.ReportNetError(resp.code);
                }
            });
        }
    }
}
