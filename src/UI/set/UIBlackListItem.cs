/*
 * One row of the blacklist. InitData shows the player's icon and name, then binds the unblock
 * button to send OUT_BLACK_LIST with this entry's id and name.
 */
namespace UI.set{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	using nornera.proto;

	public class UIBlackListItem : GComponent {
		public GLabel playerIcon;
		public GTextField nameTxt;
		public GButton unlockButton;
		public const string URL = "ui://fjqv0r2ph1pjc";

		public static UIBlackListItem CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIBlackListItem).Namespace) ;
			return (UIBlackListItem)UIPackage.CreateObject("set", "BlackListItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			playerIcon = (GLabel)GetChildAt(0);
			nameTxt = (GTextField)GetChildAt(1);
			unlockButton = (GButton)GetChildAt(2);
		}

		public void InitData(int blackId, UserInfo info) {
			(playerIcon as UIPlayerIcon).InitWithUserRole(info);
			// A non-empty union tag is prefixed in brackets: tag "ABC" and name "Bob" show
			// "[ABC]Bob"; an empty tag shows the name alone.
			UIUitls.Set(nameTxt, info.unionTag == string.Empty ? info.userName : GameUtils.FormatStr("[{0}]{1}", info.unionTag, info.userName));
			// Set replaces the previous handler, so a reused row acts on the current entry only.
			unlockButton.onClick.Set((context) => {
				// Keeps the click from bubbling up to the list or row handlers.
				context.StopPropagation();
				ControllerManager.Inst.SendCommand(CommandType.OUT_BLACK_LIST, new Params {
					{"blackId", blackId},
					{"userName", info.userName},
				});
			});
		}
	}
}
