/*
 * Maps the four summon-package URLs to their classes in UIObjectFactory; it has to run before any
 * summon CreateInstance so the casts there succeed.
 */
namespace UI.summon
{
	public class summonBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UISummonPopup.URL, typeof(UISummonPopup));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UISummonThings.URL, typeof(UISummonThings));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UISummon.URL, typeof(UISummon));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(UIButtonSummon.URL, typeof(UIButtonSummon));
		}
	}
}
