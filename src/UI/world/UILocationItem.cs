/*
 * Binds a location row from the "world" package: its first controller, a rich-text position field
 * at child 2 and a share button at child 3.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.world
{
	public class UILocationItem : GComponent
	{
		public Controller funcControl;
		public GRichTextField pos;
		public GButton shareBtn;
		public const string URL = "ui://i60idwkin3t311";

		public static UILocationItem CreateInstance()
		{
			// The package is added first so the "world" package is loaded when CreateObject builds
			// the component.
			UIManager.Inst.AddPackage(typeof(UILocationItem).Namespace);
			return (UILocationItem)UIPackage.CreateObject("world", "LocationItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			funcControl = GetControllerAt(0);
			pos = (GRichTextField)GetChildAt(2);
			shareBtn = (GButton)GetChildAt(3);
		}
	}
}
