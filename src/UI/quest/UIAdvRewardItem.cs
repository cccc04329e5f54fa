/*
 * Binds the quest package's AdvRewardItem component, exposing its first child as the reward
 * button. CreateInstance adds the package before creating the object.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.quest
{
	public class UIAdvRewardItem : GComponent
	{
		public GButton reward;
		public const string URL = "ui://ndmxnd8tmfgv15";

		public static UIAdvRewardItem CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIAdvRewardItem).Namespace);
			return (UIAdvRewardItem)UIPackage.CreateObject("quest", "AdvRewardItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			reward = (GButton)GetChildAt(0);
		}
	}
}
