/*
 * Gives typed access to the LineCornerMidDown component's single controller, lightControl, which
 * is the controller at index 0.
 */
namespace UI.components
{
	public class UILineCornerMidDown : FairyGUI.GComponent
	{
		public FairyGUI.Controller lightControl;
		public const string URL = "ui://p6z618ofpwoh2h";
        
		public static UILineCornerMidDown CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCornerMidDown).Namespace);
            return (UILineCornerMidDown)FairyGUI.UIPackage.CreateObject("components", "LineCornerMidDown");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			lightControl = GetControllerAt(0);
		}
	}
}
