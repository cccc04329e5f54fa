/*
 * Binds the ScoutUnionCastleContent component to typed fields. It has a list each for reinforcing
 * soldiers and players, each with a tip text and a group, plus a dragon item and its tip, and one
 * controller per section. The fields are set only by ConstructFromXML, so read them only after the
 * instance is built.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace UI.mail
{
    public class UIScoutUnionCastleContent : GComponent
    {
        public Controller reinforceSoldierState;
        public Controller reinforcePlayerState;
        public Controller dragonState;
        public GList reinforceSoldierList;
        public GTextField reinforceSoldierTip;
        public GGroup reinforceSoldierGp;
        public GList reinforcePlayerList;
        public GTextField reinforcePlayerTip;
        public GGroup reinforcePlayerGp;
        public UIDragonItem dragonItem;
        public GTextField dragonTip;
        public const string URL = "ui://8r791umbvi473t";

        public UIScoutUnionCastleContent()
        {
        }

        public static UIScoutUnionCastleContent CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIScoutUnionCastleContent).Namespace);
            return (UIScoutUnionCastleContent) UIPackage.CreateObject("mail", "ScoutUnionCastleContent");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.reinforceSoldierState = this.GetControllerAt(0);
            this.reinforcePlayerState = this.GetControllerAt(1);
            this.dragonState = this.GetControllerAt(2);
            // Indexes follow the editor's child order. Children 0, 1, 6, 7, 11 and 12 are not
            // bound, and no group field is taken for the dragon section.
            this.reinforceSoldierList = (GList) this.GetChildAt(2);
            this.reinforceSoldierTip = (GTextField) this.GetChildAt(3);
            this.reinforceSoldierGp = (GGroup) this.GetChildAt(4);
            this.reinforcePlayerList = (GList) this.GetChildAt(5);
            this.reinforcePlayerTip = (GTextField) this.GetChildAt(8);
            this.reinforcePlayerGp = (GGroup) this.GetChildAt(9);
            this.dragonItem = (UIDragonItem) this.GetChildAt(10);
            this.dragonTip = (GTextField) this.GetChildAt(13);
        }
    }
}
