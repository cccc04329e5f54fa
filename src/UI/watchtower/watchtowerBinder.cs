/*
 * Maps each watchtower package URL to its class, so UIPackage.CreateObject builds that class
 * instead of a plain component.
 */
namespace UI.watchtower
{
    using FairyGUI;

    public class watchtowerBinder
    {
        /// <summary>
        /// Must run before any CreateInstance in this namespace, or the casts on CreateObject's
        /// result fail. Two entries use literal URLs rather than URL constants.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIEnemyAlert.URL, typeof(UI.watchtower.UIEnemyAlert));
            UIObjectFactory.SetPackageItemExtension(UIAlertItem.URL, typeof(UI.watchtower.UIAlertItem));
            UIObjectFactory.SetPackageItemExtension("ui://nbvrqndkrh9u3", typeof(UI.watchtower.UIAlertDetail));
            UIObjectFactory.SetPackageItemExtension("ui://nbvrqndkrh9u4", typeof(UI.watchtower.UIAlertFilter));
            UIObjectFactory.SetPackageItemExtension(UIAttackInfoItem.URL, typeof(UI.watchtower.UIAttackInfoItem));
            UIObjectFactory.SetPackageItemExtension(UISoldierLabel.URL, typeof(UI.watchtower.UISoldierLabel));
            UIObjectFactory.SetPackageItemExtension(UIResLabel.URL, typeof(UI.watchtower.UIResLabel));
        }
    }
}
