/*
 * Gives typed access to the CornerDown component's two controllers: light at index 0 and direction
 * at index 1.
 */
namespace UI.components
{
	public class UICornerDown : FairyGUI.GComponent
	{
		public FairyGUI.Controller light;
		public FairyGUI.Controller direction;
		public const string URL = "ui://p6z618ofplvp3j";
        
		public static UICornerDown CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICornerDown).Namespace);
            return (UICornerDown)FairyGUI.UIPackage.CreateObject("components", "CornerDown");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			light = GetControllerAt(0);
			direction = GetControllerAt(1);
		}
	}
}
