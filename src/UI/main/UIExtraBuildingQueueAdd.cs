/*
 * Binds the extra build queue purchase dialog, which has a count controller, a close button,
 * description text, a buy button, a second description and one transition. All of them are looked
 * up by index, so they follow the package's child order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
	public class UIExtraBuildingQueueAdd : FairyGUI.GComponent
	{
        public Controller countState;
		public FairyGUI.GButton closeButton;
        public FairyGUI.GTextField descTxt;
		public FairyGUI.GButton buyBotton;
        public FairyGUI.GTextField oneMoreDesc;
	    public FairyGUI.Transition t0;

		public const string URL = "ui://cw6b9otjtb902n";

		public static UIExtraBuildingQueueAdd CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIExtraBuildingQueueAdd).Namespace);
			return (UIExtraBuildingQueueAdd)UIPackage.CreateObject("main", "ExtraBuildingQueueAdd");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

	        countState = GetControllerAt(0);
			closeButton = (GButton)this.GetChildAt(2);
            descTxt = (GTextField)GetChildAt(4);
			buyBotton = (GButton)this.GetChildAt(6);
            oneMoreDesc = (GTextField)GetChildAt(7);
			t0 = GetTransitionAt(0);
		}
	}
}
