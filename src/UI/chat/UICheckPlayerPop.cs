/*
 * Fills a popup of actions for a chat user: view their profile, add them to or remove them from
 * the blacklist, write them mail, or report them. InitData sets two controllers, one for whether
 * the user is the local player and one for whether they are blacklisted. It binds each button with
 * onClick.Set, so calling InitData again replaces the earlier handlers instead of adding more.
 */
using UnityEngine;
using System;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;
using manager;
using data;
using config;
using UI;
using UI.role;

namespace UI.chat
{
	public class UICheckPlayerPop:GComponent
	{
		public Controller blackState;
		public Controller isSelf;
		public GButton checkButton;
		public GButton blackButton;
		public GButton sendMailButton;
		public GButton reportButton;
        public const string URL = "ui://0p2135sjgdpwb";
        public void InitData(UserInfo role) {
            bool selfed = role.uid == Data.Inst.User.uid;
            isSelf.selectedPage = selfed.ToString().ToLower();
            // A positive id means the user is already blacklisted. The handler below captures this
            // id, so the button acts on the state at InitData time, not on later changes.
            int blackId = RoleCommon.Inst.GetBlackListIdByUid(role.uid);
			this.blackState.selectedPage = blackId > 0 ? "showOut" : "showIn";
			this.blackButton.onClick.Set(delegate () {
                Params param = new Params();
                param["userName"] = role.userName;
                // Both branches send userName and closePop. Removing from the blacklist also needs
                // the blacklist id, while adding needs the uid.
                param["closePop"] = true;
				if (blackId > 0) {
					param["blackId"] = blackId;
                    ControllerManager.Inst.SendCommand(CommandType.OUT_BLACK_LIST,param);
				}else {
					param["uid"] = role.uid;
					ControllerManager.Inst.SendCommand(CommandType.IN_BLACK_LIST,param);
				}
            });
			this.checkButton.onClick.Set(delegate () {
				UIManager.Inst.OpenFull<UI.role.RoleInfoView>(new Params { { "roleUid", role.uid } });
                GRoot.inst.HidePopup();
            });
			this.sendMailButton.onClick.Set(delegate () {
				UIManager.Inst.OpenFull<UI.mail.WriteMailView>(new Params { { "name", role.userName } });
                GRoot.inst.HidePopup();
            });
			this.reportButton.onClick.Set(delegate () {
                GRoot.inst.HidePopup();
            });
		}

        public static UICheckPlayerPop CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UICheckPlayerPop).Namespace);
                        return (UICheckPlayerPop)UIPackage.CreateObject("chat", "CheckPlayerPop");
        }

        /// <summary>
        /// Controllers and children are bound by position, so reordering the component's children
        /// in the UI package breaks these casts.
        /// </summary>
        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
                        blackState = GetControllerAt(0);
                        isSelf = GetControllerAt(1);
                        checkButton =  (GButton)GetChildAt(0);
                        blackButton =  (GButton)GetChildAt(1);
                        sendMailButton =  (GButton)GetChildAt(2);
                        reportButton =  (GButton)GetChildAt(3);
        }
    }
}
