/*
 * Binds the parts of the mail package's "ScoutBarbarianContent" scout report: a reward item, wall
 * item and soldier list, their tip texts, a monster group and three controllers that switch the
 * reward, wall and monster sections. Only the bindings are made here; filling them is left to
 * callers.
 */
using config;
using FairyGUI;
using manager;
using nornera.proto;

namespace UI.mail
{
    public class UIScoutBarbarianContent : GComponent
    {
        public Controller rewardState;
        public Controller wallState;
        public Controller monsterState;
        public UIBarbaraingoodItem barbarainGood;
        public UIWallItem wall;
        public GTextField wallTip;
        public GList soldierList;
        public GTextField monsterTip;
        public GGroup monsterGp;
        public const string URL = "ui://8r791umbjk231u";

        public UIScoutBarbarianContent()
        {
        }

        public static UIScoutBarbarianContent CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIScoutBarbarianContent).Namespace);
            return (UIScoutBarbarianContent)UIPackage.CreateObject("mail", "ScoutBarbarianContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // The three controllers and the children are taken by index, so the indexes must match
            // the package layout order.
            rewardState = GetControllerAt(0);
            wallState = GetControllerAt(1);
            monsterState = GetControllerAt(2);
            barbarainGood = (UIBarbaraingoodItem)GetChildAt(3);
            wall = (UIWallItem)GetChildAt(6);
            wallTip = (GTextField)GetChildAt(7);
            soldierList = (GList)GetChildAt(11);
            monsterTip = (GTextField)GetChildAt(12);
            monsterGp = (GGroup)GetChildAt(13);
        }
    }
}
