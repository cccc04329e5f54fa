/*
 * Wraps the shop package's MonthCard component in typed fields. CreateInstance has UIManager add
 * the package named after this namespace, then asks FairyGUI to build the object. During that
 * build FairyGUI calls ConstructFromXML, which caches each child by its position so callers can
 * reach them directly.
 */
namespace UI.shop
{
	public class UIMonthCard: FairyGUI.GComponent
	{
		public FairyGUI.GLabel title;
		public FairyGUI.GList rewardList;
		public FairyGUI.GTextField leftTimes;
		public FairyGUI.GGroup timeTickGroup;
		public FairyGUI.GLoader diamond;
		public FairyGUI.GTextField diamondCount;
		public UIButtonShopBuy buyButton;
		public FairyGUI.GButton claimButton;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GGroup center;
		public const string URL = "ui://r4r6f6exr31nw";

		public static UIMonthCard CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIMonthCard).Namespace);
			// The cast holds only after shopBinder.BindAll has mapped URL to this class; without
			// that mapping FairyGUI returns a plain GComponent and the cast throws.
			return ((UIMonthCard)(FairyGUI.UIPackage.CreateObject("shop", "MonthCard")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.title = (FairyGUI.GLabel)(this.GetChildAt(2));
			this.rewardList = (FairyGUI.GList)(this.GetChildAt(4));
			this.leftTimes = (FairyGUI.GTextField)(this.GetChildAt(7));
			this.timeTickGroup = (FairyGUI.GGroup)(this.GetChildAt(9));
			this.diamond = (FairyGUI.GLoader)(this.GetChildAt(11));
			this.diamondCount = (FairyGUI.GTextField)(this.GetChildAt(12));
			this.buyButton = (UIButtonShopBuy)(this.GetChildAt(15));
			this.claimButton = (FairyGUI.GButton)(this.GetChildAt(16));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(17));
			this.center = (FairyGUI.GGroup)(this.GetChildAt(18));
		}
	}
}
