/*
 * Binds the account confirmation dialog from the "set" package: an operation-type controller,
 * close button, player icon, game id text and operate button.
 */
namespace UI.set{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UIAccountConfirm : GComponent {
		public Controller operationType;
		public GButton closeButton;
		public GLabel playerIcon;
		public GTextField gameId;
		public GButton operateButton;
		public const string URL = "ui://fjqv0r2pnbdi1n";

		public static UIAccountConfirm CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIAccountConfirm).Namespace) ;
			return (UIAccountConfirm)UIPackage.CreateObject("set", "AccountConfirm");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// The controller and children are bound by position; indices 0, 1, 4, 6 and 7 are
			// children with no field.
			operationType = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			playerIcon = (GLabel)GetChildAt(3);
			gameId = (GTextField)GetChildAt(5);
			operateButton = (GButton)GetChildAt(8);
		}
	}
}
