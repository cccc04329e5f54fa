/*
 * Binds the controls of the union guide dialog, which offers join and create buttons next to an
 * info list, a guide loader and a description text. It has no behaviour of its own.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionGuild : FairyGUI.GComponent
    {
        public FairyGUI.GLoader guiderLoader;
        public FairyGUI.GButton joinButton;
        public FairyGUI.GButton createButton;
        public FairyGUI.GList infoList;
        public FairyGUI.GLabel dialogTitleLabel;
        public FairyGUI.GTextField descTxt;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1rh9u0";

        public static UIUnionGuild CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionGuild).Namespace);
            return (UIUnionGuild)FairyGUI.UIPackage.CreateObject("union", "UnionGuild");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Indices follow the editor's child order; reordering children there breaks these
            // casts.
            guiderLoader = (FairyGUI.GLoader)GetChildAt(0);
            joinButton = (FairyGUI.GButton)GetChildAt(2);
            createButton = (FairyGUI.GButton)GetChildAt(3);
            infoList = (FairyGUI.GList)GetChildAt(7);
            dialogTitleLabel = (FairyGUI.GLabel)GetChildAt(8);
            descTxt = (FairyGUI.GTextField)GetChildAt(9);
            closeButton = (FairyGUI.GButton)GetChildAt(10);
            center = (FairyGUI.GGroup)GetChildAt(11);
        }
    }
}
