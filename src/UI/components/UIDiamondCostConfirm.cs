/*
 * Gives typed access to the DiamondCostConfirm dialog: a type controller, close button, message,
 * title, yes and no buttons and a remind check button. ConstructFromXML binds them by position
 * once base construction has made the children.
 */
namespace UI.components
{
	public class UIDiamondCostConfirm : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GTextField message;
		public FairyGUI.GLabel title;
		public FairyGUI.GButton yesBtn;
		public FairyGUI.GButton noBtn;
		public FairyGUI.GButton remindCheckBtn;
		public const string URL = "ui://p6z618oftrr75u";
        
		public static UIDiamondCostConfirm CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIDiamondCostConfirm).Namespace);
            return (UIDiamondCostConfirm)FairyGUI.UIPackage.CreateObject("components", "DiamondCostConfirm");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			type = GetControllerAt(0);
			// The fields map to children 1 through 6 in order. Child 0 has no field.
			closeButton = (FairyGUI.GButton)GetChildAt(1);
			message = (FairyGUI.GTextField)GetChildAt(2);
			title = (FairyGUI.GLabel)GetChildAt(3);
			yesBtn = (FairyGUI.GButton)GetChildAt(4);
			noBtn = (FairyGUI.GButton)GetChildAt(5);
			remindCheckBtn = (FairyGUI.GButton)GetChildAt(6);
		}
	}
}
