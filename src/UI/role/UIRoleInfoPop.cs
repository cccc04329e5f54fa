/*
 * Popup of actions on another player: blacklist toggle, resource transport, mail, reinforcement
 * and statistics. InitData enables transport and reinforce only for players in the viewer's own
 * union, and picks the blacklist page from RoleCommon's lookup. Each button's handler is replaced
 * with Set and captures the role passed in. Mail and transport open full views, the blacklist
 * button sends a command, and the reinforce and stat buttons call back into the RoleInfoView.
 */
using FairyGUI;

using UI.role;
using UI.mail;
using UI.embassy;

namespace UI.role
{
	public class UIRoleInfoPop : GComponent
	{
		public Controller blackState;
		public GButton blackButton;
		public GButton transportButton;
		public GButton sendMailButton;
		public GButton reinforceButton;
        public GButton statButton;

		public const string URL = "ui://bwkihyt8jv9c3m";

		public UIRoleInfoPop() { }

		public static UIRoleInfoPop CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIRoleInfoPop).Namespace);
			return (UIRoleInfoPop)UIPackage.CreateObject("role", "RoleInfoPop");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			blackState = GetControllerAt(0);
			blackButton = (GButton)GetChildAt(0);
			transportButton = (GButton)GetChildAt(1);
			sendMailButton = (GButton)GetChildAt(2);
			reinforceButton = (GButton)GetChildAt(3);
            statButton = (GButton)GetChildAt(4);
		}

		public void InitData(nornera.proto.UserInfo role) 
		{
			// Both union ids must be positive and equal. A viewer without a union therefore never
			// gets these actions, even against another player without a union.
			bool a = role.unionId > 0 && global::data.Data.Inst.User.unionId > 0 && 
				role.unionId == global::data.Data.Inst.User.unionId;

			transportButton.enabled = a;
            transportButton.grayed = !a;
			reinforceButton.enabled = a;
            reinforceButton.grayed = !a;

            // A positive id means the player is already on the blacklist. The id is captured once
            // here, so the handler below acts on the state at InitData time.
            int blackId = RoleCommon.Inst.GetBlackListIdByUid(role.uid);

            // Selects showOut for a blacklisted player and showIn otherwise.
            blackState.selectedPage = blackId > 0 ? "showOut" : "showIn";

			sendMailButton.onClick.Set(delegate() 
			{
				manager.UIManager _uiM = manager.UIManager.Inst;
				Params p = new Params();
				p.Add("name", role.userName);
				_uiM.OpenFull<WriteMailView>(p);
			});

			blackButton.onClick.Set(delegate () {
                Params param = new Params();
                param["userName"] = role.userName;
                param["closePop"] = true;
                // Removing from the blacklist is done by the blacklist entry id; adding is done by
                // the player's uid. Both commands ask to close the popup.
                if (blackId > 0)
                {
                    param["blackId"] = blackId;
                    manager.ControllerManager.Inst.SendCommand(CommandType.OUT_BLACK_LIST, param);
                }
                else
                {
                    param["uid"] = role.uid;
                    manager.ControllerManager.Inst.SendCommand(CommandType.IN_BLACK_LIST, param);
                }
            });

			transportButton.onClick.Set(delegate() 
			{
				manager.UIManager _uiM = manager.UIManager.Inst;
				Params p = new Params();
				p.Add("targetUid", role.uid);
				_uiM.OpenFull<TransportView>(p);
			});

			reinforceButton.onClick.Set(delegate () 
			{
				// Starts a reinforcement march only when the target's position is not already
				// reinforced and the troop queue check passes. It goes through the current
				// RoleInfoView, if one is open.
				if(!TroopsCommon.Inst.TargetIsReinforced(role.xy)
					&& TroopsCommon.Inst.CheckTroopsQueue())
				{
					var vi = manager.UIManager.Inst.GetCurrentView<RoleInfoView>();
					if (vi != null)
					{
						vi.LoadUserReinforceToMarch(role.uid);
					}
				}
			});

            statButton.onClick.Set(delegate () 
			{
                // Asks the opened RoleInfoView to load statistics for this player.
                RoleInfoView v = manager.UIManager.Inst.GetOpenedView<RoleInfoView>() as RoleInfoView;
                v.GetRoleStatData(role.uid);
			});
		}
	}
}
