/*
 * Typed wrapper for the altar buffEffectItem label. It binds its first controller and the text
 * field at child index 3, and UIAltarBoost uses four of these for its stat items.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.altar {
	public class UIbuffEffectItem:GLabel {
		public Controller activeState;
		public GTextField value;
		public const string URL = "ui://xlk5z2alwlq4v";

		public UIbuffEffectItem() {
		}

		public static UIbuffEffectItem CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIbuffEffectItem).Namespace);
            return (UIbuffEffectItem)UIPackage.CreateObject("altar", "buffEffectItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			activeState = GetControllerAt(0);
			value = (GTextField)(GetChildAt(3));
		}
	}
}
