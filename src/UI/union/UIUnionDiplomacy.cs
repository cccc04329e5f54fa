/*
 * Binds the child controls of the union diplomacy dialog: a message list with an empty-state
 * label, a message input with a remaining-text label, and send and close buttons. It has no
 * behaviour of its own.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionDiplomacy : FairyGUI.GComponent
    {
        public FairyGUI.GLabel emptyCom;
        public FairyGUI.GList diplomacyList;
        public FairyGUI.GTextField textLeftLabel;
        public FairyGUI.GTextInput messageInput;
        public FairyGUI.GButton sendButton;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1j2kt19";

        public static UIUnionDiplomacy CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionDiplomacy).Namespace);
            return (UIUnionDiplomacy)FairyGUI.UIPackage.CreateObject("union", "UnionDiplomacy");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // The indices skip decorative children and must match the editor layout order.
            emptyCom = (FairyGUI.GLabel)GetChildAt(1);
            diplomacyList = (FairyGUI.GList)GetChildAt(2);
            textLeftLabel = (FairyGUI.GTextField)GetChildAt(3);
            messageInput = (FairyGUI.GTextInput)GetChildAt(7);
            sendButton = (FairyGUI.GButton)GetChildAt(8);
            closeButton = (FairyGUI.GButton)GetChildAt(9);
            center = (FairyGUI.GGroup)GetChildAt(10);
        }
    }
}
