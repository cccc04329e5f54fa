/*
 * Wraps a blacksmith-package component that has two transitions. CreateInstance builds it, and
 * ConstructFromXML binds both transitions by index after the base has built the component.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class UIFuseDivideTransition: GComponent
	{
		public Transition moveRight;
		public Transition moveLeft;
		public const string URL = "ui://tvbo9qu4betn3s";

		public static UIFuseDivideTransition CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIFuseDivideTransition).Namespace);
			return (UIFuseDivideTransition)UIPackage.CreateObject("blacksmith","FuseDivideTransition");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			moveRight = GetTransitionAt(0);
			moveLeft = GetTransitionAt(1);
		}
	}
}
