/*
 * Binds the challenge stage panel: page and hero-presence controllers, stage name, rewards list,
 * attack button and castle level text. It also binds a hero section with model, level, name and
 * stars, an army info button, experience and hero soul icon and label pairs, a height graph and a
 * center group. Only the bindings live here; filling and layout are done by callers.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIChallengeStage : GComponent
    {
        public Controller pageControl;
        public Controller haveHero;
        public GButton closeButton;
        public GLabel stageName;
        public GList rewardsList;
        public GButton attackButton;
        public GTextField castleLvTxt;
        public GLoader backModelImg;
        public GTextField heroLevel;
        public GTextField heroName;
        public GComponent heroModel;
        public GComponent heroStarCom;
        public GButton armyInfoBtn;
        public GLabel expIcon;
        public GLabel expLabel;
        public GLabel heroSoulIcon;
        public GLabel heroSoulLabel;
        public GGraph heightGraph;
        public GGroup center;

        public const string URL = "ui://cw6b9otjkyxc21";

        public UIChallengeStage() : base()
        {}

        public static UIChallengeStage CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeStage).Namespace);
            return (UIChallengeStage)UIPackage.CreateObject("main", "ChallengeStage");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            pageControl = GetControllerAt(0);
            haveHero = GetControllerAt(1);
            closeButton = (GButton)GetChildAt(1);
            // stageName, expLabel and heroSoulLabel are GLabel rather than GTextField, so their
            // text is set through the label's title.
            stageName = (GLabel)GetChildAt(2);
            rewardsList = (GList)GetChildAt(4);
            attackButton = (GButton)GetChildAt(5);
            castleLvTxt = (GTextField)GetChildAt(9);
            backModelImg = (GLoader)GetChildAt(11);
            heroLevel = (GTextField)GetChildAt(13);
            heroName = (GTextField)GetChildAt(14);
            // heroModel and heroStarCom are bound as plain GComponent, so code filling them must
            // cast them or reach into their children.
            heroModel = (GComponent)GetChildAt(15);
            heroStarCom = (GComponent)GetChildAt(16);
            armyInfoBtn = (GButton)GetChildAt(17);
            expIcon = (GLabel)GetChildAt(21);
            expLabel = (GLabel)GetChildAt(22);
            heroSoulIcon = (GLabel)GetChildAt(23);
            heroSoulLabel = (GLabel)GetChildAt(24);
            heightGraph = (GGraph)GetChildAt(25);
            center = (GGroup)GetChildAt(26);
        }
    }
}
