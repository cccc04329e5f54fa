/*
 * Binds a title-appointment dialog from the "world" package: a close button, the list of officer
 * rows and a center group, found at children 1, 3 and 4.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UITempleAppoint : GComponent
	{
		public GButton closeButton;
		public GList officerList;
		public GGroup center;
		public const string URL = "ui://i60idwkidc8nq";

		public static UITempleAppoint CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UITempleAppoint).Namespace);
			return (UITempleAppoint)UIPackage.CreateObject("world", "TempleAppoint");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(1);
			officerList = (GList)GetChildAt(3);
			center = (GGroup)GetChildAt(4);
		}
	}
}
