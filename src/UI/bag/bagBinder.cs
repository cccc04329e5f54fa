/*
 * Maps the five bag package item URLs to their classes. It must run before BagStore or its items
 * are created, or their typed casts fail.
 */
using FairyGUI;

namespace UI.bag {
	public class bagBinder {
		public bagBinder() {
		}

		public static void BindAll() {
			UIObjectFactory.SetPackageItemExtension("ui://q1hqho3r71zp3", typeof(UIBagItem));
			UIObjectFactory.SetPackageItemExtension("ui://q1hqho3r71zp4", typeof(UIStoreItem));
			UIObjectFactory.SetPackageItemExtension(UIBagStore.URL, typeof(UIBagStore));
			UIObjectFactory.SetPackageItemExtension(UIBagSubItem.URL, typeof(UIBagSubItem));
			UIObjectFactory.SetPackageItemExtension("ui://q1hqho3rkjxjk", typeof(UIStoreSubItem));
		}
	}
}
