/*
 * Registers which C# class FairyGUI should instantiate for each item of the "main" UI package, so
 * that those items come back as the typed wrappers declared in UI.main. Each wrapper's
 * CreateInstance casts the result of UIPackage.CreateObject to its own type, and each
 * ConstructFromXML casts its children to wrapper types. Both kinds of cast work only if these
 * registrations are made before any of those objects is built.
 */
using FairyGUI;
using UI.main;

#pragma warning disable 219, 162

namespace UI.main
{

    /// <summary>
    /// Holds only the static BindAll entry point and has no fields of its own.
    /// </summary>
    public class mainBinder
    {
        /// <summary>
        /// Call this once, before the first UIPackage.CreateObject for any of these items. An item
        /// created earlier is built as its default FairyGUI type, and the cast in its
        /// CreateInstance, or a parent's GetChildAt cast, then throws InvalidCastException. A later
        /// call does not convert objects that already exist; it affects only objects created
        /// afterwards.
        /// </summary>
        public static void BindAll()
        {
            // Each call maps one item URL to one type. The 70 URLs here are all distinct and are
            // listed in ascending string order, so the order of the calls does not change the
            // result.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otj9axlam", typeof(UIElvenArrowAniCom));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otj9p1y25", typeof(UISkillsActive));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otj9p1y27", typeof(UISkillsItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otj9xj48f", typeof(UIRoundArmyPopup));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjbaq2ubm", typeof(UIMainDiamondLabel));
            // This string equals UIWarMainMask.URL. If one side is edited without the other,
            // UIWarMain's cast of child 26 to UIWarMainMask no longer finds a registered class.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjbezd8s", typeof(UIWarMainMask));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjbl7v8g", typeof(UIRoundArmy));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjcex58t", typeof(UIRewardItem));
            // The wall and side blood types derive from GProgressBar rather than GComponent, so
            // they keep the progress-bar behaviour of their base class.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjcmu09e", typeof(UIWarWallBlood));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjcmu09j", typeof(UIWarSideBlood));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjczuu3e", typeof(UICityBuffSubItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjegsw3x", typeof(UISceneSwich));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjegsw3y", typeof(UIGuiderHead));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjegsw45", typeof(UIVipItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjept5q", typeof(UIMenu));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjf2og8d", typeof(UIBattleResultSide));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjfe1e8p", typeof(UIAfkInfoPop));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjg40094", typeof(UIMarchQueueLack));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjgdpw3y", typeof(UIChatComSubItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjgg7wubd", typeof(UILocationDistance));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjgwo02p", typeof(UINpcGuider));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjgwo02q", typeof(UIGuideItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjhfi31o", typeof(UIResource));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjhyqe1v", typeof(UITroopsInfo));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjhyqe1w", typeof(UITroopsInfoItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otji2tnubr", typeof(UIResLoading));
            // UIWorldMain's own ConstructFromXML casts children to UITroopsBtn,
            // UITroopsQueueExtend, UIMainChatCom and other types that are also registered in this
            // method.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjipww1o", typeof(UIWorldMain));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjj0si9a", typeof(UITroopsQueueExtend));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjkyxc21", typeof(UIChallengeStage));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjl4f15a", typeof(UIScrollNotice));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjlh4v39", typeof(UIReliefSupply));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjlw703k", typeof(UIMainChatCom));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjlym90", typeof(UILoading));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjlym91", typeof(UIMain));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjmad98l", typeof(UIDragonCaveMain));
            // Uses the same string as UIWarMain.URL. That screen's children include
            // UIProgressWarBlood, UIWarSpeedButton and UIWarPasueMask, which are registered a few
            // lines below. These types only need to be registered before the screen is created,
            // not in any particular order relative to each other.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjmd9n6g", typeof(UIWarMain));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjmd9n6x", typeof(UIProgressWarBlood));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjmd9n6z", typeof(UIWarSpeedButton));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjn3t34w", typeof(UITroopsBtn));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjn3t34x", typeof(UIBottomMenu));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjn3t350", typeof(UIUserHeadInfo));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjn3t351", typeof(UIAllianceBase));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjn3t357", typeof(UIDistanceArrow));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjo1c41x", typeof(UISearchUser));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjo1c41y", typeof(UIUserInfoItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjozst9w", typeof(UIWarPasueMask));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjp3f68e", typeof(UIRoundArmyItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjq2l822", typeof(UIBuffGoodsList));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjq2l823", typeof(UIFuryBuff));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjq2l824", typeof(UIFuryTimeItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjqal81s", typeof(UICityBuff));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjqal81t", typeof(UICityBuffItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjqt2t5h", typeof(UIRecommendTask));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjqvx779", typeof(UIChallengeMain));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjs2302a", typeof(UIChallengeResult));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjs2302b", typeof(UIChallengeStatistics));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjs2302c", typeof(UIChallengeStatisItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjsay53a", typeof(UIGetThing));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjtb902n", typeof(UIExtraBuildingQueueAdd));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjtfcf5k", typeof(UIRewardAniClip));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjtm0z2l", typeof(UICircleQueueItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjtyl73", typeof(UITestWin));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjuladucr", typeof(UIUpgradeConfirm));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjvisjal", typeof(UIDropThingItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjwfbu5j", typeof(UIChallengeRoundItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjxfu95c", typeof(UIConnectFail));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjyeg68q", typeof(UITroopQueueItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjypaw4o", typeof(UINobilityItem));
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjzc9h4i", typeof(UIButtonMainMenu));
            // A new wrapper class for this package needs its own line here, with the URL copied
            // from its URL constant, or its CreateInstance cast fails.
            UIObjectFactory.SetPackageItemExtension("ui://cw6b9otjzc9h4k", typeof(UIButtonMainMenuSmall));
        }
    }
}
