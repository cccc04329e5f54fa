/*
 * Binds the rally detail panel's controller, its initiator and target displays, its join and
 * cancel buttons, and its troop list and limit labels to fields when FairyGUI builds it. It holds
 * no behaviour of its own.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.mass
{
    public class UIRallyDetail : GComponent
    {
        public Controller owner;
        public GButton closeButton;
        public GLabel backImg;
        public GLabel enemyIcon;
        public GTextField enemyNameLabel;
        public GLabel enemyLocaltionLabel;
        public GLabel allyUserIcon;
        public GTextField initiateUsername;
        public GLabel allyLocaltionLabel;
        public GProgressBar rallyCountDownPb;
        public GButton cancelBtn;
        public GButton joinBtn;
        public GTextField taskStateLabel;
        public GTextField armyLimit;
        public GButton soldierStatisticBtn;
        public GTextField playerLimit;
        public GGroup playerLimitGp;
        public GList troopList;
        public GGroup center;
        public const string URL = "ui://acuy146acsay3";

        /// <summary>
        /// Adds the package keyed by this class's namespace, then creates RallyDetail from the mass
        /// package and casts it to this class.
        /// </summary>
        public static UIRallyDetail CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIRallyDetail).Namespace);
            return (UIRallyDetail)UIPackage.CreateObject("mass", "RallyDetail");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child positions follow the package layout, so these casts break if its order
            // changes. Unlisted indices, such as 0, 1 and 4 to 8, are not kept.
            owner = GetControllerAt(0);
            closeButton = (GButton)GetChildAt(2);
            backImg = (GLabel)GetChildAt(3);
            enemyIcon = (GLabel)GetChildAt(9);
            enemyNameLabel = (GTextField)GetChildAt(10);
            enemyLocaltionLabel = (GLabel)GetChildAt(11);
            allyUserIcon = (GLabel)GetChildAt(17);
            initiateUsername= (GTextField)GetChildAt(18);
            allyLocaltionLabel = (GLabel)GetChildAt(19);
            rallyCountDownPb = (GProgressBar)GetChildAt(20);
            cancelBtn = (GButton)GetChildAt(21);
            joinBtn = (GButton)GetChildAt(22);
            taskStateLabel = (GTextField)GetChildAt(23);
            armyLimit = (GTextField)GetChildAt(26);
            soldierStatisticBtn = (GButton)GetChildAt(27);
            playerLimit = (GTextField)GetChildAt(31);
            playerLimitGp = (GGroup)GetChildAt(32);
            troopList = (GList)GetChildAt(33);
            center = (GGroup)GetChildAt(34);
        }
    }
}
