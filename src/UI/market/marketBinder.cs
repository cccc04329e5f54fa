/*
 * Maps both package item URLs to their classes, so FairyGUI creates UIMarket and UIThingItem for
 * them.
 */
using FairyGUI;

namespace UI.market
{
    public class marketBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://2ls1yyfilun60", typeof(UIMarket));
            UIObjectFactory.SetPackageItemExtension("ui://2ls1yyfilun63", typeof(UIThingItem));
        }
    }
}
