/*
 * Builds the "LuckyWheel" component of the "activity" package and binds one controller and twenty
 * children by index. These include nested custom components (UIWheel, UIRefreshButton, UIArrow,
 * UIWheelItemTip and two UIButtonWheelCoin buttons), and their casts hold only if the package
 * creates those children as these classes.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UILuckyWheel : GComponent	{
		public Controller notch;
		public GLoader backImg;
		public GButton closeButton;
		public GImage rocker;
		public UIWheel wheel;
		public UIRefreshButton refreshButton;
		public UIArrow arrowItem;
		public GGraph refreshHolder;
		public GGraph refreshButton_fake;
		public GGroup center;
		public GGraph npcHolder;
		public UIWheelItemTip itemTipLayer;
		public GButton freeButton;
		public UIButtonWheelCoin oneTimesButton;
		public UIButtonWheelCoin tenMoreButton;
		public GImage freeFlag;
		public GLabel wheelIcon;
		public GButton moreButton;
		public GLabel resValue;
		public GButton recordButton;
		public GButton detailButton;
		public const string URL = "ui://t5vm5jngh1pje";

		public static UILuckyWheel CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILuckyWheel).Namespace);
			return (UILuckyWheel)UIPackage.CreateObject("activity", "LuckyWheel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0, 4, 7, 18, 19 and 23 are not bound. A change to the package's child order
			// shifts every later index and makes these casts throw.
			notch = GetControllerAt(0);
			backImg = (GLoader)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			rocker = (GImage)GetChildAt(3);
			wheel = (UIWheel)GetChildAt(5);
			refreshButton = (UIRefreshButton)GetChildAt(6);
			arrowItem = (UIArrow)GetChildAt(8);
			refreshHolder = (GGraph)GetChildAt(9);
			refreshButton_fake = (GGraph)GetChildAt(10);
			center = (GGroup)GetChildAt(11);
			npcHolder = (GGraph)GetChildAt(12);
			itemTipLayer = (UIWheelItemTip)GetChildAt(13);
			freeButton = (GButton)GetChildAt(14);
			// oneTimesButton and tenMoreButton share the UIButtonWheelCoin type, so each carries
			// its own wheelIcon and value fields, separate from this panel's wheelIcon at index
			// 20.
			oneTimesButton = (UIButtonWheelCoin)GetChildAt(15);
			tenMoreButton = (UIButtonWheelCoin)GetChildAt(16);
			freeFlag = (GImage)GetChildAt(17);
			wheelIcon = (GLabel)GetChildAt(20);
			moreButton = (GButton)GetChildAt(21);
			resValue = (GLabel)GetChildAt(22);
			recordButton = (GButton)GetChildAt(24);
			detailButton = (GButton)GetChildAt(25);
		}
	}
}
