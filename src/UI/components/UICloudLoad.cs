/*
 * Gives typed access to the CloudLoad component's only named member: its first transition, held in
 * the field close.
 */
namespace UI.components
{
	public class UICloudLoad : FairyGUI.GComponent
	{
		public FairyGUI.Transition close;
		public const string URL = "ui://p6z618ofmm9b4e";
        
		public static UICloudLoad CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UICloudLoad).Namespace);
            return (UICloudLoad)FairyGUI.UIPackage.CreateObject("components", "CloudLoad");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			close = GetTransitionAt(0);
		}
	}
}
