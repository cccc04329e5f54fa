/*
 * Builds one VIP reward line from the vip package and caches its controller, reward text and tip
 * image by child position; UIVipItem's renderer sets the first two of these.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.vip
{
	public class UIvipDetailItem : GComponent
	{
		public Controller colorState;
		public GTextField rewardTxt;
		public GImage newTips;
		public const string URL = "ui://b4m2ln7sbq8uh";

		public static UIvipDetailItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIvipDetailItem).Namespace);
			return (UIvipDetailItem)UIPackage.CreateObject("vip", "vipDetailItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			colorState = GetControllerAt(0);
			rewardTxt = (GTextField)GetChildAt(0);
			newTips = (GImage)GetChildAt(1);
		}
	}
}
