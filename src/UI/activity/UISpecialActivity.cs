/*
 * Typed view of the activity SpecialActivity panel. It binds the packPurchased controller and
 * twelve children by fixed index once base.ConstructFromXML has built the layout. Creating it
 * through CreateInstance needs activityBinder to have mapped URL to this class first.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UISpecialActivity:GComponent {
		public Controller packPurchased;
		public GButton closeButton;
		public GLabel activityNameLabel;
		public GTextField descLabel;
		public GList rewardList;
		public GGraph topHeightArea;
		public GLabel backImg;
		public GButton buyPackButton;
		public GTextField packDescLabel;
		public GGroup buyPackGroup;
		public GButton detailButton;
		public GGroup center;
		public const string URL = "ui://t5vm5jngr2ta17";

		public UISpecialActivity() {
		}

		public static UISpecialActivity CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UISpecialActivity).Namespace);
            return (UISpecialActivity)UIPackage.CreateObject("activity", "SpecialActivity");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			packPurchased = GetControllerAt(0);
			closeButton = (GButton)(GetChildAt(1));
			activityNameLabel = (GLabel)(GetChildAt(2));
			descLabel = (GTextField)(GetChildAt(3));
			// Children 4 to 6 and 11 are left unbound. Indexes count every child in the layout, so
			// adding or removing one before index 15 shifts every later lookup.
			rewardList = (GList)(GetChildAt(7));
			topHeightArea = (GGraph)(GetChildAt(8));
			backImg = (GLabel)(GetChildAt(9));
			buyPackButton = (GButton)(GetChildAt(10));
			packDescLabel = (GTextField)(GetChildAt(12));
			buyPackGroup = (GGroup)(GetChildAt(13));
			detailButton = (GButton)(GetChildAt(14));
			center = (GGroup)(GetChildAt(15));
		}
	}
}
