/*
 * Built from "WarWallBlood" with the same shape as the side blood bar: a GProgressBar subclass
 * whose controller 0 is exposed as side.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarWallBlood : GProgressBar
	{
		public Controller side;
		public const string URL = "ui://cw6b9otjcmu09e";

		public static UIWarWallBlood CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarWallBlood).Namespace);
			return (UIWarWallBlood)UIPackage.CreateObject("main", "WarWallBlood");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			side = GetControllerAt(0);
		}
	}
}
