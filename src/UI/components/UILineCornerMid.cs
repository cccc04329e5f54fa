/*
 * Gives typed access to the LineCornerMid component's single controller, lightControl, which is
 * the controller at index 0.
 */
namespace UI.components
{
	public class UILineCornerMid : FairyGUI.GComponent
	{
		public FairyGUI.Controller lightControl;
		public const string URL = "ui://p6z618ofs1rv1p";
        
		public static UILineCornerMid CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCornerMid).Namespace);
            return (UILineCornerMid)FairyGUI.UIPackage.CreateObject("components", "LineCornerMid");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			lightControl = GetControllerAt(0);
		}
	}
}
