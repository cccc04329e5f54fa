/*
 * Binds the talent detail panel from the "role" package: one state controller, an embedded talent
 * tile, and texts, buttons, a progress bar and a graph for the current and next level.
 * CreateInstance adds the package first so that CreateObject can resolve "TalentDetail".
 */
namespace UI.role{
	using manager;
	using FairyGUI;
	using FairyGUI.Utils;
	public class UITalentDetail : GComponent {
		public Controller TalentState;
		public UITalentItem talent;
		public GTextField descriptionTxt;
		public GButton talentDetailButton;
		public GButton closeButton;
		public GLabel talentNameTxt;
		public GTextField talentAvailableTxt;
		public GButton MaxButton;
		public GButton upgradeButton;
		public GProgressBar progress;
		public GTextField buffEffectValueNowTxt;
		public GTextField levelNowTxt;
		public GTextField levelNextTxt;
		public GTextField buffEffectNextTxt;
		public GTextField limitTxt;
		public GTextField maxValueTxt;
		public GGraph mcUpgrade;
		public GButton unlockButton;
		public const string URL = "ui://bwkihyt8o9k517";

		public static UITalentDetail CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UITalentDetail).Namespace) ;
			return (UITalentDetail)UIPackage.CreateObject("role", "TalentDetail");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			TalentState = GetControllerAt(0);
			// The embedded tile is a UITalentItem, so it has that class's InitData and InitUI.
			talent = (UITalentItem)GetChildAt(1);
			descriptionTxt = (GTextField)GetChildAt(2);
			talentDetailButton = (GButton)GetChildAt(3);
			closeButton = (GButton)GetChildAt(4);
			talentNameTxt = (GLabel)GetChildAt(5);
			talentAvailableTxt = (GTextField)GetChildAt(7);
			MaxButton = (GButton)GetChildAt(9);
			upgradeButton = (GButton)GetChildAt(10);
			progress = (GProgressBar)GetChildAt(11);
			buffEffectValueNowTxt = (GTextField)GetChildAt(12);
			levelNowTxt = (GTextField)GetChildAt(13);
			levelNextTxt = (GTextField)GetChildAt(14);
			buffEffectNextTxt = (GTextField)GetChildAt(16);
			// Display indices jump (6, 8, 15, 17–19, 21, 22 are unbound), so any layout change
			// means renumbering these lookups.
			limitTxt = (GTextField)GetChildAt(20);
			maxValueTxt = (GTextField)GetChildAt(23);
			mcUpgrade = (GGraph)GetChildAt(24);
			unlockButton = (GButton)GetChildAt(25);
		}
	}
}
