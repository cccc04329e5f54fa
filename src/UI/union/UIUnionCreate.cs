/*
 * Binds the child controls of the union creation dialog: name and tag inputs with their
 * remaining-length labels, a language label, buttons, and a nested UIUnionBadge. Flag editing goes
 * through that nested badge component. The class holds no logic beyond creating itself and binding
 * its children.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionCreate : FairyGUI.GComponent
    {
        public FairyGUI.GButton designButton;
        public FairyGUI.GTextField flagLabel;
        public UI.union.UIUnionBadge unionBadge;
        public FairyGUI.GLabel dialogTitleLabel;
        public FairyGUI.GTextField languageLabel;
        public FairyGUI.GLabel tagInputBox;
        public FairyGUI.GLabel nameInputBox;
        public FairyGUI.GTextInput nameInput;
        public FairyGUI.GButton changeButton;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GButton randomButton;
        public FairyGUI.GTextInput tagInput;
        public FairyGUI.GTextField nameLeftLabel;
        public FairyGUI.GTextField tagLeftLabel;
        public FairyGUI.GButton createButton;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1rh9u1";

        public static UIUnionCreate CreateInstance()
        {
            // Adds the union package first so that CreateObject can resolve this component.
            manager.UIManager.Inst.AddPackage(typeof(UIUnionCreate).Namespace);
            return (UIUnionCreate)FairyGUI.UIPackage.CreateObject("union", "UnionCreate");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bindings follow the editor's child order; the gaps belong to children with no field.
            designButton = (FairyGUI.GButton)GetChildAt(5);
            flagLabel = (FairyGUI.GTextField)GetChildAt(6);
            // The cast only succeeds if the child at index 7 was built as a UIUnionBadge, so the
            // editor must export it with that class.
            unionBadge = (UI.union.UIUnionBadge)GetChildAt(7);
            dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(8);
            languageLabel = (FairyGUI.GTextField)GetChildAt(10);
            tagInputBox = (FairyGUI.GLabel)GetChildAt(11);
            nameInputBox = (FairyGUI.GLabel)GetChildAt(12);
            nameInput = (FairyGUI.GTextInput)GetChildAt(13);
            changeButton = (FairyGUI.GButton)GetChildAt(14);
            closeButton = (FairyGUI.GButton)GetChildAt(16);
            randomButton = (FairyGUI.GButton)GetChildAt(17);
            tagInput = (FairyGUI.GTextInput)GetChildAt(18);
            nameLeftLabel = (FairyGUI.GTextField)GetChildAt(19);
            tagLeftLabel = (FairyGUI.GTextField)GetChildAt(20);
            createButton = (FairyGUI.GButton)GetChildAt(21);
            center = (FairyGUI.GGroup)GetChildAt(22);
        }
    }
}
