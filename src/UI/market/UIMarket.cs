/*
 * Typed wrapper for the "Market" item of the "market" package. CreateInstance passes "UI.market"
 * to UIManager.Inst.AddPackage, and ConstructFromXML binds two controllers and eleven children by
 * position after the base builds them.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.market
{
	public class UIMarket : GComponent
	{
		public Controller tabType;
		public Controller stateShow;
		public GButton diamondLabel;
		public GButton closeButton;
		public GButton fastRefreshButton;
		public GList thingsList;
		public GList advThingsList;
		public GList curResList;
		public GTextField cdTimeLabel;
		public GTextField cdAdvTimeLabel;
		public GButton freeRefreshBtn;
		public GGraph npcHolder;
		public GGroup center;
		public const string URL = "ui://2ls1yyfilun60";

		public static UIMarket CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMarket).Namespace);
			return (UIMarket)UIPackage.CreateObject("market", "Market");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			tabType = GetControllerAt(0);
			stateShow = GetControllerAt(1);
			// diamondLabel is typed as GButton, so the child at index 3 must be a button item or
			// this cast throws.
			diamondLabel = (GButton)GetChildAt(3);
			closeButton = (GButton)GetChildAt(4);
			fastRefreshButton = (GButton)GetChildAt(9);
			thingsList = (GList)GetChildAt(14);
			advThingsList = (GList)GetChildAt(15);
			curResList = (GList)GetChildAt(16);
			cdTimeLabel = (GTextField)GetChildAt(18);
			cdAdvTimeLabel = (GTextField)GetChildAt(19);
			freeRefreshBtn = (GButton)GetChildAt(20);
			npcHolder = (GGraph)GetChildAt(21);
			center = (GGroup)GetChildAt(22);
		}
	}
}
