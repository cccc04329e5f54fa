/*
 * Gives typed access to the ConnectCross component's single controller, light, which is the
 * controller at index 0.
 */
namespace UI.components
{
	public class UIConnectCross : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public const string URL = "ui://p6z618ofplvp3f";
        
		public static UIConnectCross CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIConnectCross).Namespace);
            return (UIConnectCross)FairyGUI.UIPackage.CreateObject("components", "ConnectCross");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
		}
	}
}
