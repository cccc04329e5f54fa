/*
 * A GProgressBar subclass from the building package that exposes its first transition as t0 once
 * the base construction has run.
 */
using FairyGUI;

namespace UI.building
{
	public class UIStatusProgress: GProgressBar
	{
		public Transition t0;
		public const string URL = "ui://ckpnh6tdn95822m";

		public static UIStatusProgress CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIStatusProgress).Namespace);
			return (UIStatusProgress)UIPackage.CreateObject("building","StatusProgress");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			t0 = GetTransitionAt(0);
		}
	}
}
