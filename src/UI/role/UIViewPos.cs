/*
 * Small "role" package component made of a button and the controller for its state, both bound by
 * index after CreateInstance adds the package.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UIViewPos : GComponent {
		public Controller buttonState;
		public GButton viewButton;
		public const string URL = "ui://bwkihyt8h0wx3k";

		public static UIViewPos CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIViewPos).Namespace) ;
			return (UIViewPos)UIPackage.CreateObject("role", "ViewPos");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			buttonState = GetControllerAt(0);
			viewButton = (GButton)GetChildAt(0);
		}
	}
}
