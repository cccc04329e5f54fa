/*
 * Typed wrapper for the activity RefreshButton. ConstructFromXML takes its first controller and
 * the text field at child index 3, and leaves children 0 to 2 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIRefreshButton:GButton {
		public Controller state;
		public GTextField value;
		public const string URL = "ui://t5vm5jnghmcb2d";

		public UIRefreshButton() {
		}

		public static UIRefreshButton CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIRefreshButton).Namespace);
            return (UIRefreshButton)UIPackage.CreateObject("activity", "RefreshButton");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			state = GetControllerAt(0);
			value = (GTextField)(GetChildAt(3));
		}
	}
}
