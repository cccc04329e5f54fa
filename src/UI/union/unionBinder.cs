/*
 * Tells FairyGUI which C# class to create for each union package item, keyed by the item's URL.
 * BindAll must run before any of these components is built, whether through a CreateInstance
 * method or as a child inside another component. Otherwise FairyGUI creates a plain GComponent,
 * the subclass's ConstructFromXML never runs, and casts to these types throw. Each view class
 * shown here has a URL constant equal to its key, for example UIUnionHome.URL and the UIUnionHome
 * entry.
 */
using FairyGUI;

namespace UI.union{
    public class unionBinder
    {
        /// <summary>
        /// Registers 53 URL-to-type pairs, one per call. Every key is distinct, so the order of the
        /// calls has no effect on the result.
        /// </summary>
        public static void BindAll()
        {
            // Each key must match the package item's URL exactly; a key that matches no item binds
            // nothing.
            UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu189ie1a", typeof(UIDiplomacyDeleteItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1drcg24", typeof(UIBadgeButton));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1e6fi1c", typeof(UIGiftItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1e6fi1d", typeof(UIUnionGift));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1fgge70", typeof(UIRewardItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1gedu5", typeof(UIUnionPrivilege));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1gedu6", typeof(UIPrivilegeItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1ghcz5v", typeof(UIUnionTechRank));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1j2kt18", typeof(UIDiplomacyItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1j2kt19", typeof(UIUnionDiplomacy));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jbj64y", typeof(UILanguageItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1je8n4", typeof(UILanguageChoose));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jhy8a", typeof(UIUnionInfo));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jhy8b", typeof(UIMemberGroup));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jhy8c", typeof(UIMemberItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jhy8e", typeof(UIUnionMember));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1jhy8f", typeof(UIMemberMenu));
			// UIUnionHome's own entry. The casts in its ConstructFromXML also depend on the
			// entries for UIButtonGreenForUnionInfo, UIHomeButton, UIBillBoardItem and
			// UIHomeButton2.
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1l2cq3", typeof(UIUnionHome));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1n5cs14", typeof(UIDesignBadge));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1n5cs15", typeof(UIRecruitSetting));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1n5cs16", typeof(UIApplyItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1n5cs17", typeof(UIUnionApply));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1o1c425", typeof(UICommonMember));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzi", typeof(UIChangeTag));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzj", typeof(UIChangeWords));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzk", typeof(UIUnionShare));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzo", typeof(UIUnionHelp));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzp", typeof(UIMyHelpItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzq", typeof(UIAllyHelpItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzr", typeof(UITechnologyGroup));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzs", typeof(UITechnologyItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzt", typeof(UIUnionDonate));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pdwzv", typeof(UIUnionTechnology));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1pino66", typeof(UIHomeButton2));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1qeom11", typeof(UITaskLogGroup));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1qeom12", typeof(UITaskLogItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1qeom13", typeof(UIJoinUnionItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1qeomw", typeof(UIUnionTask));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1qeomz", typeof(UITaskLog));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1r4yk7", typeof(UIUnionManage));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1rh9u0", typeof(UIUnionGuild));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1rh9u1", typeof(UIUnionCreate));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1rh9u2", typeof(UIUnionJoin));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1rogl5i", typeof(UIButtonGreenForUnionInfo));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1sfv21h", typeof(UIBarbarianGoods));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1sfv21k", typeof(UIBarbarianGoodsItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1tbgw51", typeof(UIDismissAlert));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1tbgw56", typeof(UILabelContent));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1tnlk65", typeof(UIBillBoardItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1tqbn59", typeof(UIUnionBadge));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1wo0n8", typeof(UIDonateRank));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1wo0n9", typeof(UIRankItem));
			UIObjectFactory.SetPackageItemExtension("ui://ndxf9vu1z6np2v", typeof(UIHomeButton));
        }
    }
}
