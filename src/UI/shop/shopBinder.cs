/*
 * Registers the shop package's component URLs with FairyGUI's UIObjectFactory, so objects built
 * from those URLs come back as the matching classes.
 */
namespace UI.shop
{
	public class shopBinder
	{
		/// <summary>
		/// Must run before any shop CreateInstance, or before any layout holding these components
		/// is built. Each mapping affects only objects created after it.
		/// </summary>
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIShopItem.URL, typeof(UIShopItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exeehm4", typeof(UICommonShop));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIShopMore.URL, typeof(UIShopMore));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIShop.URL, typeof(UIShop));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIRewardItem.URL, typeof(UIRewardItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exk0l1d", typeof(UIButtonShopBuy));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIShopOne.URL, typeof(UIShopOne));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exolkbx", typeof(UICheckChest));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exovalc", typeof(UICommonIcon));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exqizs10", typeof(UICommonShopItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://r4r6f6exqizs15", typeof(UIButtonCommonShopBuy));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIMonthCard.URL, typeof(UIMonthCard));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIPurchased.URL, typeof(UIPurchased));
		}
	}
}
