/*
 * Typed view of the blacksmith Forge panel. It binds four controllers and eleven children by fixed
 * index after base.ConstructFromXML has created them. The cast in CreateInstance holds only when
 * URL has been mapped to this class beforehand.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.blacksmith {
	public class UIForge:GComponent {
		public Controller partType;
		public Controller quality;
		public Controller tabControl;
		public Controller notch;
		public GLabel backImg;
		public GLabel windowTitle;
		public GButton closeButton;
		public GList equipList;
		public GButton sortCheckBox;
		public GList suitList;
		public GButton storeroomButton;
		public GGroup defaultTipsGp;
		public GLabel emptyContent;
		public GGroup right;
		public GGroup left;
		public const string URL = "ui://tvbo9qu4k7t20";

		public UIForge() {
		}

		public static UIForge CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIForge).Namespace);
            return (UIForge)UIPackage.CreateObject("blacksmith", "Forge");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			partType = GetControllerAt(0);
			quality = GetControllerAt(1);
			tabControl = GetControllerAt(2);
			notch = GetControllerAt(3);
			backImg = (GLabel)(GetChildAt(1));
			windowTitle = (GLabel)(GetChildAt(3));
			closeButton = (GButton)(GetChildAt(4));
			equipList = (GList)(GetChildAt(7));
			sortCheckBox = (GButton)(GetChildAt(9));
			// The gaps between bound indexes (9 to 20, 20 to 29, 29 to 34) are unbound children.
			// Any edit before index 38 in the layout shifts these lookups.
			suitList = (GList)(GetChildAt(20));
			storeroomButton = (GButton)(GetChildAt(29));
			defaultTipsGp = (GGroup)(GetChildAt(34));
			emptyContent = (GLabel)(GetChildAt(35));
			right = (GGroup)(GetChildAt(36));
			left = (GGroup)(GetChildAt(38));
		}
	}
}
