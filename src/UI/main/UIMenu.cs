/*
 * Wraps the main package's Menu component. CreateInstance registers the package and builds the
 * object, and ConstructFromXML binds the first controller and five buttons by their child index.
 */
#define UNITY_4_6

 using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
 
namespace UI.main
{
	public class UIMenu : GComponent
	{
		public GButton menu1;
		public GButton menu2;
		public GButton menu3;
		public Controller number;
		public GButton menu4;
		public GButton menu5;
		public const string URL = "ui://cw6b9otjept5q";

		public UIMenu()
		{
		}
		public static UIMenu CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMenu).Namespace);
			return (UIMenu)(UIPackage.CreateObject("main", "Menu"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound, so the buttons start at index 1. The indexes must match the
			// component's child order, or the casts throw InvalidCastException.
			number = GetControllerAt(0);
			menu1 = (GButton)GetChildAt(1);
			menu2 = (GButton)GetChildAt(2);
			menu3 = (GButton)GetChildAt(3);
			menu4 = (GButton)GetChildAt(4);
			menu5 = (GButton)GetChildAt(5);
		}
	}
}
