/*
 * Binds the UnionCastleInfo asset of the "world" package to typed fields: three controllers,
 * castle labels, user icon and name labels, detail and replace buttons, and a troop list. Every
 * field is resolved by index once the XML is built, and the class adds no behaviour of its own.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.world
{
	public class UIUnionCastleInfo : GComponent
	{
		public Controller checkTroop;
		public Controller haveCommander;
		public Controller state;
		public GButton closeButton;
		public GLabel backImg;
		public GTextField unionNameLabel;
		public GLoader bastionIcon;
		public GTextField levelLabel;
		public GTextField durableLabel;
		public GTextField armyCapacityLabel;
		public GTextField leftTimeLabel;
		public GLabel userIcon;
		public GTextField userNameLabel;
		public GTextField troopsLabel;
		public GButton detailButton;
		public GButton replaceButton;
		public GList troopList;
		public GGroup center;
		public const string URL = "ui://i60idwkiukmri";

		public static UIUnionCastleInfo CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIUnionCastleInfo).Namespace);
			return (UIUnionCastleInfo)UIPackage.CreateObject("world", "UnionCastleInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The three controllers are taken in asset order 0 to 2. All are Controllers, so
			// reordering them in the asset would not fail but would send each page change to the
			// wrong controller.
			checkTroop = GetControllerAt(0);
			haveCommander = GetControllerAt(1);
			state = GetControllerAt(2);
			closeButton = (GButton)GetChildAt(2);
			backImg = (GLabel)GetChildAt(3);
			unionNameLabel = (GTextField)GetChildAt(4);
			bastionIcon = (GLoader)GetChildAt(5);
			levelLabel = (GTextField)GetChildAt(6);
			durableLabel = (GTextField)GetChildAt(7);
			armyCapacityLabel = (GTextField)GetChildAt(8);
			// Indices 9 to 12, 14, 15 and 18 are unbound, as are 23 and 24 before center.
			leftTimeLabel = (GTextField)GetChildAt(13);
			userIcon = (GLabel)GetChildAt(16);
			userNameLabel = (GTextField)GetChildAt(17);
			troopsLabel = (GTextField)GetChildAt(19);
			detailButton = (GButton)GetChildAt(20);
			replaceButton = (GButton)GetChildAt(21);
			troopList = (GList)GetChildAt(22);
			center = (GGroup)GetChildAt(25);
		}
	}
}
