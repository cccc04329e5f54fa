/*
 * Typed wrapper for the "WarPasueMask" item that exposes its controller 0 as type and three
 * buttons for callers to attach handlers to.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarPasueMask : GComponent
	{
		public Controller type;
		public GButton exitButton;
		public GButton restartButton;
		public GButton continueButton;
		public const string URL = "ui://cw6b9otjozst9w";

		public static UIWarPasueMask CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarPasueMask).Namespace);
			return (UIWarPasueMask)UIPackage.CreateObject("main", "WarPasueMask");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			// Children 0–3 are not exposed; the three buttons sit at positions 4, 5 and 6.
			exitButton = (GButton)GetChildAt(4);
			restartButton = (GButton)GetChildAt(5);
			continueButton = (GButton)GetChildAt(6);
		}
	}
}
