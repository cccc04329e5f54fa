/*
 * Gives the UnionPrivilege component a typed class holding its close button, privilege list and
 * center group. Each is fetched by its position once the base class has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionPrivilege : GComponent
    {
		public GButton closeButton;
		public GList privilegeList;
		public GGroup center;
		public const string URL = "ui://ndxf9vu1gedu5";

        public static UIUnionPrivilege CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionPrivilege).Namespace);
            return (UIUnionPrivilege)UIPackage.CreateObject("union", "UnionPrivilege");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            closeButton = (GButton)GetChildAt(1);
            // Children 2 to 8 and 10 have no field, so the list sits at index 9.
            privilegeList = (GList)GetChildAt(9);
            center = (GGroup)GetChildAt(11);
        }
    }
}
