/*
 * Typed wrapper for the activity WheelItemTip, binding its four children in display order 0 to 3.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIWheelItemTip:GComponent {
		public GImage arrow;
		public GImage bg;
		public GComponent thingInfo;
		public GGroup tip;
		public const string URL = "ui://t5vm5jngshhl2q";

		public UIWheelItemTip() {
		}

		public static UIWheelItemTip CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIWheelItemTip).Namespace);
            return (UIWheelItemTip)UIPackage.CreateObject("activity", "WheelItemTip");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

            arrow = (GImage)(GetChildAt(0));
			bg = (GImage)(GetChildAt(1));
			// thingInfo is typed only as GComponent, so this class binds no fields for its inner
			// children.
			thingInfo = (GComponent)(GetChildAt(2));
			tip = (GGroup)(GetChildAt(3));
		}
	}
}
