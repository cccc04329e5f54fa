/*
 * Registers the mail package's extension classes with FairyGUI's UIObjectFactory, mapping each
 * component URL to its C# type. After that, creating one of these items, directly or as a child of
 * another component, yields the registered class, and FairyGUI calls its ConstructFromXML to bind
 * fields. BindAll must run before any mail component is created; otherwise the casts in
 * CreateInstance and ConstructFromXML fail.
 */
using FairyGUI;

namespace UI.mail
{
	/// <summary>
	/// Holds only the static BindAll; the instance constructor does nothing.
	/// </summary>
	public class mailBinder
	{
		public mailBinder()
		{}
		
		/// <summary>
		/// Each call sets the entry for one URL, so a later call for the same URL replaces the
		/// earlier type, and calling BindAll twice just sets the same entries again.
		/// </summary>
		public static void BindAll()
		{
			// UIShareReport casts its children to UIBattleReportContent and UIScoutContent, which
			// are registered further down in this same call.
			UIObjectFactory.SetPackageItemExtension(UIShareReport.URL, typeof(UIShareReport));
			UIObjectFactory.SetPackageItemExtension(UIBattleSideItem.URL, typeof(UIBattleSideItem));
			UIObjectFactory.SetPackageItemExtension(UIWallItem.URL, typeof(UIWallItem));
			UIObjectFactory.SetPackageItemExtension(UIHeroSkillPop.URL, typeof(UIHeroSkillPop));
			UIObjectFactory.SetPackageItemExtension(UIMailContentMine.URL, typeof(UIMailContentMine));
			UIObjectFactory.SetPackageItemExtension(UIWriteMail.URL, typeof(UIWriteMail));
			UIObjectFactory.SetPackageItemExtension(UINoBattleReportItem.URL, typeof(UINoBattleReportItem));
			UIObjectFactory.SetPackageItemExtension(UIMailContent.URL, typeof(UIMailContent));
			UIObjectFactory.SetPackageItemExtension(UIHeroItem.URL, typeof(UIHeroItem));
			UIObjectFactory.SetPackageItemExtension(UIScoutCityContent.URL, typeof(UIScoutCityContent));
			UIObjectFactory.SetPackageItemExtension(UISoldierInfoItem.URL, typeof(UISoldierInfoItem));
			UIObjectFactory.SetPackageItemExtension(UIReinforcePlayerItem.URL, typeof(UIReinforcePlayerItem));
			// UIScoutMine and UIScoutUnionCastleContent cast children to UIDragonItem, so this
			// entry must exist before they are built.
			UIObjectFactory.SetPackageItemExtension(UIDragonItem.URL, typeof(UIDragonItem));
			UIObjectFactory.SetPackageItemExtension(UICountInfoItem.URL, typeof(UICountInfoItem));
			UIObjectFactory.SetPackageItemExtension(UIMonsterBattleContent.URL, typeof(UIMonsterBattleContent));
			UIObjectFactory.SetPackageItemExtension(UIBattleReportContent.URL, typeof(UIBattleReportContent));
			UIObjectFactory.SetPackageItemExtension(UIBattleDetailInfo.URL, typeof(UIBattleDetailInfo));
			UIObjectFactory.SetPackageItemExtension(UIBattleDetailItem.URL, typeof(UIBattleDetailItem));
			UIObjectFactory.SetPackageItemExtension(UIResourceItem.URL, typeof(UIResourceItem));
			UIObjectFactory.SetPackageItemExtension(UIGatherItem.URL, typeof(UIGatherItem));
			UIObjectFactory.SetPackageItemExtension(UITransportItem.URL, typeof(UITransportItem));
			UIObjectFactory.SetPackageItemExtension(UIBeScoutedItem.URL, typeof(UIBeScoutedItem));
			UIObjectFactory.SetPackageItemExtension(UIImageInfoItem.URL, typeof(UIImageInfoItem));
			UIObjectFactory.SetPackageItemExtension(UIBattleReportVortex.URL, typeof(UIBattleReportVortex));
			UIObjectFactory.SetPackageItemExtension(UIBattleReportBarbarian.URL, typeof(UIBattleReportBarbarian));
			UIObjectFactory.SetPackageItemExtension(UIBattleReportCastle.URL, typeof(UIBattleReportCastle));
			UIObjectFactory.SetPackageItemExtension(UIMailSystem.URL, typeof(UIMailSystem));
			UIObjectFactory.SetPackageItemExtension(UIMailItem.URL, typeof(UIMailItem));
			UIObjectFactory.SetPackageItemExtension(UIScoutContent.URL, typeof(UIScoutContent));
			UIObjectFactory.SetPackageItemExtension(UIScoutBarbarianContent.URL, typeof(UIScoutBarbarianContent));
			UIObjectFactory.SetPackageItemExtension(UIPlayerItem.URL, typeof(UIPlayerItem));
			// UISystemContent's award renderer casts list items to UISysRewardItem, which relies
			// on this entry.
			UIObjectFactory.SetPackageItemExtension(UISysRewardItem.URL, typeof(UISysRewardItem));
			UIObjectFactory.SetPackageItemExtension(UIBattleSideInfo.URL, typeof(UIBattleSideInfo));
			UIObjectFactory.SetPackageItemExtension(UIBattleDetailContent.URL, typeof(UIBattleDetailContent));
			UIObjectFactory.SetPackageItemExtension(UIScoutMine.URL, typeof(UIScoutMine));
			UIObjectFactory.SetPackageItemExtension(UIBarbaraingoodItem.URL, typeof(UIBarbaraingoodItem));
			UIObjectFactory.SetPackageItemExtension(UISystemContent.URL, typeof(UISystemContent));
			UIObjectFactory.SetPackageItemExtension(UITabTitle_mail.URL, typeof(UITabTitle_mail));
			UIObjectFactory.SetPackageItemExtension(UIThingItem.URL, typeof(UIThingItem));
			UIObjectFactory.SetPackageItemExtension(UIScoutSoldierItem.URL, typeof(UIScoutSoldierItem));
			UIObjectFactory.SetPackageItemExtension(UIMergeReportItem.URL, typeof(UIMergeReportItem));
			UIObjectFactory.SetPackageItemExtension(UIMonsterItem.URL, typeof(UIMonsterItem));
			UIObjectFactory.SetPackageItemExtension(UIScoutUnionCastleContent.URL, typeof(UIScoutUnionCastleContent));
			UIObjectFactory.SetPackageItemExtension(UIMergeContent.URL, typeof(UIMergeContent));
		}
	}
}
