/*
 * Binds the hero detail window built in the FairyGUI editor. CreateInstance loads the package and
 * asks UIPackage for the "HeroDetail" item. FairyGUI then calls ConstructFromXML, which copies
 * five controllers, 44 children and two transitions into typed fields by their index in the editor
 * layout. Other code reads and drives these fields; the class holds no logic or state beyond them.
 * The casts to UIHeroImageList, UIHeroAttr and UISubStarMark only hold when heroBinder.BindAll has
 * registered those types before the window is created.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIHeroDetail : GComponent
    {
        /// <summary>
        /// Controllers are taken by position, 0 to 4. Reordering them in the editor silently
        /// rebinds these fields to other controllers, since every controller has the same type.
        /// </summary>
        public FairyGUI.Controller quality;
        public FairyGUI.Controller tabControl;
        public FairyGUI.Controller maxStar;
        public FairyGUI.Controller maxLevel;
        public FairyGUI.Controller notch;
        public FairyGUI.GLabel backImg;
        public FairyGUI.GGraph maskGraph;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel heroSoulIcon;
        public FairyGUI.GLabel fragmentIcon;
        public FairyGUI.GLabel heroSoulTopLabel;
        public FairyGUI.GButton plusButton;
        public FairyGUI.GLabel fragmentTopLabel;
        public FairyGUI.GComponent attrIcon;
        public FairyGUI.GTextField nameLabel;
        public FairyGUI.GImage leaderIcon;
        public FairyGUI.GComponent starCom;
        public FairyGUI.GButton qualityButton;
        public UIHeroImageList heroList;
        public FairyGUI.GButton rightArrow;
        public FairyGUI.GButton leftArrow;
        public FairyGUI.GGraph getHeroHolder;
        public FairyGUI.GLabel windowTitle;
        public FairyGUI.GButton starTab;
        public FairyGUI.GLabel powerLabel;
        public FairyGUI.GTextField levelLabel;
        public FairyGUI.GLabel heroSoulSmallIcon;
        public FairyGUI.GTextField heroSoulLabel;
        public FairyGUI.GButton upgradeButton;
        public FairyGUI.GLoader powerIcon;
        public FairyGUI.GImage attrBack;
        public FairyGUI.GButton detailButton;
        public UIHeroAttr developAttr;
        public UIHeroAttr assistAttr;
        public UIHeroAttr militaryAttr;
        public UIHeroAttr leadAttr;
        public FairyGUI.GList skillList;
        public UISubStarMark subStar0;
        public UISubStarMark subStar1;
        public UISubStarMark subStar2;
        public UISubStarMark subStar3;
        public UISubStarMark subStar4;
        public UISubStarMark subStar5;
        public FairyGUI.GButton activeButton;
        public FairyGUI.GLabel heroFragmentIcon;
        public FairyGUI.GTextField fragmentLabel;
        public FairyGUI.GGraph starHolder;
        public FairyGUI.GGraph skillUnlockHolder;
        public FairyGUI.GGroup right;
        public FairyGUI.Transition attrTrans;
        public FairyGUI.Transition delayTrans;
        /// <summary>
        /// Package item URL. heroBinder maps it to this class so that FairyGUI builds a
        /// UIHeroDetail instead of a plain GComponent for the item.
        /// </summary>
        public const string URL = "ui://dko6z4f2igio18";

        /// <summary>
        /// Passes the namespace string "UI.hero" to UIManager.AddPackage before CreateObject looks
        /// up "HeroDetail" in the "hero" package. The cast throws if BindAll has not registered
        /// this class's URL first.
        /// </summary>
        public static UIHeroDetail CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroDetail).Namespace);
            return (UIHeroDetail)UIPackage.CreateObject("hero", "HeroDetail");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Runs first because the children, controllers and transitions fetched below exist
            // only once the base has built them from the XML.
            base.ConstructFromXML(xml);

            quality = GetControllerAt(0);
            tabControl = GetControllerAt(1);
            maxStar = GetControllerAt(2);
            maxLevel = GetControllerAt(3);
            notch = GetControllerAt(4);
            // Child indices follow the editor's display order. Gaps such as 0, 3 and 5 are
            // children with no field here. Moving or inserting a child in the editor shifts every
            // later index, and then a cast throws or binds the wrong object.
            backImg = (FairyGUI.GLabel)GetChildAt(1);
            maskGraph = (FairyGUI.GGraph)GetChildAt(2);
            closeButton = (FairyGUI.GButton)GetChildAt(4);
            heroSoulIcon = (FairyGUI.GLabel)GetChildAt(6);
            fragmentIcon = (FairyGUI.GLabel)GetChildAt(7);
            heroSoulTopLabel = (FairyGUI.GLabel)GetChildAt(8);
            plusButton = (FairyGUI.GButton)GetChildAt(9);
            fragmentTopLabel = (FairyGUI.GLabel)GetChildAt(10);
            attrIcon = (FairyGUI.GComponent)GetChildAt(12);
            nameLabel = (FairyGUI.GTextField)GetChildAt(14);
            leaderIcon = (FairyGUI.GImage)GetChildAt(15);
            starCom = (FairyGUI.GComponent)GetChildAt(16);
            qualityButton = (FairyGUI.GButton)GetChildAt(17);
            // A nested registered component; its own ConstructFromXML binds its inner list before
            // this cast runs.
            heroList = (UIHeroImageList)GetChildAt(18);
            rightArrow = (FairyGUI.GButton)GetChildAt(19);
            leftArrow = (FairyGUI.GButton)GetChildAt(20);
            getHeroHolder = (FairyGUI.GGraph)GetChildAt(21);
            windowTitle = (FairyGUI.GLabel)GetChildAt(24);
            starTab = (FairyGUI.GButton)GetChildAt(26);
            powerLabel = (FairyGUI.GLabel)GetChildAt(27);
            levelLabel = (FairyGUI.GTextField)GetChildAt(29);
            heroSoulSmallIcon = (FairyGUI.GLabel)GetChildAt(31);
            heroSoulLabel = (FairyGUI.GTextField)GetChildAt(32);
            upgradeButton = (FairyGUI.GButton)GetChildAt(33);
            powerIcon = (FairyGUI.GLoader)GetChildAt(36);
            attrBack = (FairyGUI.GImage)GetChildAt(38);
            detailButton = (FairyGUI.GButton)GetChildAt(39);
            developAttr = (UIHeroAttr)GetChildAt(40);
            assistAttr = (UIHeroAttr)GetChildAt(41);
            militaryAttr = (UIHeroAttr)GetChildAt(42);
            leadAttr = (UIHeroAttr)GetChildAt(43);
            skillList = (FairyGUI.GList)GetChildAt(45);
            // The six sub-star marks sit at consecutive indices 48 to 53, so subStarN is child 48
            // + N.
            subStar0 = (UISubStarMark)GetChildAt(48);
            subStar1 = (UISubStarMark)GetChildAt(49);
            subStar2 = (UISubStarMark)GetChildAt(50);
            subStar3 = (UISubStarMark)GetChildAt(51);
            subStar4 = (UISubStarMark)GetChildAt(52);
            subStar5 = (UISubStarMark)GetChildAt(53);
            activeButton = (FairyGUI.GButton)GetChildAt(55);
            heroFragmentIcon = (FairyGUI.GLabel)GetChildAt(56);
            fragmentLabel = (FairyGUI.GTextField)GetChildAt(57);
            starHolder = (FairyGUI.GGraph)GetChildAt(59);
            skillUnlockHolder = (FairyGUI.GGraph)GetChildAt(61);
            right = (FairyGUI.GGroup)GetChildAt(62);
            // Transitions are also fetched by position, 0 and 1, in the order they are defined on
            // the component.
            attrTrans = GetTransitionAt(0);
            delayTrans = GetTransitionAt(1);
        }
    }
}
