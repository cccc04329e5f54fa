/*
 * Maps each building package item's URL to its UI class through UIObjectFactory, so creating the
 * item, directly or as a nested child, produces that class. It must run before any CreateInstance
 * in the building package. Those casts, and the nested casts in UIBuildLevelInfo and
 * UIBuildingInfoWorld, depend on it.
 */
using FairyGUI;

namespace UI.building
{
	public class buildingBinder
	{
		public static void BindAll()
		{
			// Items whose classes expose a URL constant are registered through it, and the rest
			// use a literal URL. That literal must equal the item's URL in the package.
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6td106y21u", typeof(UILevelInfoTable));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tdbkqbd", typeof(UIUpgradeItem));
			UIObjectFactory.SetPackageItemExtension(UIBuildLevelDetail.URL, typeof(UIBuildLevelDetail));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tddrj0l", typeof(UIBenefitItemH));
			UIObjectFactory.SetPackageItemExtension(UIBuildLevelInfo.URL, typeof(UIBuildLevelInfo));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tddrj0o", typeof(UITableTitleHead));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tddrj0p", typeof(UITableContentItem));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tddrj0r", typeof(UITableTemplate));
			UIObjectFactory.SetPackageItemExtension(UIBuildUpgrade.URL, typeof(UIBuildUpgrade));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tdjelx6", typeof(UIBenefitItem));
			UIObjectFactory.SetPackageItemExtension(UITimeLabel.URL, typeof(UITimeLabel));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tdn95822k", typeof(UIStatusIcon));
			UIObjectFactory.SetPackageItemExtension(UIStatusProgress.URL, typeof(UIStatusProgress));
			UIObjectFactory.SetPackageItemExtension(UIBuildingInfoWorld.URL, typeof(UIBuildingInfoWorld));
			UIObjectFactory.SetPackageItemExtension(UIBuild.URL, typeof(UIBuild));
			UIObjectFactory.SetPackageItemExtension("ui://ckpnh6tdqjpg4", typeof(UIBuildItem));
		}
	}
}
