/*
 * Holds typed references to the ShopMore component's children and its timeState controller.
 * ConstructFromXML resolves them by position, so code filling this view needs no lookups by name.
 */
namespace UI.shop
{
	public class UIShopMore : FairyGUI.GComponent
	{
		public FairyGUI.Controller timeState;
		public FairyGUI.GLabel title;
		public UIButtonShopBuy buyButton;
		public FairyGUI.GList rewardList;
		public FairyGUI.GTextField limitTxt;
		public FairyGUI.GGroup limitTip;
		public FairyGUI.GTextField timeTxt;
		public FairyGUI.GGroup timeTickGroup;
		public FairyGUI.GTextField diamondCount;
		public FairyGUI.GLoader diamond;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://r4r6f6exh07ne";

		public static UIShopMore CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIShopMore).Namespace);
			return ((UIShopMore)(FairyGUI.UIPackage.CreateObject("shop", "ShopMore")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller indices are separate from child indices; 0 is the component's first
			// controller.
			this.timeState = this.GetControllerAt(0);
			this.title = (FairyGUI.GLabel)(this.GetChildAt(2));
			// This cast succeeds only because shopBinder.BindAll registers the buy button's URL
			// before this view is built.
			this.buyButton = (UIButtonShopBuy)(this.GetChildAt(3));
			this.rewardList = (FairyGUI.GList)(this.GetChildAt(5));
			this.limitTxt = (FairyGUI.GTextField)(this.GetChildAt(7));
			this.limitTip = (FairyGUI.GGroup)(this.GetChildAt(8));
			this.timeTxt = (FairyGUI.GTextField)(this.GetChildAt(11));
			this.timeTickGroup = (FairyGUI.GGroup)(this.GetChildAt(13));
			this.diamondCount = (FairyGUI.GTextField)(this.GetChildAt(15));
			this.diamond = (FairyGUI.GLoader)(this.GetChildAt(16));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(19));
			this.center = (FairyGUI.GGroup)(this.GetChildAt(20));
		}
	}
}
