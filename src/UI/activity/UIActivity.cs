/*
 * Builds the "Activity" component of the "activity" package and binds its first controller and
 * four children by fixed index: two buttons, a list and a group.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIActivity : GComponent	{
		public Controller empty;
		public GButton closeButton;
		public GButton detailButton;
		public GList activityList;
		public GGroup center;
		public const string URL = "ui://t5vm5jngqwhx0";

		public static UIActivity CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIActivity).Namespace);
			return (UIActivity)UIPackage.CreateObject("activity", "Activity");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 2 and 5 are not bound. Each cast throws if the package's child order places
			// another type at that index.
			empty = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(1);
			detailButton = (GButton)GetChildAt(3);
			activityList = (GList)GetChildAt(4);
			center = (GGroup)GetChildAt(6);
		}
	}
}
