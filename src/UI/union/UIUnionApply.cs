/*
 * Binds the child controls of the union application dialog to typed fields by their layout
 * position. This class has no behaviour of its own; callers fill the list and wire the buttons.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionApply : FairyGUI.GComponent
    {
        public FairyGUI.GLabel dialogTitleLabel;
        public FairyGUI.GTextField applyCountLabel;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel emptyCom;
        public FairyGUI.GList applyList;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1n5cs17";

        public static UIUnionApply CreateInstance()
        {
            // The union package must be added before CreateObject can build this component.
            manager.UIManager.Inst.AddPackage(typeof(UIUnionApply).Namespace);
            return (UIUnionApply)FairyGUI.UIPackage.CreateObject("union", "UnionApply");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // The indices skip decorative children and must match the editor layout order.
            dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(1);
            applyCountLabel = (FairyGUI.GTextField)GetChildAt(4);
            closeButton = (FairyGUI.GButton)GetChildAt(5);
            emptyCom = (FairyGUI.GLabel)GetChildAt(7);
            applyList = (FairyGUI.GList)GetChildAt(8);
            center = (FairyGUI.GGroup)GetChildAt(9);
        }
    }
}
