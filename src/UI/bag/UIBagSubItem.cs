/*
 * Typed wrapper for the bag BagSubItem button, binding its icon label at child 0 and its selection
 * image at child 1 after the base class has built them.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.bag {
	public class UIBagSubItem:GButton {
		public GLabel goodsIcon;
		public GImage selectFlag;
		public const string URL = "ui://q1hqho3rkjxjj";

		public UIBagSubItem() {
		}

		public static UIBagSubItem CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIBagSubItem).Namespace);
            return (UIBagSubItem)UIPackage.CreateObject("bag", "BagSubItem");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			goodsIcon = (GLabel)(GetChildAt(0));
            selectFlag = (GImage)(GetChildAt(1));
		}
	}
}
