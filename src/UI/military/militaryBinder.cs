/*
 * Registers each military package item URL with its C# class, so FairyGUI builds that class and
 * runs its ConstructFromXML override whenever it creates the item. BindAll must run before any
 * CreateInstance or CreateObject for this package, or the casts in the CreateInstance methods
 * fail.
 */
namespace UI.military
{
    public class militaryBinder
    {
        public static void BindAll()
        {
            // Classes without a URL constant in the component bindings are registered by literal
            // URL. The others reuse each class's URL field, which keeps the key and the class in
            // step.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://czyl5vwee4nn27", typeof(UI.military.UIFormationSet));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://czyl5vwehdad29", typeof(UI.military.UIHeroSkillItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UITroopItem.URL, typeof(UI.military.UITroopItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://czyl5vwejmjq28", typeof(UI.military.UIFormationItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UISoldierDetail.URL, typeof(UI.military.UISoldierDetail));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UISoldierItem.URL, typeof(UI.military.UISoldierItem));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UIMarch.URL, typeof(UI.military.UIMarch));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UIMarchButton.URL, typeof(UI.military.UIMarchButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UISoldierList.URL, typeof(UI.military.UISoldierList));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://czyl5vwew11z1e", typeof(UI.military.UIChangeHero));
            FairyGUI.UIObjectFactory.SetPackageItemExtension(UIMilitary.URL, typeof(UI.military.UIMilitary));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://czyl5vwewblqq", typeof(UI.military.UIArmyItem));
        }
    }
}
