/*
 * Gives typed access to the LineCornerMidUp component's single controller, lightControl, which is
 * the controller at index 0.
 */
namespace UI.components
{
	public class UILineCornerMidUp : FairyGUI.GComponent
	{
		public FairyGUI.Controller lightControl;
		public const string URL = "ui://p6z618ofpwoh2g";
        
		public static UILineCornerMidUp CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCornerMidUp).Namespace);
            return (UILineCornerMidUp)FairyGUI.UIPackage.CreateObject("components", "LineCornerMidUp");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			lightControl = GetControllerAt(0);
		}
	}
}
