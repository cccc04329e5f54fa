/*
 * Builds the "LuckyRewardThings" component of the "activity" package and binds one controller and
 * nine children by index. The casts at children 12 and 13 succeed only if those children are
 * created as UIButtonWheelCoin objects, each carrying its own wheelIcon and value fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UILuckyRewardThings : GComponent	{
		public Controller typeState;
		public GImage backLeft;
		public GImage backRight;
		public GList thingsList;
		public GGraph spineHolder;
		public GButton closeButton;
		public UIButtonWheelCoin oneButton;
		public UIButtonWheelCoin tenMoreButton;
		public GGroup center;
		public const string URL = "ui://t5vm5jngqk372g";

		public static UILuckyRewardThings CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILuckyRewardThings).Namespace);
			return (UILuckyRewardThings)UIPackage.CreateObject("activity", "LuckyRewardThings");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			typeState = GetControllerAt(0);
			// Children 0, 1, 2 and 7 to 10 are not looked up. Only the listed indexes are bound.
			backLeft = (GImage)GetChildAt(3);
			backRight = (GImage)GetChildAt(4);
			thingsList = (GList)GetChildAt(5);
			spineHolder = (GGraph)GetChildAt(6);
			closeButton = (GButton)GetChildAt(11);
			oneButton = (UIButtonWheelCoin)GetChildAt(12);
			tenMoreButton = (UIButtonWheelCoin)GetChildAt(13);
			center = (GGroup)GetChildAt(14);
		}
	}
}
