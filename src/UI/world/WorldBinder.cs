/*
 * Registers the world package's custom component classes with FairyGUI. Each call maps one package
 * item URL to a class, so objects created from that item are built as that class rather than as
 * the generic component type. BindAll has to run before any of these items is created from the
 * package.
 */
using FairyGUI;

namespace UI.world {
	public class worldBinder {
		/// <summary>
		/// Empty constructor; all the work is in the static BindAll.
		/// </summary>
		public worldBinder() {
		}

		/// <summary>
		/// Static, so it can be called without creating a worldBinder instance.
		/// </summary>
		public static void BindAll() {
			// All URLs share one package prefix; a new extension class for this package needs one
			// more line of this form with its item URL.
			UIObjectFactory.SetPackageItemExtension("ui://i60idwki10azw1f", typeof(UIMineCollecting));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwki111eupw2f", typeof(UIMonsterLostHpFly));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8924", typeof(UITreasureInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8925", typeof(UIBarbarianInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8926", typeof(UIBookmark));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8927", typeof(UIBookmarkDetail));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8928", typeof(UIBookmarkItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia8929", typeof(UIPrisonerInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkia892a", typeof(UISearch));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkibr98pw2b", typeof(UIKingdomItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkibr98pw2c", typeof(UIKingdomInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkibx6nw1g", typeof(UITempleInfoPop));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkibx6nw1h", typeof(UITempleOccupyItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8nm", typeof(UITemple));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8no", typeof(UITempleGrant));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8np", typeof(UITempleGrantItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8nq", typeof(UITempleAppoint));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8nr", typeof(UITempleAppointItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8nu", typeof(UITempleDecree));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkidc8nv", typeof(UIDecreeItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkieucj12", typeof(UILevelInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkihyqe2", typeof(UIScout));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkihyqe3", typeof(UITroopsDetail));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkim2lbpw24", typeof(UINameItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkin3t311", typeof(UILocationItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkinlps0", typeof(UIMonsterInfo));
			// UIMonsterBlood and UIMonsterBlood_part are bound to separate items, so each can be
			// created independently.
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkio1iu1a", typeof(UIMonsterBlood));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkip1ady", typeof(UITempleGrantList));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkiqcsvc", typeof(UIWorldMenu));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkiukmri", typeof(UIUnionCastleInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkiukmrj", typeof(UITroopItem));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkiukmrl", typeof(UIUnionCastleBuff));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkiuzhr1", typeof(UIMineInfo));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkivngrpw25", typeof(UICastleTopSign));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkivskv1b", typeof(UIMonsterBlood_part));
			// UIThumbnail and UIThumbnailMember likewise map to distinct items and must each stay
			// paired with their own URL.
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkivyrmw1n", typeof(UIThumbnail));
			UIObjectFactory.SetPackageItemExtension("ui://i60idwkivyrmw1w", typeof(UIThumbnailMember));
		}
	}
}
