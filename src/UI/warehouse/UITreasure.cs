/*
 * Builds the treasure window from the warehouse package and exposes its tab controller, two lists,
 * tips and buttons as public fields for other code to fill. ConstructFromXML binds them by child
 * position after base construction, so skipped indexes have no field, and each cast depends on the
 * package keeping that order.
 */
using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using data;
using nornera.proto;

namespace UI.warehouse
{
	public class UITreasure : GComponent
	{
		public Controller tabType;
		public GLabel windowTitle;
		public GButton closeButton;
		public GButton goPageButton;
		public GList fragmentList;
		public GLabel backImg;
		public GTextField queueCount;
		public GButton logButton;
		public GList locationList;
		public GLabel noFragmentTip;
		public GLabel notFindTip;
		public GGroup center;
		public const string URL = "ui://byuhdeubo5xn0";

		public static UITreasure CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITreasure).Namespace);
			return (UITreasure)UIPackage.CreateObject("warehouse", "Treasure");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			tabType = GetControllerAt(0);
			windowTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			goPageButton = (GButton)GetChildAt(4);
			fragmentList = (GList)GetChildAt(5);
			backImg = (GLabel)GetChildAt(8);
			queueCount = (GTextField)GetChildAt(9);
			logButton = (GButton)GetChildAt(11);
			locationList = (GList)GetChildAt(12);
			noFragmentTip = (GLabel)GetChildAt(13);
			notFindTip = (GLabel)GetChildAt(14);
			center = (GGroup)GetChildAt(15);
		}
	}
}
