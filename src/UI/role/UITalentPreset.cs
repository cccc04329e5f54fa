/*
 * Binds the talent preset popup from the "role" package: two controllers for list size and title,
 * tips text, a close button, the preset list, a goto button and the centered group.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITalentPreset : GComponent {
		public Controller listSizeControl;
		public Controller titleState;
		public GTextField tips;
		public GButton closeButton;
		public GList preTalentList;
		public GButton gotoButton;
		public GGroup center;
		public const string URL = "ui://bwkihyt8ekm81f";

		public static UITalentPreset CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentPreset).Namespace) ;
			return (UITalentPreset)UIPackage.CreateObject("role", "TalentPreset");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Controllers and children are taken by index; indices 0, 3 and 4 are children with no
			// field.
			listSizeControl = GetControllerAt(0);
			titleState = GetControllerAt(1);
			tips = (GTextField)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			preTalentList = (GList)GetChildAt(5);
			gotoButton = (GButton)GetChildAt(6);
			center = (GGroup)GetChildAt(7);
		}
	}
}
