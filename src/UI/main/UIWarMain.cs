/*
 * Typed wrapper for the "WarMain" item of the "main" FairyGUI package. CreateInstance builds the
 * object, and FairyGUI then calls ConstructFromXML, which copies controllers, children and one
 * transition into public fields by position. The fields cover two mirrored panels (one at children
 * 4–12, the enemy one at 16–24) plus the pause, speed, dialog, mask and test elements.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarMain : GComponent
	{
		public Controller background;
		public Controller maskState;
		public Controller WarType;
		public Controller myStand;
		public Controller notch;
		public UIProgressWarBlood myMorale;
		public GTextField myUsername;
		public GTextField myHeroName;
		public GImage mySideBack;
		public GTextField mySoldier;
		public GLabel myHero;
		public GGroup lefttop;
		public UIProgressWarBlood enemyMorale;
		public GTextField enemyUsername;
		public GTextField enemyHeroName;
		public GImage enemySideBack;
		public GTextField enemySoldier;
		public GLabel enemyHero;
		public GGroup righttop;
		public GButton pauseButton;
		public UIWarMainMask fullMask;
		public GGraph dialogTextArea;
		public GTextField dialogText;
		public GComponent continueTip;
		public GComponent heroModel;
		public GGroup dialogGroup;
		public GTextField maskDialogText;
		public GGroup maskDialog;
		public GButton testReplayButton;
		public GTextField warLastTime;
		public GTextField turn;
		public GTextField round;
		public GGroup testInfo;
		public GTextField roundTxt;
		public GGroup round_2;
		public UIWarSpeedButton speedButton;
		public GButton exitButton;
		public UIWarPasueMask pauseMask;
		public GGraph speedUpHolder;
		public GTextField speedUpTexxt;
		public GGroup speedGuideGroup;
		public Transition roundFly;
		public const string URL = "ui://cw6b9otjmd9n6g";

		/// <summary>
		/// Passes the namespace string "UI.main" to UIManager.Inst.AddPackage before creating the
		/// object. The cast to UIWarMain relies on the BindAll registration of URL.
		/// </summary>
		public static UIWarMain CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarMain).Namespace);
			return (UIWarMain)UIPackage.CreateObject("main", "WarMain");
		}

		public override void ConstructFromXML(XML xml)
		{
			// This call must come first, because it builds the children, controllers and
			// transitions that the index lookups below read.
			base.ConstructFromXML(xml);

			// Controller indices form a separate list from child indices, so controller 4 (notch)
			// and child 4 (myMorale) are different objects.
			background = GetControllerAt(0);
			maskState = GetControllerAt(1);
			WarType = GetControllerAt(2);
			myStand = GetControllerAt(3);
			notch = GetControllerAt(4);
			// Child indices are positions in the designer's display list, and skipped numbers such
			// as 0–3, 8–9 and 13–15 are children that are not exposed. Reordering children in the
			// editor shifts these positions, and a cast then throws or binds the wrong element.
			myMorale = (UIProgressWarBlood)GetChildAt(4);
			myUsername = (GTextField)GetChildAt(5);
			myHeroName = (GTextField)GetChildAt(6);
			mySideBack = (GImage)GetChildAt(7);
			mySoldier = (GTextField)GetChildAt(10);
			myHero = (GLabel)GetChildAt(11);
			lefttop = (GGroup)GetChildAt(12);
			enemyMorale = (UIProgressWarBlood)GetChildAt(16);
			enemyUsername = (GTextField)GetChildAt(17);
			enemyHeroName = (GTextField)GetChildAt(18);
			enemySideBack = (GImage)GetChildAt(19);
			enemySoldier = (GTextField)GetChildAt(22);
			enemyHero = (GLabel)GetChildAt(23);
			righttop = (GGroup)GetChildAt(24);
			pauseButton = (GButton)GetChildAt(25);
			fullMask = (UIWarMainMask)GetChildAt(26);
			dialogTextArea = (GGraph)GetChildAt(28);
			dialogText = (GTextField)GetChildAt(29);
			continueTip = (GComponent)GetChildAt(30);
			heroModel = (GComponent)GetChildAt(31);
			dialogGroup = (GGroup)GetChildAt(32);
			maskDialogText = (GTextField)GetChildAt(34);
			maskDialog = (GGroup)GetChildAt(37);
			testReplayButton = (GButton)GetChildAt(38);
			warLastTime = (GTextField)GetChildAt(40);
			turn = (GTextField)GetChildAt(41);
			round = (GTextField)GetChildAt(42);
			testInfo = (GGroup)GetChildAt(43);
			roundTxt = (GTextField)GetChildAt(46);
			round_2 = (GGroup)GetChildAt(47);
			speedButton = (UIWarSpeedButton)GetChildAt(48);
			exitButton = (GButton)GetChildAt(49);
			pauseMask = (UIWarPasueMask)GetChildAt(51);
			speedUpHolder = (GGraph)GetChildAt(52);
			speedUpTexxt = (GTextField)GetChildAt(54);
			speedGuideGroup = (GGroup)GetChildAt(56);
			roundFly = GetTransitionAt(0);
		}
	}
}
