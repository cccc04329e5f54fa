/*
 * Binds a castle officer-appointment window's fields, read from children 1 to 8 in order. The
 * fields are its radio controller, close, tab and auto buttons, three UIOfficerPostBoard boards
 * and center group.
 */
using FairyGUI;

namespace UI.castle
{
	public class UIAppointOfficer: GComponent
	{
		public Controller radioGroup;
		public GButton closeButton;
		public GButton affairsTab;
		public GButton militaryTab;
		public GButton autoButton;
		public UIOfficerPostBoard postFirst;
		public UIOfficerPostBoard postSecond;
		public UIOfficerPostBoard postThird;
		public GGroup center;
		public const string URL = "ui://dgb1cygia2gqf";

		public static UIAppointOfficer CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAppointOfficer).Namespace);
			return (UIAppointOfficer)UIPackage.CreateObject("castle","AppointOfficer");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			radioGroup = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(1);
			affairsTab = (GButton)GetChildAt(2);
			militaryTab = (GButton)GetChildAt(3);
			autoButton = (GButton)GetChildAt(4);
			// The three board casts hold only if the UIOfficerPostBoard item was registered with
			// UIObjectFactory before this window was created.
			postFirst = (UIOfficerPostBoard)GetChildAt(5);
			postSecond = (UIOfficerPostBoard)GetChildAt(6);
			postThird = (UIOfficerPostBoard)GetChildAt(7);
			center = (GGroup)GetChildAt(8);
		}
	}
}
