/*
 * Maps each package item URL to its class, so objects FairyGUI creates for those URLs are these
 * subclasses; it has to run before CreateInstance, whose casts rely on it.
 */
using FairyGUI;

namespace UI.vip
{
	public class vipBinder
	{
		public vipBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIVipItem.URL, typeof(UIVipItem));
			UIObjectFactory.SetPackageItemExtension(UIvipDetailItem.URL, typeof(UIvipDetailItem));
			UIObjectFactory.SetPackageItemExtension(UIVipContentItem.URL, typeof(UIVipContentItem));
			UIObjectFactory.SetPackageItemExtension(UIMainVip.URL, typeof(UIMainVip));
			UIObjectFactory.SetPackageItemExtension("ui://b4m2ln7svzgon", typeof(UIArrowEffect1));
		}
	}
}
