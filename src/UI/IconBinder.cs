/*
 * Registers custom component classes with FairyGUI's object factory for items in the hashicons
 * package. Whenever one of these items is later built from the package, the factory creates the
 * listed type instead of a plain component, so that type's ConstructFromXML and Init methods can
 * run on it. BindAll keeps no state and has to run before any of these items are created. Objects
 * built earlier keep the default type and lack these methods. Several sized variants of one item
 * often map to the same class, so that class has to fit every variant's children and controllers.
 */
namespace UI {
    public static class IconBinder {
        public static void BindAll(){
             // All four armor sizes share UIArmorIcon. Its ConstructFromXML collects children
             // whose names start with hole, and its Init methods drive the color, accessary and
             // levelColor controllers, so every size needs those controllers.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ArmorIcon100", typeof(UIArmorIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ArmorIcon116", typeof(UIArmorIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ArmorIcon78", typeof(UIArmorIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ArmorIcon70", typeof(UIArmorIcon));
             // UIAuraIcon only sets the icon path from an aura id, so this item needs no special
             // children.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/AuraIcon78", typeof(UIAuraIcon));
             // UIAlertIcon builds its image name from the alert type, lowercased and prefixed with
             // alert-.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/AlertIcon58", typeof(UIAlertIcon));
             // This item has no size suffix. UIBuildingIcon can also clear its image by setting
             // icon to null.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/BuildingIcon", typeof(UIBuildingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/BuildBenefitIcon50", typeof(UIBuildBenefitIcon));
             // This single 40-size item serves every requirement kind that UIBuildNeedIcon
             // handles: resources, prerequisite buildings, queues, goods, technology and troop
             // tasks.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/BuildNeedIcon40", typeof(UIBuildNeedIcon));
             // The four dragon icon sizes share UIDragonIcon. Its level text child is looked up by
             // name and skipped when absent, so sizes without that child still work.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonIcon50", typeof(UIDragonIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonIcon96", typeof(UIDragonIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonIcon126", typeof(UIDragonIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonIcon280", typeof(UIDragonIcon));
             // DragonModel maps to a GComponent subclass rather than a label. UIDragonModel needs
             // graph children named modelHolder and eventHolder, and it places an instantiated 3D
             // prefab in the first of them.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonModel", typeof(UIDragonModel));
             // Both talent sizes share UIDragonTalentIcon, which only sets the icon path from a
             // talent id.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonTalentIcon30", typeof(UIDragonTalentIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/DragonTalentIcon62", typeof(UIDragonTalentIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GemIcon100", typeof(UIGemIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GemIcon80", typeof(UIGemIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GemIcon90", typeof(UIGemIcon));
             // The bubble variant also reuses UIGemIcon, so its different look comes only from the
             // package layout.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GemIconBubble70", typeof(UIGemIcon));
             // All goods sizes share UIGoodsIcon. Its ConstructFromXML fetches a goodsBack child
             // that InitWithGid then uses directly, so each goods item needs that child.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GoodsIcon100", typeof(UIGoodsIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GoodsIcon80", typeof(UIGoodsIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/GoodsIcon72", typeof(UIGoodsIcon));
             // UIHeroFragmentIcon loads the f_-prefixed hero image under Heros/Fragments for both
             // sizes.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroFragmentIcon50", typeof(UIHeroFragmentIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroFragmentIcon76", typeof(UIHeroFragmentIcon));
             // The 100, 66 and 136 hero sizes use UIHeroIcon. That class expects an attrIcon child
             // of type UIHeroAttrIcon plus color and star controllers.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroIcon100", typeof(UIHeroIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroIcon66", typeof(UIHeroIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroIcon136", typeof(UIHeroIcon));
             // Only the 96 hero size binds the UIHeroIcon96 subclass. That subclass adds a
             // fragmentPb progress bar and a style controller, so this item must contain both on
             // top of the base hero layout.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroIcon96", typeof(UIHeroIcon96));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/HeroModel", typeof(UIHeroModel));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MaterialIcon100", typeof(UIMaterialIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MaterialIcon78", typeof(UIMaterialIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MaterialIcon90", typeof(UIMaterialIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MaterialIcon30", typeof(UIMaterialIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MenuIcon", typeof(UIMenuIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MonsterIcon40", typeof(UIMonsterIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MonsterIcon50", typeof(UIMonsterIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MonsterIcon70", typeof(UIMonsterIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MonsterModel", typeof(UIMonsterModel));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/NobilityIcon36", typeof(UINobilityIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/NobilityIcon100", typeof(UINobilityIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/NobilityIcon118", typeof(UINobilityIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon100", typeof(UIPlayerIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon136", typeof(UIPlayerIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon40", typeof(UIPlayerIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon70", typeof(UIPlayerIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon80", typeof(UIPlayerIcon));
             // These five _part items mirror the five PlayerIcon sizes above but bind
             // UIPlayerPartIcon instead of UIPlayerIcon.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon100_part", typeof(UIPlayerPartIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon136_part", typeof(UIPlayerPartIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon40_part", typeof(UIPlayerPartIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon70_part", typeof(UIPlayerPartIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/PlayerIcon80_part", typeof(UIPlayerPartIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ResourceIcon40", typeof(UIResourceIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ResourceIcon50", typeof(UIResourceIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SkillIcon30", typeof(UISkillIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SkillIcon38", typeof(UISkillIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SkillIcon78", typeof(UISkillIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SoldierIcon40", typeof(UISoldierIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SoldierIcon78", typeof(UISoldierIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SoldierIcon86", typeof(UISoldierIcon));
             // The small and big soldier models bind two separate classes, unlike the soldier icon
             // sizes, which all share one.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SoldierModelSmall", typeof(UISoldierModelSmall));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SoldierModelBig", typeof(UISoldierModelBig));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/SuitIcon70", typeof(UISuitIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TalentIcon90", typeof(UITelentIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TechnologyIcon100", typeof(UITechnologyIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TechnologyIcon80", typeof(UITechnologyIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TechnologyIcon90", typeof(UITechnologyIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TechnologyTypeIcon120", typeof(UITechnologyTypeIcon));
             // ThingIcon has six sizes, more than any other item here, and all of them bind
             // UIThingIcon.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon100", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon80", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon72", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon56", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon50", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ThingIcon40", typeof(UIThingIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TreasureIcon100", typeof(UITreasureIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TreasureIcon170", typeof(UITreasureIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TroopsTargetIcon40", typeof(UITroopsTargetIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/TroopsTaskIcon80", typeof(UITroopsTaskIcon));
             // Four union badge sizes share UIUnionBadgeIcon, while UnionBadgeSelectIcon70 gets
             // its own class.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionBadgeIcon100", typeof(UIUnionBadgeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionBadgeIcon170", typeof(UIUnionBadgeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionBadgeIcon80", typeof(UIUnionBadgeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionBadgeIcon38", typeof(UIUnionBadgeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionBadgeSelectIcon70", typeof(UIUnionBadgeSelectIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionTechIcon100", typeof(UIUnionTechIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UnionTechIcon80", typeof(UIUnionTechIcon));
             // UpgradeIcon, MenuIcon, ActivityIcon and CityBufIcon have no size suffix and are
             // registered once each.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UpgradeIcon", typeof(UIUpgradeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/UserFigureIcon96", typeof(UIUserFigureIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MailTypeIcon30", typeof(UIMailTypeIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/BarbarainGoodIcon", typeof(UIBarbarainGoodIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/ActivityIcon", typeof(UIActivityIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/CityBufIcon", typeof(UICityBufIcon));
             // UIGoodsIcon separately loads images from a Vassals folder through InitWithVassal.
             // These two items bind UIVassalIcon instead.
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/VassalIcon50", typeof(UIVassalIcon));
             FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/VassalIcon90", typeof(UIVassalIcon));
            // Every URL in this list is distinct and registered on its own, so the order of these
            // calls does not change the result.
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/EventRuleIcon70", typeof(UIEventRuleIcon));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/WarHeroIcon80", typeof(UIWarHeroIcon));
            FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://hashicons/MapTypeIcon80", typeof(UIMapTypeIcon));
        }
    }
}
