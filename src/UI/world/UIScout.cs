/*
 * Binds a scout dialog from the "world" package: title label, close button, location and
 * troop-time text fields, the scout button and a center group, each found by child index.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UIScout : GComponent
	{
		public GLabel dialogTitleLabel;
		public GButton closeButton;
		public GTextField locationLabel;
		public GTextField troopsTimeLabel;
		public GButton scoutButton;
		public GGroup center;
		public const string URL = "ui://i60idwkihyqe2";

		public static UIScout CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIScout).Namespace);
			return (UIScout)UIPackage.CreateObject("world", "Scout");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 and children 4 to 6 are left unbound.
			dialogTitleLabel = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			locationLabel = (GTextField)GetChildAt(3);
			troopsTimeLabel = (GTextField)GetChildAt(7);
			scoutButton = (GButton)GetChildAt(8);
			center = (GGroup)GetChildAt(9);
		}
	}
}
