/*
 * Binds a monster-info panel from the "world" package to typed fields: three controllers plus its
 * buttons, reward list, stamina and health progress bars, attack-times controls, labels and a
 * model container. The class holds no behaviour; callers read and wire these fields once
 * ConstructFromXML has run. Every binding is positional, so the fields are only valid after the
 * base class has built the children from XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMonsterInfo : GComponent
	{
		public Controller huntControl;
		public Controller lockControl;
		public Controller notch;
		public GLabel backImg;
		public GButton closeButton;
		public GList rewardList;
		public GTextField huntTimesLabel;
		public GTextField bonusLabel;
		public GProgressBar staminaPb;
		public GLabel staminaIcon;
		public GButton addStaminaButton;
		public GButton attackBtn;
		public GButton attackTimesBtn;
		public GButton gotoButton;
		public GTextField atkTimesLabel;
		public GLoader atkTimesIcon;
		public GButton reduceBtn;
		public GButton addBtn;
		public GGroup timesGp;
		public GButton gainStaminaButton;
		public GTextField leftTimeLabel;
		public GGroup right;
		public GButton descTip;
		public GTextField monsterName;
		public GTextField level;
		public GProgressBar healthPb;
		public GComponent monsterModel;
		public GButton collectBtn;
		public GTextField locationLabel;
		public GButton shareBtn;
		public const string URL = "ui://i60idwkinlps0";

		public static UIMonsterInfo CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMonsterInfo).Namespace);
			return (UIMonsterInfo)UIPackage.CreateObject("world", "MonsterInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers 0 to 2 are taken in order; reordering controllers in the layout would
			// swap which field drives which state.
			huntControl = GetControllerAt(0);
			lockControl = GetControllerAt(1);
			notch = GetControllerAt(2);
			// Indexes skip children such as 0, 2, 4 to 6 and 8 to 10, which stay unbound; any
			// layout reorder must be mirrored here or a cast fails or binds the wrong object.
			backImg = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(3);
			rewardList = (GList)GetChildAt(7);
			huntTimesLabel = (GTextField)GetChildAt(11);
			bonusLabel = (GTextField)GetChildAt(13);
			staminaPb = (GProgressBar)GetChildAt(14);
			staminaIcon = (GLabel)GetChildAt(15);
			addStaminaButton = (GButton)GetChildAt(16);
			attackBtn = (GButton)GetChildAt(18);
			attackTimesBtn = (GButton)GetChildAt(19);
			gotoButton = (GButton)GetChildAt(20);
			atkTimesLabel = (GTextField)GetChildAt(21);
			atkTimesIcon = (GLoader)GetChildAt(22);
			reduceBtn = (GButton)GetChildAt(23);
			addBtn = (GButton)GetChildAt(24);
			timesGp = (GGroup)GetChildAt(25);
			gainStaminaButton = (GButton)GetChildAt(26);
			leftTimeLabel = (GTextField)GetChildAt(29);
			right = (GGroup)GetChildAt(31);
			descTip = (GButton)GetChildAt(32);
			monsterName = (GTextField)GetChildAt(33);
			level = (GTextField)GetChildAt(35);
			healthPb = (GProgressBar)GetChildAt(36);
			monsterModel = (GComponent)GetChildAt(37);
			collectBtn = (GButton)GetChildAt(39);
			locationLabel = (GTextField)GetChildAt(40);
			shareBtn = (GButton)GetChildAt(41);
		}
	}
}
