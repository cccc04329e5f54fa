/*
 * Binds the challenge result screen: a result controller, a level-max controller, and the victory
 * block with rewards, level, experience progress and gains. It also binds the failure images, the
 * follow-up action buttons and transition t0. It only binds; callers select pages, fill values and
 * play t0.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIChallengeResult : GComponent
    {
        public Controller resultControl;
        public Controller levelMax;
        public GLoader victoryImg;
        public GTextField rewardText;
        public GList rewardsList;
        public GTextField userLevelLabel;
        public GProgressBar expPb;
        public GTextField expProcessLabel;
        public GLabel expIcon;
        public GTextField expAddLabel;
        public GLabel heroSoulIcon;
        public GTextField heroSoulLabel;
        public GGroup victoryTopGp;
        public GLoader backFailImgL;
        public GLoader backFailImgR;
        public GLoader failImg;
        public GButton upgradeHeroButton;
        public GButton trainButton;
        public GButton summonHeroButton;
        public GButton statisticsButton;
        public GButton closeButton;
        public GButton replayButton;
        public GGroup center;
        public Transition t0;

        public const string URL = "ui://cw6b9otjs2302a";

        public UIChallengeResult() : base()
        {}

        public static UIChallengeResult CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeResult).Namespace);
            return (UIChallengeResult)UIPackage.CreateObject("main", "ChallengeResult");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            resultControl = GetControllerAt(0);
            levelMax = GetControllerAt(1);
            victoryImg = (GLoader)GetChildAt(5);
            rewardText = (GTextField)GetChildAt(6);
            rewardsList = (GList)GetChildAt(7);
            userLevelLabel = (GTextField)GetChildAt(9);
            expPb = (GProgressBar)GetChildAt(10);
            expProcessLabel = (GTextField)GetChildAt(12);
            expIcon = (GLabel)GetChildAt(13);
            expAddLabel = (GTextField)GetChildAt(14);
            heroSoulIcon = (GLabel)GetChildAt(15);
            heroSoulLabel = (GTextField)GetChildAt(16);
            victoryTopGp = (GGroup)GetChildAt(17);
            // The failure images sit between the victory group and the action buttons; unbound
            // indexes such as 18, 19, 23 and 27 are children this class never touches.
            backFailImgL = (GLoader)GetChildAt(20);
            backFailImgR = (GLoader)GetChildAt(21);
            failImg = (GLoader)GetChildAt(22);
            // The upgrade, train and summon buttons come before the statistics, close and replay
            // buttons, with one unbound child between the two sets.
            upgradeHeroButton = (GButton)GetChildAt(24);
            trainButton = (GButton)GetChildAt(25);
            summonHeroButton = (GButton)GetChildAt(26);
            statisticsButton = (GButton)GetChildAt(28);
            closeButton = (GButton)GetChildAt(29);
            replayButton = (GButton)GetChildAt(30);
            center = (GGroup)GetChildAt(31);
            // Transitions are read by index like children; callers play this one through t0.
            t0 = GetTransitionAt(0);
        }
    }
}
