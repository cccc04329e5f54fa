/*
 * Gives typed access to the Alert dialog's close button, OK button and message text, bound by
 * child position after base construction.
 */
namespace UI.components
{
	public class UIAlert : FairyGUI.GComponent
	{
		public FairyGUI.GButton closeButton;
		public FairyGUI.GButton okBtn;
		public FairyGUI.GTextField message;
		public const string URL = "ui://p6z618ofgy1v6";
        
		public static UIAlert CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIAlert).Namespace);
            return (UIAlert)FairyGUI.UIPackage.CreateObject("components", "Alert");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			// Child 0 has no field, so bindings begin at 1.
			closeButton = (FairyGUI.GButton)GetChildAt(1);
			okBtn = (FairyGUI.GButton)GetChildAt(2);
			message = (FairyGUI.GTextField)GetChildAt(3);
		}
	}
}
