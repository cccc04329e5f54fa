/*
 * Extends GLabel rather than GComponent and adds a typed content text, bound from child 1 after
 * base construction.
 */
namespace UI.components
{
	public class UILabelContent : FairyGUI.GLabel
	{
		public FairyGUI.GTextField content;
		public const string URL = "ui://p6z618oftbgw19";
        
		public static UILabelContent CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UILabelContent).Namespace);
            return (UILabelContent)FairyGUI.UIPackage.CreateObject("components", "LabelContent");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			content = (FairyGUI.GTextField)GetChildAt(1);
		}
	}
}
