/*
 * Binds the talent configuration panel from the "role" package. CreateInstance adds the package
 * and creates the object. ConstructFromXML caches three controllers and eleven children by fixed
 * display index for the view code to drive.
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITalentConfig : GComponent {
		public Controller TalentCategory;
		public Controller PresetState;
		public Controller listPosState;
		public GButton closeButton;
		public UITabTitle homeButton;
		public UITabTitle warButton;
		public GButton presetTalentButton;
		public GList militaryList;
		public GTextField talentPointsLeftTxt;
		public GButton resetButton;
		public GTextField talentGroupName;
		public GGroup currentGroupTips;
		public GList developList;
		public GGroup center;
		public const string URL = "ui://bwkihyt8o9k5z";

		public static UITalentConfig CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentConfig).Namespace) ;
			return (UITalentConfig)UIPackage.CreateObject("role", "TalentConfig");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			TalentCategory = GetControllerAt(0);
			PresetState = GetControllerAt(1);
			listPosState = GetControllerAt(2);
			// Skipped indices (0, 1, 6, 8, 11, 12, 16) are children with no field here; each cast
			// throws InvalidCastException if the layout puts a different type at that index.
			closeButton = (GButton)GetChildAt(2);
			// Both tab buttons are cast to UITabTitle, so callers can reach their count text.
			homeButton = (UITabTitle)GetChildAt(3);
			warButton = (UITabTitle)GetChildAt(4);
			presetTalentButton = (GButton)GetChildAt(5);
			militaryList = (GList)GetChildAt(7);
			talentPointsLeftTxt = (GTextField)GetChildAt(9);
			resetButton = (GButton)GetChildAt(10);
			talentGroupName = (GTextField)GetChildAt(13);
			currentGroupTips = (GGroup)GetChildAt(14);
			developList = (GList)GetChildAt(15);
			center = (GGroup)GetChildAt(17);
		}
	}
}
