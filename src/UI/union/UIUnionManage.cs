/*
 * Gives the UnionManage component a typed class with fields for its buttons, button groups and a
 * graph. ConstructFromXML stores each child by its position after the base class has built the
 * children. The component defines no controllers, so only children are fetched.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionManage : GComponent
    {
		public GButton closeButton;
		public GButton shareButton;
		public GButton donateRankButton;
		public GButton leaveButton;
		public GButton detailButton;
		public GButton applyButton;
		/// <summary>
		/// LanguageButton is capitalized unlike its sibling fields, so callers must use that exact
		/// spelling.
		/// </summary>
		public GButton LanguageButton;
		public GButton announceButton;
		public GButton infoButton;
		public GButton recruitButton;
		public GGroup line2Gp;
		public GGroup line2BigGp;
		public GButton kingdomButton;
		public GButton changeTagButton;
		public GButton badgeButton;
		public GButton transferButton;
		public GButton disbandButton;
		public GGroup line3Gp;
		public GGroup line3BigGp;
		public GGraph stdPos;
		public GGroup center;
		public const string URL = "ui://ndxf9vu1r4yk7";

        public static UIUnionManage CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionManage).Namespace);
            return (UIUnionManage)UIPackage.CreateObject("union", "UnionManage");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 2 to 4, 14, 15, 23 and 24 have no field here.
            closeButton = (GButton)GetChildAt(1);
            shareButton = (GButton)GetChildAt(5);
            donateRankButton = (GButton)GetChildAt(6);
            leaveButton = (GButton)GetChildAt(7);
            detailButton = (GButton)GetChildAt(8);
            applyButton = (GButton)GetChildAt(9);
            LanguageButton = (GButton)GetChildAt(10);
            announceButton = (GButton)GetChildAt(11);
            infoButton = (GButton)GetChildAt(12);
            recruitButton = (GButton)GetChildAt(13);
            // Groups sit in the child list like any other child, so they are fetched by index and
            // cast to GGroup.
            line2Gp = (GGroup)GetChildAt(16);
            line2BigGp = (GGroup)GetChildAt(17);
            kingdomButton = (GButton)GetChildAt(18);
            changeTagButton = (GButton)GetChildAt(19);
            badgeButton = (GButton)GetChildAt(20);
            transferButton = (GButton)GetChildAt(21);
            disbandButton = (GButton)GetChildAt(22);
            line3Gp = (GGroup)GetChildAt(25);
            line3BigGp = (GGroup)GetChildAt(26);
            // stdPos is a GGraph at index 27; a non-graph child there makes this cast throw.
            stdPos = (GGraph)GetChildAt(27);
            center = (GGroup)GetChildAt(28);
        }
    }
}
