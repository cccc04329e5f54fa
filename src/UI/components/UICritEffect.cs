/*
 * Gives typed access to the CritEffect component's number text, which is child 2.
 */
namespace UI.components
{
	public class UICritEffect : FairyGUI.GComponent
	{
		public FairyGUI.GTextField number;
		public const string URL = "ui://p6z618ofa31h5a";
        
		public static UICritEffect CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICritEffect).Namespace);
            return (UICritEffect)FairyGUI.UIPackage.CreateObject("components", "CritEffect");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			// Children 0 and 1 have no field.
			number = (FairyGUI.GTextField)GetChildAt(2);
		}
	}
}
