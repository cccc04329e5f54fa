/*
 * Binds the sections of a city scout report from the mail package's "ScoutCityContent" component.
 * Each section (resources, city soldiers, reinforcing soldiers, wall, reinforcing players, dragon,
 * wounded soldiers, buffs) has a controller that switches its state, and most also have a list, a
 * tip text and a group. ConstructFromXML fills all these fields by index once the component is
 * built; filling the lists and choosing controller pages is left to callers.
 */
using FairyGUI;
using manager;

namespace UI.mail
{
    public class UIScoutCityContent : GComponent
    {
        public Controller citySoldierState;
        public Controller reinforceSoldierState;
        public Controller wallState;
        public Controller reinforcePlayerState;
        public Controller woundSoldierState;
        public Controller buffState;
        public Controller resState;
        public Controller dragonState;
        public GList resList;
        public GTextField resTip;
        public GList soldierList;
        public GTextField citySoldierTip;
        public GGroup soldierGp;
        public GList reinforceSoldierList;
        public GTextField reinforceSoldierTip;
        public GGroup reinforceSoldierGp;
        public UIWallItem wall;
        public GTextField wallTip;
        public GList reinforcePlayerList;
        public GTextField reinforcePlayerTip;
        public GGroup reinforcePlayerGp;
        public UIDragonItem dragonItem;
        public GTextField dragonTip;
        public GList woundSoldierList;
        public GTextField woundSoldierTip;
        public GGroup woundSoldierGp;
        public GList bufferList;
        public GTextField buffTip;
        public GGroup buffGp;
        public const string URL = "ui://8r791umben5z13";

        public UIScoutCityContent()
        {
        }

        public static UIScoutCityContent CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIScoutCityContent).Namespace);
            return (UIScoutCityContent)UIPackage.CreateObject("mail", "ScoutCityContent");
        }

        /// <summary>
        /// Controllers 0 to 7 map one per section in the order listed; child indexes skip
        /// decorative children of the layout.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            citySoldierState = GetControllerAt(0);
            reinforceSoldierState = GetControllerAt(1);
            wallState = GetControllerAt(2);
            reinforcePlayerState = GetControllerAt(3);
            woundSoldierState = GetControllerAt(4);
            buffState = GetControllerAt(5);
            resState = GetControllerAt(6);
            dragonState = GetControllerAt(7);
            // Each list is followed by its tip and, where one exists, its group, matching the
            // order of the children in the layout.
            resList = (GList)GetChildAt(2);
            resTip = (GTextField)GetChildAt(3);
            soldierList = (GList)GetChildAt(4);
            citySoldierTip = (GTextField)GetChildAt(7);
            soldierGp = (GGroup)GetChildAt(8);
            reinforceSoldierList = (GList)GetChildAt(11);
            reinforceSoldierTip = (GTextField)GetChildAt(12);
            reinforceSoldierGp = (GGroup)GetChildAt(13);
            wall = (UIWallItem)GetChildAt(16);
            wallTip = (GTextField)GetChildAt(17);
            reinforcePlayerList = (GList)GetChildAt(19);
            reinforcePlayerTip = (GTextField)GetChildAt(22);
            reinforcePlayerGp = (GGroup)GetChildAt(23);
            dragonItem = (UIDragonItem)GetChildAt(24);
            dragonTip = (GTextField)GetChildAt(27);
            woundSoldierList = (GList)GetChildAt(31);
            woundSoldierTip = (GTextField)GetChildAt(32);
            woundSoldierGp = (GGroup)GetChildAt(33);
            bufferList = (GList)GetChildAt(34);
            buffTip = (GTextField)GetChildAt(37);
            buffGp = (GGroup)GetChildAt(38);
        }
    }
}
