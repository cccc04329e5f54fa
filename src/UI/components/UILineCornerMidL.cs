/*
 * Gives typed access to the LineCornerMidL component's single controller, lightControl, which is
 * the controller at index 0.
 */
namespace UI.components
{
	public class UILineCornerMidL : FairyGUI.GComponent
	{
		public FairyGUI.Controller lightControl;
		public const string URL = "ui://p6z618ofs1rv1s";
        
		public static UILineCornerMidL CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCornerMidL).Namespace);
            return (UILineCornerMidL)FairyGUI.UIPackage.CreateObject("components", "LineCornerMidL");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			lightControl = GetControllerAt(0);
		}
	}
}
