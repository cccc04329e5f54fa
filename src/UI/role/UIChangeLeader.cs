/*
 * Typed wrapper for the role package's ChangeLeader dialog. It binds the state controller,
 * buttons, leader list, default hero component and two hero cards by child index after FairyGUI
 * builds it.
 */
namespace UI.role {
	using FairyGUI;
	public class UIChangeLeader : FairyGUI.GComponent {
		public FairyGUI.Controller state;
		public FairyGUI.GButton changeButton;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GList leaderList;
		public FairyGUI.GButton rightButton;
		public FairyGUI.GButton leftButton;
		public FairyGUI.GComponent defaultHero;
		public UIBigHeroItem candidateItem;
		public UIBigHeroItem leaderItem;
		public FairyGUI.GGroup center;
		public const string URL = "ui://bwkihyt8l0ri6";

		public UIChangeLeader() {
		}
		public static UIChangeLeader CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIChangeLeader).Namespace);
			return (UIChangeLeader)UIPackage.CreateObject("role", "ChangeLeader");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);
			this.state = this.GetControllerAt(0);
			this.changeButton = (FairyGUI.GButton)this.GetChildAt(1);
			this.closeButton = (FairyGUI.GButton)this.GetChildAt(2);
			this.leaderList = (FairyGUI.GList)this.GetChildAt(8);
			this.rightButton = (FairyGUI.GButton)this.GetChildAt(9);
			this.leftButton = (FairyGUI.GButton)this.GetChildAt(10);
			this.defaultHero = (FairyGUI.GComponent)this.GetChildAt(11);
			// Both cards are UIBigHeroItem, so each can be filled with InitData(hid). The casts
			// need that type registered as the extension for these items.
			this.candidateItem = (UIBigHeroItem)this.GetChildAt(14);
			this.leaderItem = (UIBigHeroItem)this.GetChildAt(15);
			this.center = (FairyGUI.GGroup)this.GetChildAt(16);
		}
	}
}
