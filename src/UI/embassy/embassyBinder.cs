/*
 * Registers the embassy package's classes with FairyGUI so that items created from those URLs
 * become the matching classes. It must run before any embassy component is created, because the
 * screens cast both themselves and their children to these types.
 */
using UnityEngine;
using FairyGUI;

namespace UI.embassy
{
	public class embassyBinder
	{
		public embassyBinder()
		{
		}

		public static void BindAll()
		{
			// Screen classes are keyed by their URL constants, while the item classes use literal
			// URL strings.
			UIObjectFactory.SetPackageItemExtension(UIEmbassy.URL, typeof(UIEmbassy));
			UIObjectFactory.SetPackageItemExtension(UIMember.URL, typeof(UIMember));
			UIObjectFactory.SetPackageItemExtension(UISupply.URL, typeof(UISupply));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00scsay3", typeof(UIQuarterTroopItem));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00scsay4", typeof(UIMemberItem));
			UIObjectFactory.SetPackageItemExtension(UITransport.URL, typeof(UITransport));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00scsay7", typeof(UIRequireItem));
			UIObjectFactory.SetPackageItemExtension(UIPublishRequirement.URL, typeof(UIPublishRequirement));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00scsay9", typeof(UIResChooseItem));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00spdxac", typeof(UIResPublishItem));
			UIObjectFactory.SetPackageItemExtension("ui://a3v2d00st4vie", typeof(UIMemberGroup));
		}
	}
}
