/*
 * Binds a castle auto-appoint window's close button, hero list, confirm button and center group to
 * fields after FairyGUI constructs it.
 */
using FairyGUI;

namespace UI.castle
{
	public class UIAutoAppoint: GComponent
	{
		public GButton closeButton;
		public GList heroList;
		public GButton confirmButton;
		public GGroup center;
		public const string URL = "ui://dgb1cygifh0b1v";

		public static UIAutoAppoint CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIAutoAppoint).Namespace);
			return (UIAutoAppoint)UIPackage.CreateObject("castle","AutoAppoint");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0, 1 and 3 are left unbound.
			closeButton = (GButton)GetChildAt(2);
			heroList = (GList)GetChildAt(4);
			confirmButton = (GButton)GetChildAt(5);
			center = (GGroup)GetChildAt(6);
		}
	}
}
