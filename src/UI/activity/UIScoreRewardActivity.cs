/*
 * Typed view of the activity ScoreRewardActivity panel. CreateInstance adds the package and then
 * creates the object by name, and FairyGUI calls ConstructFromXML, which reads two controllers and
 * many children by fixed index. The cast in CreateInstance works only if activityBinder.BindAll
 * has already mapped URL to this class.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIScoreRewardActivity:GComponent {
		public Controller uiType;
		public Controller showRule;
		public GButton closeButton;
		public GLabel activityNameLabel;
		public GButton detailButton;
		public GTextField leftTimeLabel;
		public UIScoreProgress scorePb;
		public GTextField needScoreLabel;
		public GTextField curScoreLabel;
		public GLabel backImg;
		public GTextField packDescLabel;
		public GButton rankButton;
		public GList rewardList;
		public GList originList;
		public GGroup center;
		public const string URL = "ui://t5vm5jngukmr1";

		public UIScoreRewardActivity() {
		}

		public static UIScoreRewardActivity CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIScoreRewardActivity).Namespace);
            return (UIScoreRewardActivity)UIPackage.CreateObject("activity", "ScoreRewardActivity");
		}

		public override void ConstructFromXML(XML xml) {
			base.ConstructFromXML(xml);

			// Controllers are read by position, so uiType is the first one and showRule the
			// second. Both are Controller, so swapping them in the layout would swap these fields
			// with no error.
			uiType = GetControllerAt(0);
			showRule = GetControllerAt(1);
			closeButton = (GButton)(GetChildAt(1));
			activityNameLabel = (GLabel)(GetChildAt(2));
			detailButton = (GButton)(GetChildAt(3));
			leftTimeLabel = (GTextField)(GetChildAt(5));
			// The cast to UIScoreProgress depends on activityBinder registering that class for its
			// package item; otherwise the child is a plain component and the cast throws.
			scorePb = (UIScoreProgress)(GetChildAt(7));
			needScoreLabel = (GTextField)(GetChildAt(9));
			curScoreLabel = (GTextField)(GetChildAt(11));
			backImg = (GLabel)(GetChildAt(13));
			packDescLabel = (GTextField)(GetChildAt(15));
			rankButton = (GButton)(GetChildAt(17));
			rewardList = (GList)(GetChildAt(23));
			originList = (GList)(GetChildAt(24));
			center = (GGroup)(GetChildAt(25));
		}
	}
}
