/*
 * Gives the UnionMember component a typed class with its detail and close buttons, group list,
 * center group and mask graph. Each is fetched by its position after the base class builds the
 * children.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionMember : GComponent
    {
		public GButton detailButton;
		public GList memberGroupList;
		public GButton closeButton;
		public GGroup center;
		public GGraph maskArea;
		public const string URL = "ui://ndxf9vu1jhy8e";

        public static UIUnionMember CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionMember).Namespace);
            return (UIUnionMember)UIPackage.CreateObject("union", "UnionMember");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 4 have no field.
            detailButton = (GButton)GetChildAt(1);
            memberGroupList = (GList)GetChildAt(2);
            closeButton = (GButton)GetChildAt(3);
            center = (GGroup)GetChildAt(5);
            maskArea = (GGraph)GetChildAt(6);
        }
    }
}
