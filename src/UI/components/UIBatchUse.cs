/*
 * Gives typed access to the BatchUse dialog: a controller, title, close button, goods icon and
 * name, a number slider, a total label, a use button, an owned-count label and a centre group.
 * ConstructFromXML binds them by child position once base construction has created the children.
 */
namespace UI.components
{
	public class UIBatchUse : FairyGUI.GComponent
	{
		public FairyGUI.Controller isOutNeed;
		public FairyGUI.GLabel dialogTitleLabel;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GLabel goodsIcon;
		public FairyGUI.GTextField goodsName;
		public UINumberSlider numberSlider;
		public FairyGUI.GTextField totalValueLabel;
		public FairyGUI.GButton batchUseButton;
		public FairyGUI.GTextField ownLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofpad511";
        
		public static UIBatchUse CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIBatchUse).Namespace);
            return (UIBatchUse)FairyGUI.UIPackage.CreateObject("components", "BatchUse");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			isOutNeed = GetControllerAt(0);
			dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(1);
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			goodsIcon = (FairyGUI.GLabel)GetChildAt(3);
			goodsName = (FairyGUI.GTextField)GetChildAt(4);
			// This cast succeeds only if FairyGUI built the child as a UINumberSlider. That
			// happens only when that type is registered for the child's item before this view is
			// created.
			numberSlider = (UINumberSlider)GetChildAt(5);
			totalValueLabel = (FairyGUI.GTextField)GetChildAt(6);
			batchUseButton = (FairyGUI.GButton)GetChildAt(7);
			// Child 8 has no field, so the binding jumps from 7 to 9.
			ownLabel = (FairyGUI.GTextField)GetChildAt(9);
			center = (FairyGUI.GGroup)GetChildAt(11);
		}
	}
}
