/*
 * Typed view of the shop package's Shop screen: its list, close button, finger image and that
 * image's transition, plus the notch controller, all cached by index in ConstructFromXML.
 */
namespace UI.shop
{
	public class UIShop : FairyGUI.GComponent
	{
		public FairyGUI.Controller notch;
		public FairyGUI.GList shopList;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GImage finger;
		public FairyGUI.Transition fingerTra;
		public const string URL = "ui://r4r6f6exis1m5";

		public static UIShop CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIShop).Namespace);
			return ((UIShop)(FairyGUI.UIPackage.CreateObject("shop", "Shop")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.notch = this.GetControllerAt(0);
			this.shopList = (FairyGUI.GList)(this.GetChildAt(1));
			this.closeButton = (FairyGUI.GButton)(this.GetChildAt(2));
			this.finger = (FairyGUI.GImage)(this.GetChildAt(3));
			// Transitions are indexed separately from children, so 0 here is the first transition.
			this.fingerTra = this.GetTransitionAt(0);
		}
	}
}
