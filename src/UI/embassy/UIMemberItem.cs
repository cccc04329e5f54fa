/*
 * One union member row, with the member's icon, name, power and kill stats, online state and an
 * operate button. The operateType string passed by the group decides which controller page is
 * shown and what the button does. Grant and vassal send a command, and transport opens the
 * transport view with any posted resource need. Reinforce goes through the current MemberView to
 * check the target's capacity.
 */
using System;
using System.Text;
using FairyGUI;
using commonData = data;
using nornera.proto;
using UI.components;

namespace UI.embassy
{
    public class UIMemberItem : GComponent
    {
        #region UI
        public Controller typeControl;
        public Controller onlineControl;

        public GLabel player;
        public GTextField timeLabel;
        public GTextField memberName;
        public GTextField powerLabel;
        public GTextField killPowerLabel;
        public GButton operateButton;
        public Transition t0;

        public const string URL = "ui://a3v2d00scsay4";
        #endregion

        /// <summary>
        /// Read by the group's row click to open this member's role view.
        /// </summary>
        public int MemberUid { get; private set; }

        public void InitWithMember(UserInfo userInfo, string operateType, Params viewParams = null)
        {
            // A null member returns before anything is set, leaving the row's previous contents.
            if(userInfo == null)
            {
                return;
            }
            MemberUid = userInfo.uid;
            UIPlayerIcon playerIcon = this.player as UIPlayerIcon;
            playerIcon.InitWithUserRole(userInfo);
            UIUitls.Set(memberName, userInfo.userName);
            UIUitls.Set(powerLabel, userInfo.power);
            UIUitls.Set(killPowerLabel, userInfo.troopsKilled);
            // Turns the bool into the page name "true" or "false".
            onlineControl.selectedPage = userInfo.online.ToString().ToLower();
            // The last-login text is only written for offline members with a recorded login time;
            // otherwise the label keeps whatever it had.
            if(!userInfo.online && userInfo.lastLoginTime > 0)
            {
                UIUitls.Set(timeLabel, GameUtils.FormatPastTime(userInfo.lastLoginTime));
            }
            bool isSpecial = operateType.Equals("grant") || operateType.Equals("vassal");
            // Pages are chosen in this order. The player's own row always shows "self", and grant
            // and vassal rows show their mode even for faraway members. Other modes show "faraway"
            // for faraway members and otherwise fall back to the mode name.
            if (userInfo.uid == commonData::Data.Inst.User.uid)
            {
                typeControl.selectedPage = "self";
            }
            else if(isSpecial)
            {
                typeControl.selectedPage = operateType;
            }
            else if (userInfo.faraway)
            {
                typeControl.selectedPage = "faraway";
            }
            else
            {
                typeControl.selectedPage = operateType;
            }
            this.operateButton.onClick.Set((EventContext context) =>
            {
                // Stops the click from bubbling up to the row, whose click in the group list opens
                // the role view.
                context.StopPropagation();
                Params _params = new Params() { { "targetUid", userInfo.uid } };
                if (operateType.Equals("grant"))
                {
                    // gid is copied from the view parameters only when they were passed; otherwise
                    // the command gets just targetUid.
                    if(viewParams != null)
                    {
                        _params["gid"] = viewParams.GetString("gid");
                    }
                    manager.ControllerManager.Inst.SendCommand(CommandType.GIVE_LARGESS, _params);
                    return;
                }
                else if(operateType.Equals("vassal"))
                {
                    if (viewParams != null)
                    {
                        _params["tid"] = viewParams.GetString("tid");
                    }
                    manager.ControllerManager.Inst.SendCommand(CommandType.AWARD_TITLE, _params);
                    return;
                }
                else if (!TroopsCommon.Inst.CheckTroopsQueue())
                {
                    return;
                }
                else if (operateType.Equals("transport"))
                {
                    // The amounts are prefilled when this member has a valid posted resource need;
                    // otherwise the transport view opens with only targetUid.
                    ResourceNeed resourceNeed = EmbassyCommon.Inst.ValidResourceNeddByUid(userInfo.uid);
                    if(resourceNeed != null)
                    {
                        _params["food"] = resourceNeed.needFood;
                        _params["wood"] = resourceNeed.needWood;
                        _params["rock"] = resourceNeed.needRock;
                        _params["iron"] = resourceNeed.needIron;
                        _params["crystal"] = resourceNeed.needCrystal;
                    }
                    manager.UIManager.Inst.OpenFull<TransportView>(_params);
                }
                else if (operateType.Equals("reinforce"))
                {
                    // Skipped when the target position is already reinforced. Otherwise the open
                    // MemberView checks the capacity, and nothing happens if that view is not the
                    // current one.
                    if (!TroopsCommon.Inst.TargetIsReinforced(userInfo.xy))
                    {
                        UI.embassy.MemberView view = manager.UIManager.Inst.GetCurrentView<MemberView>();
                        if (view != null)
                        {
                            view.LoadUserReinforceToMarch(userInfo.uid);
                        }
                    }
                }
            });
        }

        public static UIMemberItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMemberItem).Namespace);
            return (UIMemberItem)UIPackage.CreateObject("embassy", "MemberItem");
        }


        /// <summary>
        /// Fields are bound by index and must follow the child and controller order of the
        /// "MemberItem" package component.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            typeControl = this.GetControllerAt(0);
            onlineControl = this.GetControllerAt(1);
            player = (GLabel)this.GetChildAt(0);
            timeLabel = (GTextField)this.GetChildAt(1);
            memberName = (GTextField)this.GetChildAt(3);
            powerLabel = (GTextField)this.GetChildAt(5);
            killPowerLabel = (GTextField)this.GetChildAt(6);
            operateButton = (GButton)this.GetChildAt(8);
            t0 = this.GetTransitionAt(0);
        }

    }
}
