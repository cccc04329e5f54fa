/*
 * Gives the UnionJoin component a typed class holding its list, empty-state label, keyword input
 * and buttons. ConstructFromXML fetches each of these by its position once the base class has
 * built them.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionJoin : GComponent
    {
		public GList unionList;
		public GLabel emptyCom;
		public GTextInput keywordInput;
		public GButton searchButton;
		public GButton closeButton;
		public GGroup center;
		public const string URL = "ui://ndxf9vu1rh9u2";

        public static UIUnionJoin CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionJoin).Namespace);
            return (UIUnionJoin)UIPackage.CreateObject("union", "UnionJoin");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 3, 4 and 7 have no field; the other indices must keep their current
            // types.
            unionList = (GList)GetChildAt(1);
            emptyCom = (GLabel)GetChildAt(2);
            keywordInput = (GTextInput)GetChildAt(5);
            searchButton = (GButton)GetChildAt(6);
            closeButton = (GButton)GetChildAt(8);
            center = (GGroup)GetChildAt(9);
        }
    }
}
