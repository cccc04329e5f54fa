/*
 * Wheel label whose eight UILuckyItem slots r1 to r8 sit at child indexes 1 through 8, with child
 * 0 left unbound. Each cast to UILuckyItem relies on activityBinder having registered that class
 * before the wheel is created, because FairyGUI builds these children while building the wheel
 * itself.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIWheel:GLabel {
		public UILuckyItem r1;
		public UILuckyItem r2;
		public UILuckyItem r3;
		public UILuckyItem r4;
		public UILuckyItem r5;
		public UILuckyItem r6;
		public UILuckyItem r7;
		public UILuckyItem r8;
		public const string URL = "ui://t5vm5jngqudj1y";

		public UIWheel() {
		}

		public static UIWheel CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIWheel).Namespace);
            return (UIWheel)UIPackage.CreateObject("activity", "Wheel");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			r1 = (UILuckyItem)(GetChildAt(1));
			r2 = (UILuckyItem)(GetChildAt(2));
			r3 = (UILuckyItem)(GetChildAt(3));
			r4 = (UILuckyItem)(GetChildAt(4));
			r5 = (UILuckyItem)(GetChildAt(5));
			r6 = (UILuckyItem)(GetChildAt(6));
			r7 = (UILuckyItem)(GetChildAt(7));
			r8 = (UILuckyItem)(GetChildAt(8));
		}
	}
}
