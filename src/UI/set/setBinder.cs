/*
 * Registers 15 component classes of the set package with FairyGUI's object factory, so that each
 * item created from one of these package URLs is built as its matching class rather than as a
 * plain component.
 */
using FairyGUI;

namespace UI.set
{
    /// <summary>
    /// Binder for all components in this package
    /// </summary>
    public class setBinder
    {
        /// <summary>
        /// Needs to run before any of these items are instantiated, for example before a window
        /// with a rank list is opened. Objects built earlier stay as the generic FairyGUI type and
        /// lack the subclass members.
        /// </summary>
        public static void BindAll()
        {
			// Each call pairs the URL constant declared on a class with that same class. A
			// mismatched pair would make the factory build the wrong type for that item.
			UIObjectFactory.SetPackageItemExtension(set.UIRankInfo.URL, typeof(set.UIRankInfo));
			UIObjectFactory.SetPackageItemExtension(set.UIRankItem.URL, typeof(set.UIRankItem));
			UIObjectFactory.SetPackageItemExtension(set.UIMainSet.URL, typeof(set.UIMainSet));
			UIObjectFactory.SetPackageItemExtension(set.UILanguageInfo.URL, typeof(set.UILanguageInfo));
			UIObjectFactory.SetPackageItemExtension(set.UILanguageItem.URL, typeof(set.UILanguageItem));
			UIObjectFactory.SetPackageItemExtension(set.UINotificationsInfo.URL, typeof(set.UINotificationsInfo));
			UIObjectFactory.SetPackageItemExtension(set.UINotificationItem.URL, typeof(set.UINotificationItem));
			UIObjectFactory.SetPackageItemExtension(set.UINotificationDetailItem.URL, typeof(set.UINotificationDetailItem));
			UIObjectFactory.SetPackageItemExtension(set.UIBlackListInfo.URL, typeof(set.UIBlackListInfo));
			UIObjectFactory.SetPackageItemExtension(set.UIBlackListItem.URL, typeof(set.UIBlackListItem));
			UIObjectFactory.SetPackageItemExtension(set.UIOptionsInfo.URL, typeof(set.UIOptionsInfo));
			UIObjectFactory.SetPackageItemExtension(set.UIOptionsItem.URL, typeof(set.UIOptionsItem));
			UIObjectFactory.SetPackageItemExtension(set.UIAccountInfo.URL, typeof(set.UIAccountInfo));
			UIObjectFactory.SetPackageItemExtension(set.UIAccountConfirm.URL, typeof(set.UIAccountConfirm));
			// A component added to the package gets its custom class only after a matching line is
			// added to this list.
			UIObjectFactory.SetPackageItemExtension(set.UIFiveStarMark.URL, typeof(set.UIFiveStarMark));
        }
    }
}
