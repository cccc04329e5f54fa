/*
 * Gives typed access to the Finger component's first transition, held in the field t1.
 */
namespace UI.components
{
	public class UIFinger : FairyGUI.GComponent
	{
		public FairyGUI.Transition t1;
		public const string URL = "ui://p6z618ofpdcu55";
        
		public static UIFinger CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIFinger).Namespace);
            return (UIFinger)FairyGUI.UIPackage.CreateObject("components", "Finger");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			t1 = GetTransitionAt(0);
		}
	}
}
