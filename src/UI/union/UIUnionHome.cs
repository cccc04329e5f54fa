/*
 * Gives the UnionHome component of the union package a typed class, with a public field for each
 * of its controllers and the children the code uses. CreateInstance passes the namespace to
 * UIManager.AddPackage, then asks FairyGUI to build "UnionHome". Because unionBinder.BindAll maps
 * this URL to this class, FairyGUI creates a UIUnionHome and calls ConstructFromXML. That method
 * lets the base class build the children, then stores each one in a field by its position, so
 * callers can reach labels, buttons and controllers by name.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionHome : GComponent
    {
		/// <summary>
		/// Controllers and children are numbered separately, so controller 0 and child 0 are
		/// unrelated. These three fields hold controllers 0, 1 and 2 in the order the package
		/// defines them.
		/// </summary>
		public Controller baseState;
		public Controller tabControl;
		public Controller editState;
		public GButton infoButton;
		public GButton helpButton;
		public GButton speedHelpButton;
		public GButton transportButton;
		public GButton reinforceButton;
		public GLabel backImg;
		public GButton closeButton;
		public GTextField unionNameLabel;
		public GTextField memberLabel;
		public GTextField languageLabel;
		public GTextField powerLabel;
		public GTextField leaderNameLabel;
		public GLabel flagIcon;
		public GButton messageButton;
		public UIButtonGreenForUnionInfo baseBtn;
		public GTextField baseLevelLabel;
		public GButton translateButton;
		public UIHomeButton giftButton;
		public UIHomeButton diplomacyButton;
		public UIHomeButton taskButton;
		public UIHomeButton technologyButton;
		public UIHomeButton battleButton;
		public UIHomeButton memberButton;
		public UIHomeButton manageButton;
		public GTextField basePosLabel;
		public GTextField baseLeftTimeLabel;
		public GGroup baseStateGp;
		public GButton destroyBaseBtn;
		public UIBillBoardItem billBoard;
		public GLoader noticeIcon;
		public UIHomeButton2 shopButton;
		public GGroup center;
		/// <summary>
		/// Equals the key registered for UIUnionHome in unionBinder.BindAll; the two must stay
		/// identical.
		/// </summary>
		public const string URL = "ui://ndxf9vu1l2cq3";

        public static UIUnionHome CreateInstance()
        {
			// typeof(UIUnionHome).Namespace evaluates to "UI.union", so every class in this
			// namespace passes the same string here.
			manager.UIManager.Inst.AddPackage(typeof(UIUnionHome).Namespace);
            // The cast works only if unionBinder.BindAll ran first. Without that binding FairyGUI
            // builds a plain GComponent, and this cast throws InvalidCastException.
            return (UIUnionHome)UIPackage.CreateObject("union", "UnionHome");
        }

        public override void ConstructFromXML(XML xml)
        {
            // Must come first: the base call creates the controllers and children that the lookups
            // below read.
            base.ConstructFromXML(xml);

            baseState = GetControllerAt(0);
            tabControl = GetControllerAt(1);
            editState = GetControllerAt(2);
            // Indices follow the component's child order. Gaps such as 0, 7, 9, 10 and 16 are
            // children with no field. A child of another type at an index makes its cast throw.
            infoButton = (GButton)GetChildAt(1);
            helpButton = (GButton)GetChildAt(2);
            speedHelpButton = (GButton)GetChildAt(3);
            transportButton = (GButton)GetChildAt(4);
            reinforceButton = (GButton)GetChildAt(5);
            backImg = (GLabel)GetChildAt(6);
            closeButton = (GButton)GetChildAt(8);
            unionNameLabel = (GTextField)GetChildAt(11);
            memberLabel = (GTextField)GetChildAt(12);
            languageLabel = (GTextField)GetChildAt(13);
            powerLabel = (GTextField)GetChildAt(14);
            leaderNameLabel = (GTextField)GetChildAt(15);
            flagIcon = (GLabel)GetChildAt(17);
            messageButton = (GButton)GetChildAt(18);
            // Casts to UIButtonGreenForUnionInfo, UIHomeButton, UIBillBoardItem and UIHomeButton2
            // succeed only because BindAll registers those types as well.
            baseBtn = (UIButtonGreenForUnionInfo)GetChildAt(22);
            baseLevelLabel = (GTextField)GetChildAt(23);
            translateButton = (GButton)GetChildAt(25);
            giftButton = (UIHomeButton)GetChildAt(26);
            diplomacyButton = (UIHomeButton)GetChildAt(27);
            taskButton = (UIHomeButton)GetChildAt(28);
            technologyButton = (UIHomeButton)GetChildAt(29);
            battleButton = (UIHomeButton)GetChildAt(30);
            memberButton = (UIHomeButton)GetChildAt(31);
            manageButton = (UIHomeButton)GetChildAt(32);
            basePosLabel = (GTextField)GetChildAt(34);
            baseLeftTimeLabel = (GTextField)GetChildAt(36);
            baseStateGp = (GGroup)GetChildAt(37);
            destroyBaseBtn = (GButton)GetChildAt(38);
            billBoard = (UIBillBoardItem)GetChildAt(39);
            noticeIcon = (GLoader)GetChildAt(40);
            shopButton = (UIHomeButton2)GetChildAt(41);
            center = (GGroup)GetChildAt(43);
        }
    }
}
