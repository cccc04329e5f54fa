namespace UI
{
    public static class CustomBinder
    {
        public static void BindAll()
        {
            // The coloured and shaped button variants from the common package all get UIButton,
            // which makes the outline on their title and optional label text semi-transparent.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBlueL1", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBlueL2", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBlueL2Two", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBlueSquare", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBlueSquareTwo", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenL1", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenL2", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenL2Two", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenL3", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenSquare", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenSquareTwo", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonGreenThreeL2", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonRedL2", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonRedSquare", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonRedSquareTwo", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonYellowSquare", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonYellowSquareTwo", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonCommon", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonCommonOffset", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonCommonSize", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonSpeed", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonBuy", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/ButtonDiamondRefresh", typeof(UIButton));

            // Button items from other packages reuse the same UIButton class. A URL takes effect
            // only when its package and item names match the published resources exactly.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenL1Two", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenForUnionCreate", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenForUnionHelp", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenForUnionInfo", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenForUnionmanagement", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonRedForUnionmanagement", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://union/ButtonGreenL3", typeof(UIButton));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://main/SceneSwich", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://world/ServerButton", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://mail/WriteButton", typeof(UIButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://set/ButtonGreenForSet", typeof(UIButton));

            // NumberLabel gets UINumberLabel, which derives from UINumberScroll, so both items
            // expose the same number and longNumber setters.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/NumberLabel", typeof(UINumberLabel));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/NumberScroll", typeof(UINumberScroll));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/NumberInputLabel", typeof(UINumberInputLabel));

            // All three red dot resources become UIRedDot, so any of them can act as a flag dot or
            // as a numbered badge through its two Init overloads.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/RedDot", typeof(UIRedDot));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/RedDotUpgrade", typeof(UIRedDot));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/RedDotMark", typeof(UIRedDot));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/TextScroll", typeof(UITextScroll));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/HeroAttrIconL", typeof(UIHeroAttrIcon));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/HeroAttrIconS", typeof(UIHeroAttrIcon));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/HeroAttrIconSS", typeof(UIHeroAttrIcon));

            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/LocationLabel", typeof(UILocationLabel));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/WidthHeightFixedLabel", typeof(UIFixBothLabel));

            // Tab title variants get UITabButton, which assigns the tab click sound when
            // constructed.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/TabTitle", typeof(UITabButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/TabTitleNumber", typeof(UITabButton));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://common/TabTitleSide1", typeof(UITabButton));
        }
    }
}
