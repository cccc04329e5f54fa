/*
 * Registers each hero package item URL with its class, so that FairyGUI creates these subclasses
 * and calls their ConstructFromXML. BindAll must run before any of them is created.
 */
using FairyGUI;
using UI;

namespace UI.hero
{
	public class heroBinder
	{
		public heroBinder()
		{
		}
		/// <summary>
		/// Eleven registrations. A class left out here makes UIPackage build a plain component for
		/// its item, and then its CreateInstance cast and any parent's cast of that child throw.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIUpgradeQuality.URL, typeof(UI.hero.UIUpgradeQuality));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIAttrChange.URL, typeof(UI.hero.UIAttrChange));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHeroDetail.URL, typeof(UI.hero.UIHeroDetail));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHeroAttr.URL, typeof(UI.hero.UIHeroAttr));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UISubStarMark.URL, typeof(UI.hero.UISubStarMark));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UISkillPopup.URL, typeof(UI.hero.UISkillPopup));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHeroInfo.URL, typeof(UI.hero.UIHeroInfo));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIUpgradeStar.URL, typeof(UI.hero.UIUpgradeStar));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHeroItem.URL, typeof(UI.hero.UIHeroItem));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHero.URL, typeof(UI.hero.UIHero));
			UIObjectFactory.SetPackageItemExtension(UI.hero.UIHeroImageList.URL, typeof(UI.hero.UIHeroImageList));
		}
	}
}
