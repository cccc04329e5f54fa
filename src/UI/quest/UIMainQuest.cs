/*
 * Binds the quest package's MainQuest window, with two controllers and its named children: tab
 * titles, a special-position item, reward lists, lord and cd quest lists, and a centring group.
 * All are taken from fixed child positions after FairyGUI builds the window.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.quest
{
	public class UIMainQuest : GComponent
	{
		public Controller SelectState;
		public Controller PageState;
		public GButton closeButton;
		public UITabTitle guildQuestButton;
		public UISpecialPosItem specaiPosItem;
		public GTextField freshTimeTxt;
		public GButton refresnButton;
		public GList rewardList;
		public GList advRewardList;
		public GList LordQuestList;
		public GList cdQuestList;
		public UITabTitle adminQuestButton;
		public UITabTitle lordQuestButton;
		public GGroup center;
		public const string URL = "ui://ndmxnd8tnqie1";

		public static UIMainQuest CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMainQuest).Namespace);
			return (UIMainQuest)UIPackage.CreateObject("quest", "MainQuest");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			SelectState = GetControllerAt(0);
			PageState = GetControllerAt(1);
			// The casts to UITabTitle and UISpecialPosItem succeed only if those classes are
			// registered for the matching items before this window is built. Positions 0, 4, 7–10,
			// 13, 16 and 17 have no field.
			closeButton = (GButton)GetChildAt(1);
			guildQuestButton = (UITabTitle)GetChildAt(2);
			specaiPosItem = (UISpecialPosItem)GetChildAt(3);
			freshTimeTxt = (GTextField)GetChildAt(5);
			refresnButton = (GButton)GetChildAt(6);
			rewardList = (GList)GetChildAt(11);
			advRewardList = (GList)GetChildAt(12);
			LordQuestList = (GList)GetChildAt(14);
			cdQuestList = (GList)GetChildAt(15);
			adminQuestButton = (UITabTitle)GetChildAt(18);
			lordQuestButton = (UITabTitle)GetChildAt(19);
			center = (GGroup)GetChildAt(20);
		}
	}
}
