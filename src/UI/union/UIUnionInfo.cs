/*
 * Gives the UnionInfo component of the union package a typed class. CreateInstance builds it
 * through FairyGUI, and BindAll's mapping makes FairyGUI call ConstructFromXML. That method caches
 * two controllers and the children the code uses, each by its position, so callers can fill in the
 * union's name, counts, flag and buttons.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;
 
namespace UI.union{
    public class UIUnionInfo : GComponent
    {
		public Controller editState;
		public Controller applyLimit;
		public GButton closeButton;
		public GTextField unionNameLabel;
		public GTextField memberLabel;
		public GTextField languageLabel;
		public GTextField powerLabel;
		public GTextField leaderNameLabel;
		public GLabel flagIcon;
		public GButton translateButton;
		public UIHomeButton diplomacyButton;
		public UIHomeButton memberButton;
		public UIHomeButton applyButton;
		public GTextField giftLvTxt;
		public GTextField unionCastleLevel;
		public GButton contactChiefButton;
		public UIBillBoardItem introInput;
		public GLoader noticeIcon;
		public GGroup center;
		/// <summary>
		/// Equals the key registered for UIUnionInfo in unionBinder.BindAll.
		/// </summary>
		public const string URL = "ui://ndxf9vu1jhy8a";

        public static UIUnionInfo CreateInstance()
        {
			manager.UIManager.Inst.AddPackage(typeof(UIUnionInfo).Namespace);
            return (UIUnionInfo)UIPackage.CreateObject("union", "UnionInfo");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // editState is controller 0 and applyLimit is controller 1; swapping them in the
            // package would swap their meaning here without any error.
            editState = GetControllerAt(0);
            applyLimit = GetControllerAt(1);
            // Children 0, 2, 8 and 10 to 14 have no field. A type mismatch at any listed index
            // throws on the cast.
            closeButton = (GButton)GetChildAt(1);
            unionNameLabel = (GTextField)GetChildAt(3);
            memberLabel = (GTextField)GetChildAt(4);
            languageLabel = (GTextField)GetChildAt(5);
            powerLabel = (GTextField)GetChildAt(6);
            leaderNameLabel = (GTextField)GetChildAt(7);
            flagIcon = (GLabel)GetChildAt(9);
            translateButton = (GButton)GetChildAt(15);
            diplomacyButton = (UIHomeButton)GetChildAt(16);
            memberButton = (UIHomeButton)GetChildAt(17);
            applyButton = (UIHomeButton)GetChildAt(18);
            giftLvTxt = (GTextField)GetChildAt(21);
            unionCastleLevel = (GTextField)GetChildAt(23);
            contactChiefButton = (GButton)GetChildAt(24);
            // introInput is a UIBillBoardItem, which casts only because BindAll registers that
            // type.
            introInput = (UIBillBoardItem)GetChildAt(25);
            noticeIcon = (GLoader)GetChildAt(26);
            center = (GGroup)GetChildAt(28);
        }
    }
}
