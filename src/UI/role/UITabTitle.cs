/*
 * Tab-style button from the "role" package; its only bound child is the count text field at
 * display index 3, and CreateInstance adds the package before creating it.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITabTitle : GButton {
		public GTextField count;
		public const string URL = "ui://bwkihyt8iglv2w";

		public static UITabTitle CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITabTitle).Namespace) ;
			return (UITabTitle)UIPackage.CreateObject("role", "TabTitle");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			count = (GTextField)GetChildAt(3);
		}
	}
}
