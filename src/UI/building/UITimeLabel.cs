/*
 * A building-package component whose text field at child index 1 is bound to title after the base
 * builds it. Child 0 is left unbound.
 */
using FairyGUI;

namespace UI.building
{
	public class UITimeLabel: GComponent
	{
		public GTextField title;
		public const string URL = "ui://ckpnh6tdn3t321v";

		public static UITimeLabel CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITimeLabel).Namespace);
			return (UITimeLabel)UIPackage.CreateObject("building","TimeLabel");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			title = (GTextField)GetChildAt(1);
		}
	}
}
