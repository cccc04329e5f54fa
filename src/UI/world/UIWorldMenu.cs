/*
 * Binds the WorldMenu asset of the "world" package. It exposes a number controller and an info
 * controller, five menu buttons, a resource icon, count and name, and a UILocationItem, each
 * fetched by child index.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UIWorldMenu : GComponent
	{
		public Controller number;
		public Controller infoControl;
		public GButton menu1;
		public GButton menu2;
		public GButton menu3;
		public GButton menu4;
		public GButton menu5;
		public GLabel resIcon;
		public GTextField resNumber;
		public GTextField eleName;
		public UILocationItem location;
		public const string URL = "ui://i60idwkiqcsvc";

		public static UIWorldMenu CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIWorldMenu).Namespace);
			return (UIWorldMenu)UIPackage.CreateObject("world", "WorldMenu");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			number = GetControllerAt(0);
			infoControl = GetControllerAt(1);
			menu1 = (GButton)GetChildAt(1);
			menu2 = (GButton)GetChildAt(2);
			menu3 = (GButton)GetChildAt(3);
			menu4 = (GButton)GetChildAt(4);
			menu5 = (GButton)GetChildAt(5);
			resIcon = (GLabel)GetChildAt(7);
			resNumber = (GTextField)GetChildAt(8);
			eleName = (GTextField)GetChildAt(11);
			// This cast to the custom UILocationItem succeeds only if that class is registered as
			// the extension for this child's asset. Indices 0, 6, 9, 10 and 12 stay unbound.
			location = (UILocationItem)GetChildAt(13);
		}
	}
}
