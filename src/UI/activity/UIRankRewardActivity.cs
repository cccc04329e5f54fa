/*
 * Builds the "RankRewardActivity" component of the "activity" package and binds five consecutive
 * children, indexes 1 to 5, to its button, label, list, text field and group fields.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIRankRewardActivity : GComponent	{
		public GButton closeButton;
		public GLabel activityNameLabel;
		public GList rewardList;
		public GTextField descLabel;
		public GGroup center;
		public const string URL = "ui://t5vm5jngukmr8";

		public static UIRankRewardActivity CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRankRewardActivity).Namespace);
			return (UIRankRewardActivity)UIPackage.CreateObject("activity", "RankRewardActivity");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Child 0 is not bound, and each explicit cast throws if the child at that index is of
			// another type.
			closeButton = (GButton)GetChildAt(1);
			activityNameLabel = (GLabel)GetChildAt(2);
			rewardList = (GList)GetChildAt(3);
			descLabel = (GTextField)GetChildAt(4);
			center = (GGroup)GetChildAt(5);
		}
	}
}
