/*
 * Registers each warehouse class against its URL so FairyGUI builds these subclasses, which the
 * casts in CreateInstance and in list renderers such as UILogPopup's rely on.
 */
using FairyGUI;

namespace UI.warehouse
{
	public class warehouseBinder
	{
		public warehouseBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UIGainTreasure.URL, typeof(UIGainTreasure));
			UIObjectFactory.SetPackageItemExtension(UITreasure.URL, typeof(UITreasure));
			UIObjectFactory.SetPackageItemExtension(UIFragmentItem.URL, typeof(UIFragmentItem));
			UIObjectFactory.SetPackageItemExtension(UILocationItem.URL, typeof(UILocationItem));
			UIObjectFactory.SetPackageItemExtension(UILogItem.URL, typeof(UILogItem));
			UIObjectFactory.SetPackageItemExtension(UILogPopup.URL, typeof(UILogPopup));
		}
	}
}
