/*
 * Gives typed access to the FingerTip component: a UIFinger child, a text background image, a text
 * field and a group. The finger's own transition is reached through the finger field.
 */
namespace UI.components
{
	public class UIFingerTip : FairyGUI.GComponent
	{
		public UIFinger finger;
		public FairyGUI.GImage textBg;
		public FairyGUI.GTextField fingerText;
		public FairyGUI.GGroup fingerTextGroup;
		public const string URL = "ui://p6z618of7jhm59";
        
		public static UIFingerTip CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIFingerTip).Namespace);
            return (UIFingerTip)FairyGUI.UIPackage.CreateObject("components", "FingerTip");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			// This cast requires UIFinger to be registered for this child's item before the tip is
			// created.
			finger = (UIFinger)GetChildAt(0);
			textBg = (FairyGUI.GImage)GetChildAt(1);
			fingerText = (FairyGUI.GTextField)GetChildAt(2);
			fingerTextGroup = (FairyGUI.GGroup)GetChildAt(3);
		}
	}
}
