/*
 * Registers each blacksmith package item's URL with FairyGUI's UIObjectFactory, so that creating
 * that item yields the matching UI class instead of a plain component. BindAll must run before any
 * CreateInstance in this package. Both the casts in CreateInstance and the casts of nested
 * children, such as UIMaterial's fuseTrans, rely on these mappings.
 */
using FairyGUI;

namespace UI.blacksmith
{
	public class blacksmithBinder
	{
		/// <summary>
		/// Order within this method does not matter, because registration only records the mapping.
		/// Objects are created later, when a package item is instantiated.
		/// </summary>
		public static void BindAll()
		{
			// Some items are registered by literal URL and others through the class's URL
			// constant. Either way, the string must match the item's URL in the package, or
			// creation falls back to the base type.
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu47lyc2m", typeof(UIForgeUpgrade));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu47lyc2n", typeof(UIForgeCondItem));
			UIObjectFactory.SetPackageItemExtension(UIFuseDivideTransition.URL, typeof(UIFuseDivideTransition));
			UIObjectFactory.SetPackageItemExtension(UIMaterial.URL, typeof(UIMaterial));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4fh0b31", typeof(UIFuseDivideItem));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4j2ypw", typeof(UIEquipAttrLabel));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4j2ypx", typeof(UIMaterialGroove));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4k7t20", typeof(UIForge));
			UIObjectFactory.SetPackageItemExtension(UIGainOrigin.URL, typeof(UIGainOrigin));
			UIObjectFactory.SetPackageItemExtension(UIStoreroom.URL, typeof(UIStoreroom));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4krjv23", typeof(UIStoreBoardItem));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4krjv24", typeof(UIGemItem));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4krjv25", typeof(UIMaterialItem));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4m4sd3q", typeof(UIForgeTransition));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4pm7540", typeof(UISuitPop));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4q17gv", typeof(UIForgeEquipItem));
			UIObjectFactory.SetPackageItemExtension(UIStoreDefaultItem.URL, typeof(UIStoreDefaultItem));
			UIObjectFactory.SetPackageItemExtension(UIOriginArmorChoose.URL, typeof(UIOriginArmorChoose));
			UIObjectFactory.SetPackageItemExtension(UIGemInlay.URL, typeof(UIGemInlay));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4zb2s2j", typeof(UIGemInlayItem));
			UIObjectFactory.SetPackageItemExtension("ui://tvbo9qu4zb2s2l", typeof(UIGemsChoosePopup));
		}
	}
}
