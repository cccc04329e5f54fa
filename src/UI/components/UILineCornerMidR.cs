/*
 * Gives typed access to the LineCornerMidR component's single controller, lightControl, which is
 * the controller at index 0.
 */
namespace UI.components
{
	public class UILineCornerMidR : FairyGUI.GComponent
	{
		public FairyGUI.Controller lightControl;
		public const string URL = "ui://p6z618ofs1rv1u";
        
		public static UILineCornerMidR CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCornerMidR).Namespace);
            return (UILineCornerMidR)FairyGUI.UIPackage.CreateObject("components", "LineCornerMidR");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			lightControl = GetControllerAt(0);
		}
	}
}
