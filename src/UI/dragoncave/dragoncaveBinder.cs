/*
 * Registers the dragoncave package's component classes with FairyGUI so that items created from
 * the listed package URLs are built as those classes. BindAll must run before any of these items,
 * or any component containing them, is created. Until then, casts to these types on created
 * objects fail.
 */
using UnityEngine;
using FairyGUI;

namespace UI.dragoncave
{
	public class dragoncaveBinder
	{
		public dragoncaveBinder()
		{
		}

		/// <summary>
		/// Makes sixteen registrations, each mapping one URL to a different class. Every URL here
		/// is a literal string rather than a URL constant on the class. If an item's URL changes in
		/// the package, it must be updated here by hand.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzdq3710", typeof(UITalentPopup));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzgef9f", typeof(UIAuraPopup));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzm0l1l", typeof(UIAuras));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzm0l1m", typeof(UIDragonAurasItem));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzm0l1n", typeof(UIAuraUpgrade));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzmrqra", typeof(UIPayTribute));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzmrqrb", typeof(UITreasureItem));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzmrqrc", typeof(UIDragonAppoint));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzmrqrd", typeof(UIDragonAppointItem));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzqpjs3", typeof(UIDragonItem));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzqpjs5", typeof(UIRequireItem));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzqpjs6", typeof(UIButtonAura));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzrgevz", typeof(UITributeNum));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzrh8s0", typeof(UIDragon));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzrh8s1", typeof(UIDragonDetail));
			UIObjectFactory.SetPackageItemExtension("ui://wx6twwzzrh8s2", typeof(UIDragonRecruit));
		}
	}
}
