/*
 * Binds a search dialog from the "world" package: close button, title, go-to button, three input
 * labels named k, x and y, and a center group, each found by child index.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UISearch : GComponent
	{
		public GButton closeButton;
		public GLabel title;
		public GButton gotoButton;
		public GLabel kInput;
		public GLabel xInput;
		public GLabel yInput;
		public GGroup center;
		public const string URL = "ui://i60idwkia892a";

		public static UISearch CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UISearch).Namespace);
			return (UISearch)UIPackage.CreateObject("world", "Search");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(1);
			title = (GLabel)GetChildAt(2);
			gotoButton = (GButton)GetChildAt(4);
			// The inputs sit at children 7, 10 and 13, three apart, and the children between them
			// are left unbound.
			kInput = (GLabel)GetChildAt(7);
			xInput = (GLabel)GetChildAt(10);
			yInput = (GLabel)GetChildAt(13);
			center = (GGroup)GetChildAt(14);
		}
	}
}
