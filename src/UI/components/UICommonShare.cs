/*
 * Gives typed access to the CommonShare dialog: three controllers, close and confirm buttons, a
 * content text and a centre group, all bound by position.
 */
namespace UI.components
{
	public class UICommonShare : FairyGUI.GComponent
	{
		public FairyGUI.Controller type;
		public FairyGUI.Controller channel;
		public FairyGUI.Controller channelLimit;
		public FairyGUI.GButton closeButton;
		public FairyGUI.GButton confirmButton;
		public FairyGUI.GTextField contentLabel;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofmz9347";
        
		public static UICommonShare CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICommonShare).Namespace);
            return (UICommonShare)FairyGUI.UIPackage.CreateObject("components", "CommonShare");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			type = GetControllerAt(0);
			channel = GetControllerAt(1);
			channelLimit = GetControllerAt(2);
			// Controllers and children are indexed separately. Child 2 here is unrelated to
			// controller 2.
			closeButton = (FairyGUI.GButton)GetChildAt(2);
			confirmButton = (FairyGUI.GButton)GetChildAt(3);
			contentLabel = (FairyGUI.GTextField)GetChildAt(8);
			center = (FairyGUI.GGroup)GetChildAt(16);
		}
	}
}
