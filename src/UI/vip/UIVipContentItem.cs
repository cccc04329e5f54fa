/*
 * Builds the VIP content component from the vip package and exposes its first child, a list, as
 * vipList once base construction has made the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.vip
{
	public class UIVipContentItem : GComponent
	{
		public GList vipList;
		public const string URL = "ui://b4m2ln7sgnzsj";

		public static UIVipContentItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIVipContentItem).Namespace);
			return (UIVipContentItem)UIPackage.CreateObject("vip", "VipContentItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			vipList = (GList)GetChildAt(0);
		}
	}
}
