/*
 * Gives typed access to the ChangeName dialog: title, current-name text, confirm and close
 * buttons, an input box, the new-name input and a centre group. ConstructFromXML binds them by
 * child position.
 */
namespace UI.components
{
	public class UIChangeName : FairyGUI.GComponent
	{
		public FairyGUI.GLabel title;
		public FairyGUI.GTextField nameNowTxt;
		public FairyGUI.GButton confirmButton;
		public FairyGUI.GButton closeButton;
		public UIInputBox inputBox;
		public FairyGUI.GTextInput newNameTxt;
		public FairyGUI.GGroup center;
		public const string URL = "ui://p6z618ofd3rhh";
        
		public static UIChangeName CreateInstance()
		{
            manager.UIManager.Inst.AddPackage(typeof(UIChangeName).Namespace);
            return (UIChangeName)FairyGUI.UIPackage.CreateObject("components", "ChangeName");
		}
        
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
            
			title = (FairyGUI.GLabel)GetChildAt(1);
			nameNowTxt = (FairyGUI.GTextField)GetChildAt(3);
			confirmButton = (FairyGUI.GButton)GetChildAt(5);
			closeButton = (FairyGUI.GButton)GetChildAt(6);
			// The UIInputBox cast requires that type to be registered for this child's item before
			// the dialog is created.
			inputBox = (UIInputBox)GetChildAt(7);
			// The text input is a separate child from the input box at position 7, not a part of
			// it.
			newNameTxt = (FairyGUI.GTextInput)GetChildAt(8);
			center = (FairyGUI.GGroup)GetChildAt(9);
		}
	}
}
