/*
 * Button wrapper for "WarSpeedButton" that keeps GButton's click behaviour and exposes controller
 * 0 as speed and transition 0 as t0, both read after the base call.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarSpeedButton : GButton
	{
		public Controller speed;
		public Transition t0;
		public const string URL = "ui://cw6b9otjmd9n6z";

		public static UIWarSpeedButton CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarSpeedButton).Namespace);
			return (UIWarSpeedButton)UIPackage.CreateObject("main", "WarSpeedButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			speed = GetControllerAt(0);
			t0 = GetTransitionAt(0);
		}
	}
}
