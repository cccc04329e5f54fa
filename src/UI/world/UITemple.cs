/*
 * Binds a temple panel from the "world" package to typed fields: four controllers and the children
 * for its name, badge, union and kingdom labels, state and remaining time, governor, king and
 * queen models with names and locations, a buff list, four action buttons and the king and queen
 * worship controls. The class has no behaviour of its own; callers fill and wire these fields
 * after ConstructFromXML. All lookups are by position, so this field list and the package layout
 * must change together.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UITemple : GComponent
	{
		public Controller state;
		public Controller isOccupied;
		public Controller type;
		public Controller haveKing;
		public GLabel templeName;
		public GButton closeButton;
		public GButton detailButton;
		public GLoader spcialBg;
		public GLabel badgeIcon;
		public GTextField unionNameLabel;
		public GTextField kingdomLabel;
		public GTextField stateLabel;
		public GTextField leftTimeLabel;
		public GComponent governorModel;
		public GTextField governorName;
		public GLabel governorLocation;
		public GList buffList;
		public GComponent kingModel;
		public GLabel kingVassalIcon;
		public GTextField kingName;
		public GLabel kingLocation;
		public GComponent queenModel;
		public GGroup queenModelGp;
		public GLabel queenVassalIcon;
		public GTextField queenName;
		public GLabel queenLocation;
		public GButton appointButton;
		public GButton awardButton;
		public GButton decreeButton;
		public GButton announceButton;
		public GTextField finishWorshipTxt;
		public GTextField kingWorshipLabel;
		public GButton kingWorshipBtn;
		public GGroup kingWorshipGp;
		public GTextField queenWorshipLabel;
		public GButton queenWorshipBtn;
		public GGroup queenWorshipGp;
		public GGroup center;
		public const string URL = "ui://i60idwkidc8nm";

		public static UITemple CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITemple).Namespace);
			return (UITemple)UIPackage.CreateObject("world", "Temple");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are taken in layout order 0 to 3; a reordered controller list would
			// quietly swap which state each field drives.
			state = GetControllerAt(0);
			isOccupied = GetControllerAt(1);
			type = GetControllerAt(2);
			haveKing = GetControllerAt(3);
			// Children are read by index with explicit casts, so a child of another type at that
			// index makes the cast fail; gaps such as 0, 5, 7 and 9 stay unbound.
			templeName = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			detailButton = (GButton)GetChildAt(3);
			spcialBg = (GLoader)GetChildAt(4);
			badgeIcon = (GLabel)GetChildAt(6);
			unionNameLabel = (GTextField)GetChildAt(8);
			kingdomLabel = (GTextField)GetChildAt(10);
			stateLabel = (GTextField)GetChildAt(12);
			leftTimeLabel = (GTextField)GetChildAt(13);
			governorModel = (GComponent)GetChildAt(15);
			governorName = (GTextField)GetChildAt(17);
			governorLocation = (GLabel)GetChildAt(18);
			buffList = (GList)GetChildAt(21);
			kingModel = (GComponent)GetChildAt(24);
			kingVassalIcon = (GLabel)GetChildAt(26);
			kingName = (GTextField)GetChildAt(27);
			kingLocation = (GLabel)GetChildAt(28);
			queenModel = (GComponent)GetChildAt(30);
			queenModelGp = (GGroup)GetChildAt(31);
			queenVassalIcon = (GLabel)GetChildAt(33);
			queenName = (GTextField)GetChildAt(34);
			queenLocation = (GLabel)GetChildAt(35);
			appointButton = (GButton)GetChildAt(37);
			awardButton = (GButton)GetChildAt(38);
			decreeButton = (GButton)GetChildAt(39);
			announceButton = (GButton)GetChildAt(40);
			finishWorshipTxt = (GTextField)GetChildAt(41);
			// Each worship block follows the same pattern of label, button, then group, with one
			// unbound child before it.
			kingWorshipLabel = (GTextField)GetChildAt(43);
			kingWorshipBtn = (GButton)GetChildAt(44);
			kingWorshipGp = (GGroup)GetChildAt(45);
			queenWorshipLabel = (GTextField)GetChildAt(47);
			queenWorshipBtn = (GButton)GetChildAt(48);
			queenWorshipGp = (GGroup)GetChildAt(49);
			center = (GGroup)GetChildAt(52);
		}
	}
}
