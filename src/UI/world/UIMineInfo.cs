/*
 * Binds a mine-info dialog from the "world" package: a type controller, title label, close button,
 * map icon, text fields for location, user name, reserve, remaining time, description and carry
 * amount, plus a center group. It holds no logic of its own; callers fill the fields after
 * ConstructFromXML has run.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIMineInfo : GComponent
	{
		public Controller typeControl;
		public GLabel dialogTitleLabel;
		public GButton closeButton;
		public GLabel resMapIcon;
		public GTextField locationLabel;
		public GTextField userName;
		public GTextField reserveLabel;
		public GTextField leftTimeLabel;
		public GTextField descTxt;
		public GTextField carryLabel;
		public GGroup center;
		public const string URL = "ui://i60idwkiuzhr1";

		public static UIMineInfo CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIMineInfo).Namespace);
			return (UIMineInfo)UIPackage.CreateObject("world", "MineInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Each GetChildAt index must match the child order in the package layout; if the
			// layout changes, a cast fails or the field binds the wrong child.
			typeControl = GetControllerAt(0);
			dialogTitleLabel = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			resMapIcon = (GLabel)GetChildAt(3);
			locationLabel = (GTextField)GetChildAt(4);
			userName = (GTextField)GetChildAt(8);
			reserveLabel = (GTextField)GetChildAt(9);
			leftTimeLabel = (GTextField)GetChildAt(10);
			descTxt = (GTextField)GetChildAt(12);
			carryLabel = (GTextField)GetChildAt(14);
			center = (GGroup)GetChildAt(15);
		}
	}
}
