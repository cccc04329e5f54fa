/*
 * Wraps the embassy Transport component, giving named access to its transport state controller,
 * tax and supply labels, user info, action buttons and two resource lists. CreateInstance loads
 * the package and creates the item. FairyGUI then calls ConstructFromXML, which binds eighteen
 * children by index; the fields stay null until that call has run.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.embassy;

namespace UI.embassy
{
    public class UITransport : GComponent
    {
        public Controller transportState;

        public const string URL = "ui://a3v2d00scsay6";
        public static UITransport CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.embassy.UITransport).Namespace);
			return (UITransport)UIPackage.CreateObject("embassy", "Transport");
}
        public GButton closeButton;
        public GLabel backImg;
        public GTextField taxLabel;
        public GTextField taxNumberLabel;
        public GLabel supplyCurLabel;
        public GLabel supplyLimitLabel;
        public GGroup capacityGp;
        public GLabel userIcon;
        public GTextField userName;
        public GLabel unionPosIcon;
        public GButton transportButton;
        public GTextField buffValueLabel;
        public GButton clearButton;
        public GButton fullButton;
        public GList needResList;
        public GGroup resNeedGp;
        public GList resChooseList;
        public GGroup center;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Each child index is a position in the full child list, not a count of bound fields,
			// since unreferenced children are skipped. Adding a child before index 31 shifts every
			// binding after it.
			transportState = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(2);
			backImg = (GLabel)GetChildAt(3);
			taxLabel = (GTextField)GetChildAt(7);
			taxNumberLabel = (GTextField)GetChildAt(9);
			supplyCurLabel = (GLabel)GetChildAt(13);
			supplyLimitLabel = (GLabel)GetChildAt(15);
			capacityGp = (GGroup)GetChildAt(16);
			userIcon = (GLabel)GetChildAt(19);
			userName = (GTextField)GetChildAt(20);
			unionPosIcon = (GLabel)GetChildAt(21);
			transportButton = (GButton)GetChildAt(22);
			buffValueLabel = (GTextField)GetChildAt(23);
			clearButton = (GButton)GetChildAt(24);
			fullButton = (GButton)GetChildAt(25);
			needResList = (GList)GetChildAt(28);
			resNeedGp = (GGroup)GetChildAt(29);
			resChooseList = (GList)GetChildAt(30);
			center = (GGroup)GetChildAt(31);
}
	}
}
