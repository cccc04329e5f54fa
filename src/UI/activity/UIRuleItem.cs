/*
 * Typed wrapper for the activity RuleItem label: CreateInstance builds it from the package, and
 * ConstructFromXML binds the text field at child index 1, leaving child 0 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIRuleItem:GLabel {
		public GTextField value;
		public const string URL = "ui://t5vm5jnghvz4r";

		public UIRuleItem() {
		}

		public static UIRuleItem CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIRuleItem).Namespace);
            return (UIRuleItem)UIPackage.CreateObject("activity", "RuleItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			value = (GTextField)(GetChildAt(1));
		}
	}
}
