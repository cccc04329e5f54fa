/*
 * Gives typed access to the ConnectH component's two controllers: light at index 0 and direction
 * at index 1.
 */
namespace UI.components
{
	public class UIConnectH : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public FairyGUI.Controller direction;
		public const string URL = "ui://p6z618ofplvp3e";
        
		public static UIConnectH CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIConnectH).Namespace);
            return (UIConnectH)FairyGUI.UIPackage.CreateObject("components", "ConnectH");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
			direction = GetControllerAt(1);
		}
	}
}
