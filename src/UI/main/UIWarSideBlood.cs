/*
 * Progress-bar wrapper for "WarSideBlood" that keeps GProgressBar's value handling and adds only
 * controller 0, stored as side once the base has built it.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
	public class UIWarSideBlood : GProgressBar
	{
		public Controller side;
		public const string URL = "ui://cw6b9otjcmu09j";

		public static UIWarSideBlood CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIWarSideBlood).Namespace);
			return (UIWarSideBlood)UIPackage.CreateObject("main", "WarSideBlood");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			side = GetControllerAt(0);
		}
	}
}
