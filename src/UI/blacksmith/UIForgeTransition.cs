/*
 * Typed view of the blacksmith ForgeTransition component. It holds the condsType controller, the
 * flyFuse transition, and five UIForgeCondItem slots at children 0 to 4: four materials and a
 * preArmorTemp slot.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.blacksmith {
	public class UIForgeTransition:GComponent {
		public Controller condsType;
		public UIForgeCondItem materialTemp1;
		public UIForgeCondItem materialTemp2;
		public UIForgeCondItem materialTemp3;
		public UIForgeCondItem materialTemp4;
		public UIForgeCondItem preArmorTemp;
		public Transition flyFuse;
		public const string URL = "ui://tvbo9qu4m4sd3q";

		public UIForgeTransition() {
		}

		public static UIForgeTransition CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIForgeTransition).Namespace);
            return (UIForgeTransition)UIPackage.CreateObject("blacksmith", "ForgeTransition");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			condsType = GetControllerAt(0);
			// Each cast succeeds only if UIForgeCondItem is registered for that package item
			// before creation. A child of another type at these indexes throws
			// InvalidCastException.
			materialTemp1 = (UIForgeCondItem)(GetChildAt(0));
			materialTemp2 = (UIForgeCondItem)(GetChildAt(1));
			materialTemp3 = (UIForgeCondItem)(GetChildAt(2));
			materialTemp4 = (UIForgeCondItem)(GetChildAt(3));
			preArmorTemp = (UIForgeCondItem)(GetChildAt(4));
			flyFuse = GetTransitionAt(0);
		}
	}
}
