/*
 * Typed wrapper for the "WorldMain" item. ConstructFromXML binds three controllers, transition 0,
 * and the children at positions 1–27 except 12, 15 and 21. Several of those children are
 * themselves main-package wrappers (troop, chat, menu, alliance, notice and head-info components),
 * so mainBinder.BindAll must have registered each of those types before this object is created.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWorldMain : GComponent
	{
		public Controller alert;
		public Controller background;
		public Controller notch;
		public UITroopsBtn troopsButton;
		public UITroopsQueueExtend troopsExtendCom;
		public GProgressBar staminaPb;
		public GLabel staminaIcon;
		public GButton addStaminaButton;
		public GGroup staminaGroup;
		public UIMainChatCom chatCom;
		public UIButtonMainMenuSmall thumbnailMap;
		public GButton towerBtn;
		public GButton boostButton;
		public UIAllianceBase allianceBase;
		public UIBottomMenu menu;
		public UIButtonMainMenuSmall challengeBtn;
		public UISceneSwich sceneSwitchButton;
		public GGroup bottomGroup;
		public UIButtonMainMenuSmall unionHelpBtn;
		public GButton shopBtn;
		public GButton activityBtn;
		public GGroup mainMenuGroup;
		public UIScrollNotice gameNotice;
		public UIUserHeadInfo headInfo;
		public GGraph mask1;
		public UIMainDiamondLabel diamondLabel;
		public GGraph mask2;
		public Transition t0;
		public const string URL = "ui://cw6b9otjipww1o";

		/// <summary>
		/// Follows the same sequence as the other wrappers: the package call comes first, then
		/// creation and a cast that relies on the registered URL.
		/// </summary>
		public static UIWorldMain CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWorldMain).Namespace);
			return (UIWorldMain)UIPackage.CreateObject("main", "WorldMain");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			alert = GetControllerAt(0);
			background = GetControllerAt(1);
			notch = GetControllerAt(2);
			troopsButton = (UITroopsBtn)GetChildAt(1);
			troopsExtendCom = (UITroopsQueueExtend)GetChildAt(2);
			staminaPb = (GProgressBar)GetChildAt(3);
			staminaIcon = (GLabel)GetChildAt(4);
			addStaminaButton = (GButton)GetChildAt(5);
			staminaGroup = (GGroup)GetChildAt(6);
			chatCom = (UIMainChatCom)GetChildAt(7);
			// Children 8, 14 and 18 all have the type UIButtonMainMenuSmall, so they can be told
			// apart only by their position.
			thumbnailMap = (UIButtonMainMenuSmall)GetChildAt(8);
			towerBtn = (GButton)GetChildAt(9);
			boostButton = (GButton)GetChildAt(10);
			allianceBase = (UIAllianceBase)GetChildAt(11);
			menu = (UIBottomMenu)GetChildAt(13);
			challengeBtn = (UIButtonMainMenuSmall)GetChildAt(14);
			sceneSwitchButton = (UISceneSwich)GetChildAt(16);
			bottomGroup = (GGroup)GetChildAt(17);
			unionHelpBtn = (UIButtonMainMenuSmall)GetChildAt(18);
			shopBtn = (GButton)GetChildAt(19);
			activityBtn = (GButton)GetChildAt(20);
			mainMenuGroup = (GGroup)GetChildAt(22);
			gameNotice = (UIScrollNotice)GetChildAt(23);
			headInfo = (UIUserHeadInfo)GetChildAt(24);
			mask1 = (GGraph)GetChildAt(25);
			diamondLabel = (UIMainDiamondLabel)GetChildAt(26);
			mask2 = (GGraph)GetChildAt(27);
			// Only one transition is bound. Index 0 here refers to the transition list, which is
			// separate from the child indices above.
			t0 = GetTransitionAt(0);
		}
	}
}
