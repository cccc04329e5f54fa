/*
 * Builds the alert detail view from the watchtower package and exposes its two controllers and
 * many children as public fields for other code to fill. ConstructFromXML binds them after base
 * construction, controllers by index and children by position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UI.watchtower
{
	public class UIAlertDetail : GComponent
	{
		public Controller typeControl;
        public Controller levelState;
        public GList resList;
        public GTextField sumResLabel;
        public GButton attackButton;
        public GList soldierList;
        public GTextField sumTroopsLabel;
        public GLabel alerttitle;
        public GButton shareButton;
        public GButton closeButton;
        public UIAttackInfoItem attackContent;  
        public GLabel backImg;
        public GProgressBar marchingPb;
        public GLabel alertType;
        public GTextField alertDetail;
        public GRichTextField targetPos;
        public GGroup pbGroup;
        public GLabel enemyIcon;
        public GRichTextField locationLabel;
		public GTextField enemyInfoLabel;
        public GTextField unknowTip;
        public GTextField highLevelTip;
        public GImage leaderFlag;
        public GGroup center;
		public const string URL = "ui://nbvrqndkrh9u3";

		public static UIAlertDetail CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAlertDetail).Namespace);
			return (UIAlertDetail)UIPackage.CreateObject("watchtower", "AlertDetail");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by position, not name, so inserting a child in the package shifts
			// every later index; gaps such as 2, 3 and 18 to 21 are children with no field.
			typeControl = GetControllerAt(0);
			levelState = GetControllerAt(1);
			resList = (GList)GetChildAt(1);
			sumResLabel = (GTextField)GetChildAt(4);
			attackButton = (GButton)GetChildAt(7);
			soldierList = (GList)GetChildAt(9);
			sumTroopsLabel = (GTextField)GetChildAt(12);
			alerttitle = (GLabel)GetChildAt(15);
			shareButton = (GButton)GetChildAt(16);
			closeButton = (GButton)GetChildAt(17);
			// The cast to UIAttackInfoItem works only if that item's URL is mapped to this class
			// before the view is created.
			attackContent = (UIAttackInfoItem)GetChildAt(22);
			backImg = (GLabel)GetChildAt(24);
			marchingPb = (GProgressBar)GetChildAt(25);
			alertType = (GLabel)GetChildAt(26);
			alertDetail = (GTextField)GetChildAt(27);
			targetPos = (GRichTextField)GetChildAt(28);
			pbGroup = (GGroup)GetChildAt(30);
			enemyIcon = (GLabel)GetChildAt(31);
			locationLabel = (GRichTextField)GetChildAt(32);
			enemyInfoLabel = (GTextField)GetChildAt(33);
			// The last bindings jump over 34 to 38 and 42 to 43, so center at 44 is the highest
			// child index the view needs.
			unknowTip = (GTextField)GetChildAt(39);
            highLevelTip = (GTextField)GetChildAt(40);
            leaderFlag = (GImage)GetChildAt(41);
            center = (GGroup)GetChildAt(44);
		}
	}
}
