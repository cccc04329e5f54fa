/*
 * Typed view of the altar AltarBoost panel. It binds one controller, nine children and one
 * transition by fixed index after the base class has built the layout.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.altar {
	public class UIAltarBoost:GComponent {
		public Controller activeState;
		public GButton closeButton;
		public GLabel backImg;
		public UIbuffEffectItem attackItem;
		public UIbuffEffectItem defenceItem;
		public UIbuffEffectItem hpItem;
		public UIbuffEffectItem speedItem;
		public GButton epitaphButton;
		public GProgressBar progress;
		public GGroup center;
		public Transition t0;
		public const string URL = "ui://xlk5z2alrpqg1";

		public UIAltarBoost() {
		}

		public static UIAltarBoost CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIAltarBoost).Namespace);
            return (UIAltarBoost)UIPackage.CreateObject("altar", "AltarBoost");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			activeState = GetControllerAt(0);
			closeButton = (GButton)(GetChildAt(1));
			backImg = (GLabel)(GetChildAt(3));
			// The four stat items are cast to UIbuffEffectItem, which needs altarBinder to have
			// registered that class. Each item then carries its own activeState controller and
			// value field.
			attackItem = (UIbuffEffectItem)(GetChildAt(5));
			defenceItem = (UIbuffEffectItem)(GetChildAt(6));
			hpItem = (UIbuffEffectItem)(GetChildAt(7));
			speedItem = (UIbuffEffectItem)(GetChildAt(8));
			epitaphButton = (GButton)(GetChildAt(10));
			progress = (GProgressBar)(GetChildAt(12));
			center = (GGroup)(GetChildAt(15));
			// t0 is the first transition in the layout. It is only fetched here and never started
			// by this class.
			t0 = GetTransitionAt(0);
		}
	}
}
