/*
 * Binds the dragon cave screen's four controllers and its children, among them the blood bar,
 * cost, free and crit labels, arrow icons and the drop list. Children are taken by fixed index,
 * skipping positions not bound here, so they depend on the package's child order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
	public class UIDragonCaveMain : GComponent
	{
		public Controller background;
		public Controller state;
		public Controller showCrit;
		public Controller notch;
		public GButton closeButton;
		public GProgressBar bloodPb;
		public GTextField costGoodsLabel;
		public GTextField freeTimesLabel;
		public GTextField critTimesLabel;
		public GTextField reduceBloodLabel;
		public GLabel elvenArrowIcon;
		public GLabel elvenArrowLabel;
		public GButton plusButton;
		public UIElvenArrowAniCom arrowAniIcon;
		public GList dropThingsList;

		public const string URL = "ui://cw6b9otjmad98l";

		public static UIDragonCaveMain CreateInstance()
		{
			// load package
			manager.UIManager.Inst.AddPackage(typeof(UIDragonCaveMain).Namespace);
			return (UIDragonCaveMain)UIPackage.CreateObject("main", "DragonCaveMain");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = GetControllerAt(0);
			state = GetControllerAt(1);
			showCrit = GetControllerAt(2);
			notch = GetControllerAt(3);

			closeButton = (GButton)this.GetChildAt(1);
			bloodPb = (GProgressBar)this.GetChildAt(2);
			costGoodsLabel = (GTextField)this.GetChildAt(3);
			freeTimesLabel = (GTextField)this.GetChildAt(4);
			critTimesLabel = (GTextField)this.GetChildAt(5);
			reduceBloodLabel = (GTextField)this.GetChildAt(8);
			elvenArrowIcon = (GLabel)this.GetChildAt(10);
			elvenArrowLabel = (GLabel)this.GetChildAt(11);
			plusButton = (GButton)this.GetChildAt(12);
			// Needs the package to produce UIElvenArrowAniCom at this index for the cast to
			// succeed.
			arrowAniIcon = (UIElvenArrowAniCom)this.GetChildAt(14);
			dropThingsList = (GList)this.GetChildAt(18);
		}
	}
}
