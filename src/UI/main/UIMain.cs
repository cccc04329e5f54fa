/*
 * Binds the main screen component to typed fields: four controllers; buttons for tower, boost,
 * shop, activity and five resources; nested custom components for queues, chat, guider, menus,
 * head info, diamonds and notices; and groups, masks and one transition. CreateInstance adds the
 * main package and creates the object. During that creation FairyGUI runs ConstructFromXML, which
 * calls the base first so that children, controllers and transitions exist before they are read by
 * index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.main
{
    public class UIMain : GComponent
    {
        public Controller background;
        public Controller alert;
        public Controller chatChannel;
        public Controller notch;
        public GButton testButton;
        public UIReliefSupply reliefSupply;
        public GButton towerBtn;
        public GButton boostButton;
        public UICircleQueueItem defaultBuildingQueue;
        public UICircleQueueItem extraBuildingQueue;
        public UIMainChatCom chatCom;
        public UIGuiderHead npcGuider;
        public UIButtonMainMenuSmall unionHelpBtn;
        public GButton activityBtn;
        public UITroopsBtn troopsButton;
        public UIBottomMenu menu;
        public UIButtonMainMenuSmall challengeBtn;
        public UISceneSwich sceneSwitchButton;
        public GGroup bottomGroup;
        public GButton shopBtn;
        public GGroup mainMenuGroup;
        public GButton foodButton;
        public GButton woodButton;
        public GButton rockButton;
        public GButton ironButton;
        public GButton crystalButton;
        public GGroup resGroup;
        public UIUserHeadInfo headInfo;
        public GGraph mask1;
        public UIMainDiamondLabel diamondLabel;
        public GGraph mask2;
        public UIScrollNotice gameNotice;
        public UIRecommendTask recommendTask;
        public Transition t0;
        public const string URL = "ui://cw6b9otjlym91";

        public static UIMain CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMain).Namespace);
            return (UIMain)UIPackage.CreateObject("main", "Main");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller indices are separate from child indices, so controller 0 and child 0 are
            // unrelated. Child 0 gets no field.
            background = this.GetControllerAt(0);
            alert = this.GetControllerAt(1);
            chatChannel = this.GetControllerAt(2);
            notch = this.GetControllerAt(3);
            testButton = (GButton)this.GetChildAt(1);
            // Each custom-type cast, such as UIReliefSupply or UICircleQueueItem, works only when
            // that child was created as that class. Both the child order and the child type must
            // match the layout.
            reliefSupply = (UIReliefSupply)this.GetChildAt(2);
            towerBtn = (GButton)this.GetChildAt(3);
            boostButton = (GButton)this.GetChildAt(4);
            defaultBuildingQueue = (UICircleQueueItem)this.GetChildAt(5);
            extraBuildingQueue = (UICircleQueueItem)this.GetChildAt(6);
            chatCom = (UIMainChatCom)this.GetChildAt(7);
            npcGuider = (UIGuiderHead)this.GetChildAt(8);
            unionHelpBtn = (UIButtonMainMenuSmall)this.GetChildAt(9);
            activityBtn = (GButton)this.GetChildAt(10);
            troopsButton = (UITroopsBtn)this.GetChildAt(11);
            menu = (UIBottomMenu)this.GetChildAt(12);
            challengeBtn = (UIButtonMainMenuSmall)this.GetChildAt(13);
            // Child 14 is skipped here, and 24 to 28 and 31 are skipped later, so the indices
            // jump. Inserting a child in the layout before any of these shifts every later index.
            sceneSwitchButton = (UISceneSwich)this.GetChildAt(15);
            bottomGroup = (GGroup)this.GetChildAt(16);
            shopBtn = (GButton)this.GetChildAt(17);
            mainMenuGroup = (GGroup)this.GetChildAt(18);
            foodButton = (GButton)this.GetChildAt(19);
            woodButton = (GButton)this.GetChildAt(20);
            rockButton = (GButton)this.GetChildAt(21);
            ironButton = (GButton)this.GetChildAt(22);
            crystalButton = (GButton)this.GetChildAt(23);
            resGroup = (GGroup)this.GetChildAt(29);
            headInfo = (UIUserHeadInfo)this.GetChildAt(30);
            mask1 = (GGraph)this.GetChildAt(32);
            diamondLabel = (UIMainDiamondLabel)this.GetChildAt(33);
            mask2 = (GGraph)this.GetChildAt(34);
            gameNotice = (UIScrollNotice)this.GetChildAt(35);
            recommendTask = (UIRecommendTask)this.GetChildAt(36);
            // The single transition is read by its own index 0, which exists only after the base
            // has parsed the transitions.
            t0 = this.GetTransitionAt(0);
        }
    }
}
