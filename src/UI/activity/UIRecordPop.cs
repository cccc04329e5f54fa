/*
 * Wraps the activity package's RecordPop component in a typed class and binds its record list and
 * empty-state text by child index after FairyGUI has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIRecordPop:GComponent {
		public GList recordList;
		public GTextField emptyTips;
		public const string URL = "ui://t5vm5jnggnzso";

		public UIRecordPop() {
		}

		public static UIRecordPop CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIRecordPop).Namespace);
            return (UIRecordPop)UIPackage.CreateObject("activity", "RecordPop");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			recordList = (GList)(GetChildAt(0));
			emptyTips = (GTextField)(GetChildAt(1));
		}
	}
}
