/*
 * A resource panel with a close button, five type buttons, a list and a centre group.
 * ConstructFromXML binds two controllers and these children by index, and CreateInstance registers
 * the package first.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIResource : GComponent
	{
		public Controller typeControl;
		public Controller listScrollBar;
		public GButton closeButton;
		public GButton type0;
		public GButton type1;
		public GButton type2;
		public GButton type3;
		public GButton type4;
		public GList resourceList;
		public GGroup center;
		public const string URL = "ui://cw6b9otjhfi31o";

		public UIResource()
		{
		}
		public static UIResource CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIResource).Namespace);
			return (UIResource)(UIPackage.CreateObject("main", "Resource"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			typeControl = GetControllerAt(0);
			// Two controllers are bound by position: index 0 is typeControl and index 1 is
			// listScrollBar. Swapping them in the package swaps the fields.
			listScrollBar = GetControllerAt(1);
			// Child 0 is not bound, so the children start at 1 and run in order up to the group at
			// index 8.
			closeButton = (GButton)GetChildAt(1);
			// The five type buttons are read from consecutive indexes 2 to 6, and their order must
			// match type0 to type4.
			type0 = (GButton)GetChildAt(2);
			type1 = (GButton)GetChildAt(3);
			type2 = (GButton)GetChildAt(4);
			type3 = (GButton)GetChildAt(5);
			type4 = (GButton)GetChildAt(6);
			resourceList = (GList)GetChildAt(7);
			center = (GGroup)GetChildAt(8);
		}
	}
}
