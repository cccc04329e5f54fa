/*
 * Maps each castle-package item address to the class FairyGUI should instantiate for it. That
 * mapping is what lets UIPackage.CreateObject, and children built inside parent components, come
 * back as these typed classes. BindAll has to run before any of them is created. Otherwise a plain
 * GComponent is built, and the casts in CreateInstance or in a parent's ConstructFromXML fail.
 */
namespace UI.castle
{
	public class castleBinder
	{
		public static void BindAll()
		{
			// Each address must match the URL constant of the class it maps. For example, the
			// UICastleOutline entry below matches UICastleOutline.URL.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygi9psi20", typeof(UIAppearance));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygi9psi21", typeof(UIAppearanceItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygia2gqf", typeof(UIAppointOfficer));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygia2gqh", typeof(UIOfficerPostBoard));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygiapae2b", typeof(UICastleUpgradeReward));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygiapae2c", typeof(UIResReward));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygier4f1w", typeof(UIPositionHeroEffect));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygier4f1x", typeof(UIAutoAppointItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygifh0b1v", typeof(UIAutoAppoint));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygikgvj1b", typeof(UICastleOutline));
			// UICastleOutline casts five of its children to this type, so this mapping must be in
			// place before an outline is built.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygikgvj1l", typeof(UIBasicResOutline));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygikgvj1m", typeof(UIArmyInfoPopup));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygikgvj1n", typeof(UIArmyInfoItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygilmpi2i", typeof(UICastleRewardItem));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygim3aki", typeof(UIAppointHeroGroove));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygirh8s1z", typeof(UIHeroAttrPopup));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://dgb1cygit3skm", typeof(UIAppointHeros));
		}
	}
}
