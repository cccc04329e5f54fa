/*
 * Gives typed access to the LineV component's single controller, light, which is the controller at
 * index 0.
 */
namespace UI.components
{
	public class UILineV : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public const string URL = "ui://p6z618ofs1rv1y";
        
		public static UILineV CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineV).Namespace);
            return (UILineV)FairyGUI.UIPackage.CreateObject("components", "LineV");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
		}
	}
}
