/*
 * Binds the quest package's RewardItem: an iconState controller, a value text at child 0 and an
 * icon label at child 1. thingId is a public field that nothing in this class sets.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.quest
{
	public class UIRewardItem : GComponent
	{
		public Controller iconState;
		public GTextField valueTxt;
		public GLabel rewardIcon;
		public const string URL = "ui://ndmxnd8tnqie3";
		public string thingId;

		public static UIRewardItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRewardItem).Namespace);
			return (UIRewardItem)UIPackage.CreateObject("quest", "RewardItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			iconState = GetControllerAt(0);
			valueTxt = (GTextField)GetChildAt(0);
			rewardIcon = (GLabel)GetChildAt(1);
		}
	}
}
