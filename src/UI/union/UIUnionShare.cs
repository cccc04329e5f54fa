/*
 * Gives the UnionShare component a typed class with one controller and the children used for the
 * share dialog. These are the title, text input, buttons, remaining-text and wait labels, and a
 * group. ConstructFromXML fetches each by its position after the base class builds them.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionShare : GComponent
    {
		public Controller stateControl;
		public GLabel dialogTitleLabel;
		public GTextInput textInput;
		public GButton closeButton;
		public GButton shareButton;
		public GTextField textLeftLabel;
		public GTextField shareWaitLabel;
		public GGroup cdGroup;
		public const string URL = "ui://ndxf9vu1pdwzk";

        public static UIUnionShare CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionShare).Namespace);
            return (UIUnionShare)UIPackage.CreateObject("union", "UnionShare");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // stateControl is controller 0. Children 0, 2, 4 and 8 have no field.
            stateControl = GetControllerAt(0);
            dialogTitleLabel = (GLabel)GetChildAt(1);
            textInput = (GTextInput)GetChildAt(3);
            closeButton = (GButton)GetChildAt(5);
            shareButton = (GButton)GetChildAt(6);
            textLeftLabel = (GTextField)GetChildAt(7);
            shareWaitLabel = (GTextField)GetChildAt(9);
            cdGroup = (GGroup)GetChildAt(10);
        }
    }
}
