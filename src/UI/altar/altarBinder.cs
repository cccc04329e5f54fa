/*
 * Maps the four altar package item URLs to their classes. This must run before creating those
 * items, or the typed casts on them fail.
 */
using FairyGUI;

namespace UI.altar {
	public class altarBinder {
		public altarBinder() {
		}

		public static void BindAll() {
			UIObjectFactory.SetPackageItemExtension(UIAltarBoost.URL, typeof(UIAltarBoost));
			UIObjectFactory.SetPackageItemExtension(UIEpitaph.URL, typeof(UIEpitaph));
			UIObjectFactory.SetPackageItemExtension("ui://xlk5z2alrpqg4", typeof(UIKillDetail));
			UIObjectFactory.SetPackageItemExtension(UIbuffEffectItem.URL, typeof(UIbuffEffectItem));
		}
	}
}
