/**This is an automatically generated class by FairyGUI. Please do not modify it.**/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    /// <summary>
    /// Test window component whose public fields expose selected children of its layout; the fields
    /// stay null until ConstructFromXML has run.
    /// </summary>
    public class UITestWin : GComponent
    {
        /// <summary>
        /// The one bound controller, taken from controller slot 0; its pages are defined in the
        /// layout.
        /// </summary>
        public Controller language;
        public GButton closeButton;
        public GTextInput thingId;
        public GTextInput number;
        public GButton confirmBtn;
        public GButton catchUserBtn;
        public GButton eventsBtn;
        public GButton initTempleBtn;
        public GTextField uid;
        public GTextField username;
        public GTextField buildingNum;
        public GTextField unionName;
        public GButton testWarButton;
        public GButton searchUserBtn;
        public GButton skillActiveBtn;
        public GButton clearUserButton;
        public GTextInput loginUid;
        public GButton testTip;
        public GButton testNotice;
        public GButton testReward;
        public GButton testBezier;
        public GButton testNobility;
        public GButton testGuide;
        public GTextInput guideId;
        public GButton resetChallenge;
        public GTextInput resetChallengeTxt;
        public GButton stroyBtn;
        public GButton recommendTask;
        public GTextInput recommendTid;
        public GList mapList;
        public GButton cityMusic1;
        public GButton cityMusic2;
        public GButton sysMailTest;
        public GButton dragonFly;
        public GButton cityMusic3;
        public GProgressBar testProgress;
        public GButton showInvalidGrid;
        public GTextField platform;
        public GGraph spineHolder;
        public GButton FBLogin;
        public GButton currentUserButton;
        public GButton unBindButton;
        public GButton testBtn;
        /// <summary>
        /// Resource address of this component in its UI package, readable without creating an
        /// instance.
        /// </summary>
        public const string URL = "ui://cw6b9otjtyl73";

        public UITestWin()
        {
        }

        /// <summary>
        /// Registers the package named after this class's namespace before asking UIPackage for
        /// item TestWin in package main, since CreateObject builds items only from a package that
        /// has been added; the cast needs that item to build as UITestWin.
        /// </summary>
        public static UITestWin CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UITestWin).Namespace);
            return (UITestWin)UIPackage.CreateObject("main", "TestWin");
        }

        /// <summary>
        /// Called while the package builds the object; the base call must come first because it
        /// creates the children and controllers that the lookups below index into.
        /// </summary>
        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            language = this.GetControllerAt(0);
            // Children are fetched by position in the display list, so the numbers must match the
            // layout exactly; skipped positions, such as 2 to 4, hold children with no field here.
            // If the layout is reordered, a cast can throw InvalidCastException or a field can
            // point at the wrong widget.
            closeButton = (GButton)this.GetChildAt(1);
            thingId = (GTextInput)this.GetChildAt(5);
            number = (GTextInput)this.GetChildAt(8);
            confirmBtn = (GButton)this.GetChildAt(9);
            catchUserBtn = (GButton)this.GetChildAt(10);
            eventsBtn = (GButton)this.GetChildAt(11);
            initTempleBtn = (GButton)this.GetChildAt(12);
            uid = (GTextField)this.GetChildAt(14);
            username = (GTextField)this.GetChildAt(16);
            buildingNum = (GTextField)this.GetChildAt(18);
            unionName = (GTextField)this.GetChildAt(20);
            testWarButton = (GButton)this.GetChildAt(23);
            searchUserBtn = (GButton)this.GetChildAt(24);
            skillActiveBtn = (GButton)this.GetChildAt(25);
            clearUserButton = (GButton)this.GetChildAt(26);
            loginUid = (GTextInput)this.GetChildAt(28);
            testTip = (GButton)this.GetChildAt(29);
            testNotice = (GButton)this.GetChildAt(30);
            testReward = (GButton)this.GetChildAt(31);
            testBezier = (GButton)this.GetChildAt(32);
            testNobility = (GButton)this.GetChildAt(33);
            testGuide = (GButton)this.GetChildAt(34);
            guideId = (GTextInput)this.GetChildAt(36);
            resetChallenge = (GButton)this.GetChildAt(37);
            resetChallengeTxt = (GTextInput)this.GetChildAt(39);
            stroyBtn = (GButton)this.GetChildAt(40);
            recommendTask = (GButton)this.GetChildAt(41);
            recommendTid = (GTextInput)this.GetChildAt(43);
            mapList = (GList)this.GetChildAt(44);
            cityMusic1 = (GButton)this.GetChildAt(45);
            cityMusic2 = (GButton)this.GetChildAt(46);
            sysMailTest = (GButton)this.GetChildAt(47);
            dragonFly = (GButton)this.GetChildAt(48);
            cityMusic3 = (GButton)this.GetChildAt(49);
            testProgress = (GProgressBar)this.GetChildAt(50);
            showInvalidGrid = (GButton)this.GetChildAt(51);
            // The jumps from 51 to 60 and from 60 to 87 pass over many unbound children; only
            // these positions are read.
            platform = (GTextField)this.GetChildAt(60);
            spineHolder = (GGraph)this.GetChildAt(87);
            FBLogin = (GButton)this.GetChildAt(89);
            currentUserButton = (GButton)this.GetChildAt(90);
            unBindButton = (GButton)this.GetChildAt(91);
            testBtn = (GButton)this.GetChildAt(92);
        }
    }
}
