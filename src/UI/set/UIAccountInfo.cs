/*
 * Binds the account info panel from the "set" package. Two controllers, login and binding, sit
 * beside the game and Facebook id texts, a logout button and the Facebook bind and login buttons
 * with their groups. CreateInstance adds the package first so the object can be created.
 */
namespace UI.set{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UIAccountInfo : GComponent {
		public Controller login;
		public Controller binding;
		public GLabel title;
		public GButton closeButton;
		public GLabel playerIcon;
		public GGraph idPosGraph;
		public GTextField gameId;
		public GTextField facebookId;
		public GButton logoutButton;
		public GButton fbBindButton;
		public GGroup fbBindGp;
		public GButton fbLoginButton;
		public GGroup fbLoginGp;
		public GGroup center;
		public const string URL = "ui://fjqv0r2pnbdi1l";

		public static UIAccountInfo CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIAccountInfo).Namespace) ;
			return (UIAccountInfo)UIPackage.CreateObject("set", "AccountInfo");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// The two controllers are taken by position 0 and 1; the views that use them read
			// these fields.
			login = GetControllerAt(0);
			binding = GetControllerAt(1);
			title = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			playerIcon = (GLabel)GetChildAt(3);
			idPosGraph = (GGraph)GetChildAt(4);
			gameId = (GTextField)GetChildAt(6);
			facebookId = (GTextField)GetChildAt(9);
			logoutButton = (GButton)GetChildAt(11);
			// Each Facebook button sits just before its group (13/14, 16/17), so the button and
			// the group that holds it are bound together.
			fbBindButton = (GButton)GetChildAt(13);
			fbBindGp = (GGroup)GetChildAt(14);
			fbLoginButton = (GButton)GetChildAt(16);
			fbLoginGp = (GGroup)GetChildAt(17);
			center = (GGroup)GetChildAt(18);
		}
	}
}
