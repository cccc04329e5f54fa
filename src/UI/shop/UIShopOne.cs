/*
 * Single-offer screen embedding one UIShopItem, exposed through typed fields set in
 * ConstructFromXML.
 */
namespace UI.shop
{
	public class UIShopOne : FairyGUI.GComponent
	{
		public FairyGUI.Controller notch;
		public UIShopItem shopItem;
		public FairyGUI.GButton closeButton;
		public const string URL = "ui://r4r6f6exn4a1g";

		public static UIShopOne CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIShopOne).Namespace);
			return ((UIShopOne)(FairyGUI.UIPackage.CreateObject("shop", "ShopOne")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.notch = this.GetControllerAt(0);
			// The child is already a UIShopItem because its URL is registered in shopBinder, so
			// callers can call InitData on it directly.
			this.shopItem = (UIShopItem)(this.GetChildAt(1));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(2));
		}
	}
}
