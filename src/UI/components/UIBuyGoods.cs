/*
 * Gives typed access to the BuyGoods dialog: a direct-use controller, title, close button, goods
 * icon and name, buy and buy-and-use buttons, currency amount and icon, a number slider, an owned
 * label and a centre group. ConstructFromXML binds each of them by child position after base
 * construction.
 */
namespace UI.components
{
	public class UIBuyGoods : FairyGUI.GComponent
	{
		public FairyGUI.Controller directUseControl;
		public FairyGUI.GLabel dialogTitleLabel;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel goodsIcon;
		public FairyGUI.GTextField goodsName;
		public FairyGUI.GButton buyButton;
		public FairyGUI.GTextField currencyNumberLabel;
		public FairyGUI.GLabel currencyIcon;
		public FairyGUI.GButton buyUseButton;
		public UINumberSlider numberSlider;
		public FairyGUI.GTextField ownLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofpad512";
        
		public static UIBuyGoods CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIBuyGoods).Namespace);
            return (UIBuyGoods)FairyGUI.UIPackage.CreateObject("components", "BuyGoods");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			directUseControl = GetControllerAt(0);
			dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			goodsIcon = (FairyGUI.GLabel)GetChildAt(3);
			goodsName = (FairyGUI.GTextField)GetChildAt(4);
			buyButton = (FairyGUI.GButton)GetChildAt(5);
			// Child 6 has no field. The currency amount and icon sit at 7 and 8, so any child
			// added before them shifts both bindings.
			currencyNumberLabel = (FairyGUI.GTextField)GetChildAt(7);
			currencyIcon = (FairyGUI.GLabel)GetChildAt(8);
			buyUseButton = (FairyGUI.GButton)GetChildAt(9);
			// This cast requires that the child was built as a UINumberSlider, which FairyGUI does
			// only for a registered extension type.
			numberSlider = (UINumberSlider)GetChildAt(10);
			ownLabel = (FairyGUI.GTextField)GetChildAt(12);
			center = (FairyGUI.GGroup)GetChildAt(14);
		}
	}
}
