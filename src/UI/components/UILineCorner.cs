/*
 * Gives typed access to the LineCorner component's two loaders, background at child 0 and
 * foreground at child 1.
 */
namespace UI.components
{
	public class UILineCorner : FairyGUI.GComponent
	{
		public FairyGUI.GLoader background;
		public FairyGUI.GLoader foreground;
		public const string URL = "ui://p6z618ofs1rv1o";
        
		public static UILineCorner CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILineCorner).Namespace);
            return (UILineCorner)FairyGUI.UIPackage.CreateObject("components", "LineCorner");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			background = (FairyGUI.GLoader)GetChildAt(0);
			foreground = (FairyGUI.GLoader)GetChildAt(1);
		}
	}
}
