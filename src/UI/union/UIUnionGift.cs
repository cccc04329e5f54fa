/*
 * Binds the controls of the union gift dialog: a VIP-state controller, the gift level and
 * experience bar, the big-gift name and icon, a gift list with an empty tip, the open-all and
 * delete-all buttons, and a daily limit label. It also fetches the component's two transitions.
 * The class holds no logic.
 */
using FairyGUI;

namespace UI.union
{
    public class UIUnionGift : FairyGUI.GComponent
    {
        public FairyGUI.Transition t0;
        public FairyGUI.Transition t1;
        public FairyGUI.Controller vipState;
        public FairyGUI.GButton detailButton;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GProgressBar giftExpPb;
        public FairyGUI.GTextField giftLevel;
        public FairyGUI.GButton deleteAllButton;
        public FairyGUI.GLabel imgBack;
        public FairyGUI.GTextField bigGiftname;
        public FairyGUI.GTextField scoreRatio;
        public FairyGUI.GLoader giftTip;
        public FairyGUI.GList giftList;
        public FairyGUI.GLoader bigGiftIcon;
        public FairyGUI.GLabel emptyTip;
        public FairyGUI.GButton openAllButton;
        public FairyGUI.GTextField dailyLimitLabel;
        public FairyGUI.GGroup center;

        public const string URL = "ui://ndxf9vu1e6fi1d";

        public static UIUnionGift CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUnionGift).Namespace);
            return (UIUnionGift)FairyGUI.UIPackage.CreateObject("union", "UnionGift");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller and children are taken by layout position, so the editor order must stay
            // in step with these indices.
            vipState = GetControllerAt(0);
            detailButton = (FairyGUI.GButton)GetChildAt(1);
            closeButton = (FairyGUI.GButton)GetChildAt(3);
            giftExpPb = (FairyGUI.GProgressBar)GetChildAt(5);
            giftLevel = (FairyGUI.GTextField)GetChildAt(6);
            deleteAllButton = (FairyGUI.GButton)GetChildAt(7);
            imgBack = (FairyGUI.GLabel)GetChildAt(9);
            bigGiftname = (FairyGUI.GTextField)GetChildAt(11);
            scoreRatio = (FairyGUI.GTextField)GetChildAt(16);
            giftTip = (FairyGUI.GLoader)GetChildAt(17);
            giftList = (FairyGUI.GList)GetChildAt(18);
            bigGiftIcon = (FairyGUI.GLoader)GetChildAt(19);
            emptyTip = (FairyGUI.GLabel)GetChildAt(20);
            openAllButton = (FairyGUI.GButton)GetChildAt(21);
            dailyLimitLabel = (FairyGUI.GTextField)GetChildAt(24);
            center = (FairyGUI.GGroup)GetChildAt(25);
            // Transitions are fetched by their index within the component; callers decide when to
            // play them.
            t0 = GetTransitionAt(0);
            t1 = GetTransitionAt(1);
        }
    }
}
