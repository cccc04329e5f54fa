/*
 * Gives the UnionTechnology component a typed class with its coin icon and label, buttons,
 * technology group list and center group. Each is fetched by position after the base class builds
 * them.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionTechnology : GComponent
    {
		public GLabel unionCoinIcon;
		public GButton detailButton;
		public GLabel unionCoinsLabel;
		public GButton closeButton;
		public GList techGroupList;
		public GGroup center;
		public const string URL = "ui://ndxf9vu1pdwzv";

        public static UIUnionTechnology CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionTechnology).Namespace);
            return (UIUnionTechnology)UIPackage.CreateObject("union", "UnionTechnology");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // unionCoinIcon and unionCoinsLabel are cast to GLabel, so those children must be
            // labels. Children 0, 1 and 7 have no field.
            unionCoinIcon = (GLabel)GetChildAt(2);
            detailButton = (GButton)GetChildAt(3);
            unionCoinsLabel = (GLabel)GetChildAt(4);
            closeButton = (GButton)GetChildAt(5);
            techGroupList = (GList)GetChildAt(6);
            center = (GGroup)GetChildAt(8);
        }
    }
}
