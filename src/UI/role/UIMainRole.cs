/*
 * Typed wrapper for the role package's MainRole screen. CreateInstance registers the package
 * through UIManager and creates the object. FairyGUI then calls ConstructFromXML, which binds
 * three controllers, forty child objects and three transitions to fields. The class holds no logic
 * beyond this binding, so callers drive every field through the created instance.
 */
namespace UI.role {
	using FairyGUI;
	public class UIMainRole : FairyGUI.GComponent {
		public FairyGUI.Controller State;
		public FairyGUI.Controller LevelLimit;
		public FairyGUI.Controller levelState;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GTextField userNameTxt;
		public FairyGUI.GButton statisticButton;
		public FairyGUI.GButton setButton;
		public FairyGUI.GButton talentButton;
		public FairyGUI.GButton LeaderButton;
		public FairyGUI.GButton buffInfoButton;
		public FairyGUI.GLabel enemyIconLoader;
		public FairyGUI.GTextField enemyNameTxt;
		public FairyGUI.GButton emailButton;
		public FairyGUI.GRichTextField locationTxt;
		public UISpecialPosItem specialPos;
		public FairyGUI.GButton changeNameButton;
		public FairyGUI.GLabel nobilityFlag;
		public FairyGUI.GButton prearmorButton;
		public FairyGUI.GButton detailButton;
		public FairyGUI.GList armorList;
		public FairyGUI.GLabel unionPos;
		public FairyGUI.GProgressBar stateLeftProgress;
		public FairyGUI.GTextField stateTxt;
		public FairyGUI.GTextField timeLeftTxt;
		public FairyGUI.GGroup barGroup;
		public FairyGUI.GButton reviveButton;
		public FairyGUI.GButton killSelfButton;
		public UIHeroModelCom heroImage;
		public FairyGUI.GLoader powerButton;
		public FairyGUI.GTextField powerCount;
		public FairyGUI.GTextField levelValue;
		public FairyGUI.GProgressBar levelProgress;
		public FairyGUI.GTextField levelRatio;
		public FairyGUI.GTextField vipTxt;
		public FairyGUI.GLoader vipIcon;
		public FairyGUI.GLoader killPower;
		public FairyGUI.GTextField enemyKillTxt;
		public FairyGUI.GLoader vassalIcon;
		public FairyGUI.GTextField vassalTitle;
		public FairyGUI.GGroup vassalTitleGroup;
		public FairyGUI.GGroup center;
		public FairyGUI.Transition t0;
		public FairyGUI.Transition t1;
		public FairyGUI.Transition t2;
		/// <summary>
		/// Identifies this component within the role package for extension registration.
		/// </summary>
		public const string URL = "ui://bwkihyt8vu0v0";

		public UIMainRole() {
		}
		public static UIMainRole CreateInstance() {
			manager.UIManager.Inst.AddPackage(typeof(UIMainRole).Namespace);
			return (UIMainRole)UIPackage.CreateObject("role", "MainRole");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			// Controllers are taken by position: 0, 1 and 2 map to State, LevelLimit and
			// levelState.
			base.ConstructFromXML(xml);
			this.State = this.GetControllerAt(0);
			this.LevelLimit = this.GetControllerAt(1);
			this.levelState = this.GetControllerAt(2);
			// Children that have no field are skipped, so the indices jump (3 to 6, 11 to 13, 52
			// last). Inserting or reordering children in the package shifts every later index and
			// breaks the casts.
			this.closeButton = (FairyGUI.GButton)this.GetChildAt(3);
			this.userNameTxt = (FairyGUI.GTextField)this.GetChildAt(6);
			this.statisticButton = (FairyGUI.GButton)this.GetChildAt(7);
			this.setButton = (FairyGUI.GButton)this.GetChildAt(8);
			this.talentButton = (FairyGUI.GButton)this.GetChildAt(9);
			this.LeaderButton = (FairyGUI.GButton)this.GetChildAt(10);
			this.buffInfoButton = (FairyGUI.GButton)this.GetChildAt(11);
			this.enemyIconLoader = (FairyGUI.GLabel)this.GetChildAt(13);
			this.enemyNameTxt = (FairyGUI.GTextField)this.GetChildAt(14);
			this.emailButton = (FairyGUI.GButton)this.GetChildAt(15);
			this.locationTxt = (FairyGUI.GRichTextField)this.GetChildAt(16);
			// This cast needs questBinder's registration of UISpecialPosItem.URL to have run
			// before the screen is created, because the class belongs to the quest package.
			this.specialPos = (UISpecialPosItem)this.GetChildAt(18);
			this.changeNameButton = (FairyGUI.GButton)this.GetChildAt(20);
			this.nobilityFlag = (FairyGUI.GLabel)this.GetChildAt(21);
			this.prearmorButton = (FairyGUI.GButton)this.GetChildAt(23);
			this.detailButton = (FairyGUI.GButton)this.GetChildAt(24);
			this.armorList = (FairyGUI.GList)this.GetChildAt(25);
			this.unionPos = (FairyGUI.GLabel)this.GetChildAt(28);
			this.stateLeftProgress = (FairyGUI.GProgressBar)this.GetChildAt(29);
			this.stateTxt = (FairyGUI.GTextField)this.GetChildAt(30);
			this.timeLeftTxt = (FairyGUI.GTextField)this.GetChildAt(31);
			this.barGroup = (FairyGUI.GGroup)this.GetChildAt(33);
			this.reviveButton = (FairyGUI.GButton)this.GetChildAt(34);
			this.killSelfButton = (FairyGUI.GButton)this.GetChildAt(35);
			// Like specialPos, this child must have been created as this program's UIHeroModelCom,
			// or the cast throws.
			this.heroImage = (UIHeroModelCom)this.GetChildAt(36);
			// powerButton, vipIcon, killPower and vassalIcon are bound as GLoader, so they expose
			// loader properties such as url rather than button events.
			this.powerButton = (FairyGUI.GLoader)this.GetChildAt(37);
			this.powerCount = (FairyGUI.GTextField)this.GetChildAt(38);
			this.levelValue = (FairyGUI.GTextField)this.GetChildAt(40);
			this.levelProgress = (FairyGUI.GProgressBar)this.GetChildAt(41);
			this.levelRatio = (FairyGUI.GTextField)this.GetChildAt(42);
			this.vipTxt = (FairyGUI.GTextField)this.GetChildAt(44);
			this.vipIcon = (FairyGUI.GLoader)this.GetChildAt(45);
			this.killPower = (FairyGUI.GLoader)this.GetChildAt(46);
			this.enemyKillTxt = (FairyGUI.GTextField)this.GetChildAt(47);
			this.vassalIcon = (FairyGUI.GLoader)this.GetChildAt(49);
			this.vassalTitle = (FairyGUI.GTextField)this.GetChildAt(50);
			this.vassalTitleGroup = (FairyGUI.GGroup)this.GetChildAt(51);
			this.center = (FairyGUI.GGroup)this.GetChildAt(52);
			// Transitions are also bound by position: t0, t1 and t2 are the first three defined on
			// the component.
			this.t0 = this.GetTransitionAt(0);
			this.t1 = this.GetTransitionAt(1);
			this.t2 = this.GetTransitionAt(2);
		}
	}
}
