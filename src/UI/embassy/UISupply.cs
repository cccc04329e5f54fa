/*
 * Wraps the embassy Supply component and exposes its two controllers and the labels, buttons and
 * requirement list the code uses. CreateInstance loads the package and creates the item, and
 * ConstructFromXML fills the fields by controller and child index.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.embassy;

namespace UI.embassy
{
    public class UISupply : GComponent
    {
        public Controller stateControl;
        public Controller resPublished;

        public const string URL = "ui://a3v2d00scsay2";
        public static UISupply CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.embassy.UISupply).Namespace);
			return (UISupply)UIPackage.CreateObject("embassy", "Supply");
}
        public GButton closeButton;
        public GLabel backImg;
        public GTextField taxLabel;
        public GTextField supplyLimitLabel;
        public GButton supplyButton;
        public GButton requireResButton;
        public GButton cancelResButton;
        public GList requirementList;
        public GGroup center;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are read by position, with index 0 becoming stateControl and index 1
			// becoming resPublished. Both are plain Controller objects, so reordering the
			// controllers in the package swaps them without any cast failing.
			stateControl = GetControllerAt(0);
			resPublished = GetControllerAt(1);
			closeButton = (GButton)GetChildAt(2);
			backImg = (GLabel)GetChildAt(3);
			taxLabel = (GTextField)GetChildAt(8);
			supplyLimitLabel = (GTextField)GetChildAt(11);
			supplyButton = (GButton)GetChildAt(12);
			requireResButton = (GButton)GetChildAt(13);
			cancelResButton = (GButton)GetChildAt(14);
			requirementList = (GList)GetChildAt(15);
			center = (GGroup)GetChildAt(17);
}
	}
}
