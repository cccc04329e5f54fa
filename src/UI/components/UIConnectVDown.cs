/*
 * Gives typed access to the ConnectVDown component's single controller, light, which is the
 * controller at index 0.
 */
namespace UI.components
{
	public class UIConnectVDown : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public const string URL = "ui://p6z618ofplvp3h";
        
		public static UIConnectVDown CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIConnectVDown).Namespace);
            return (UIConnectVDown)FairyGUI.UIPackage.CreateObject("components", "ConnectVDown");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
		}
	}
}
