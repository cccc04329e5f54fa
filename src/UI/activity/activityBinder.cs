/*
 * Registers, for each activity package item, the class FairyGUI should instantiate when it creates
 * that item by URL. BindAll must run before any CreateInstance or CreateObject call for these
 * items. Otherwise the created objects are plain FairyGUI objects, and the casts in CreateInstance
 * and ConstructFromXML fail. Classes that declare a URL constant are registered through it, so the
 * constant and the registration share one value.
 */
using FairyGUI;

namespace UI.activity {
	public class activityBinder {
		public activityBinder() {
		}

		/// <summary>
		/// Each call records one URL-to-type mapping. The order of the calls therefore does not
		/// matter, and registering the same URL again replaces the earlier type.
		/// </summary>
		public static void BindAll() {
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngdrbf20", typeof(UIArrow));
			UIObjectFactory.SetPackageItemExtension(UIRecordPop.URL, typeof(UIRecordPop));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jnggnzsp", typeof(UIRecordItem));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngh1pja", typeof(UIOnlineReward));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngh1pjc", typeof(UIDailyReward));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngh1pjd", typeof(UIDailyRewardItem));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngh1pje", typeof(UILuckyWheel));
			// UIWheel casts its children r1 to r8 to UILuckyItem, so this registration has to be
			// in place before a wheel is built.
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngh1pjg", typeof(UILuckyItem));
			UIObjectFactory.SetPackageItemExtension(UIRefreshButton.URL, typeof(UIRefreshButton));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jnghvz4q", typeof(UIPointRulesPop));
			UIObjectFactory.SetPackageItemExtension(UIRuleItem.URL, typeof(UIRuleItem));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngixoym", typeof(UIButtonWheelCoin));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngqk372g", typeof(UILuckyRewardThings));
			UIObjectFactory.SetPackageItemExtension(UIWheel.URL, typeof(UIWheel));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngqwhx0", typeof(UIActivity));
			UIObjectFactory.SetPackageItemExtension(UISpecialActivity.URL, typeof(UISpecialActivity));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngr2ta19", typeof(UISpecialRewardItem));
			UIObjectFactory.SetPackageItemExtension(UIWheelItemTip.URL, typeof(UIWheelItemTip));
			UIObjectFactory.SetPackageItemExtension(UIScoreRewardActivity.URL, typeof(UIScoreRewardActivity));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr2", typeof(UIActivityItem));
			// UIScoreRewardActivity casts its child at index 7 to UIScoreProgress, so that cast
			// depends on this line.
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr3", typeof(UIScoreProgress));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr5", typeof(UIActivityInfo));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr6", typeof(UIActInfoItem));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr7", typeof(UIScoreRewardItem));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr8", typeof(UIRankRewardActivity));
			UIObjectFactory.SetPackageItemExtension("ui://t5vm5jngukmr9", typeof(UIRankRewardItem));
		}
	}
}
