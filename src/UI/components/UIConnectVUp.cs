/*
 * Gives typed access to the ConnectVUp component's single controller, light, which is the
 * controller at index 0.
 */
namespace UI.components
{
	public class UIConnectVUp : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public const string URL = "ui://p6z618ofplvp3g";
        
		public static UIConnectVUp CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIConnectVUp).Namespace);
            return (UIConnectVUp)FairyGUI.UIPackage.CreateObject("components", "ConnectVUp");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
		}
	}
}
