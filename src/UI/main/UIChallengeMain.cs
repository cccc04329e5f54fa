/*
 * Binds the challenge main screen: background and notch controllers, progress texts, icon and
 * label pairs for experience, hero soul and crystal, collect and detail buttons, a claim red-dot
 * image and the claim group. No values are set here; code using this component fills and wires
 * them after ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIChallengeMain : GComponent
    {
        public Controller background;
        public Controller notch;
        public GButton closeButton;
        public GTextField progressLabel;
        public GTextField processNumberLabel;
        public GLabel expIcon;
        public GTextField expLabel;
        public GLabel heroSoulIcon;
        public GTextField heroSoulLabel;
        public GLabel crystalIcon;
        public GTextField crystalLabel;
        public GButton collectButton;
        public GButton detailButton;
        public GImage claimRedTip;
        public GGroup resClaimGroup;

        public const string URL = "ui://cw6b9otjqvx779";

        public UIChallengeMain() : base()
        {}

        public static UIChallengeMain CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChallengeMain).Namespace);
            return (UIChallengeMain)UIPackage.CreateObject("main", "ChallengeMain");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers are indexed separately from children, so controller 0 and child 0 are
            // different objects.
            background = GetControllerAt(0);
            notch = GetControllerAt(1);
            closeButton = (GButton)GetChildAt(1);
            progressLabel = (GTextField)GetChildAt(3);
            processNumberLabel = (GTextField)GetChildAt(4);
            // Each resource takes an icon and a label at consecutive indexes, with one unbound
            // child before each pair (6, 9, 12), matching the layout order.
            expIcon = (GLabel)GetChildAt(7);
            expLabel = (GTextField)GetChildAt(8);
            heroSoulIcon = (GLabel)GetChildAt(10);
            heroSoulLabel = (GTextField)GetChildAt(11);
            crystalIcon = (GLabel)GetChildAt(13);
            crystalLabel = (GTextField)GetChildAt(14);
            collectButton = (GButton)GetChildAt(15);
            detailButton = (GButton)GetChildAt(16);
            claimRedTip = (GImage)GetChildAt(17);
            resClaimGroup = (GGroup)GetChildAt(18);
        }
    }
}
