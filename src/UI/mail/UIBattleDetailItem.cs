/*
 * Binds one row of the battle detail list. UIBattleDetailContent's renderer fills these rows with
 * either a soldier or a monster icon and three formatted counts.
 */
namespace UI.mail
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class UIBattleDetailItem : GComponent
    {
        /// <summary>
        /// Page 0 shows the soldier icon and the "monster" page shows the monster icon. Only the
        /// icon matching the selected page is initialised by the renderer.
        /// </summary>
        public Controller typeState;
        public GTextField survivalNum;
        public GTextField InjuredNum;
        /// <summary>
        /// Holds the death count, which the renderer computes from the original, surviving and
        /// wounded figures.
        /// </summary>
        public GTextField deathNum;
        public GLabel soldierIcon;
        public GLabel monsterIcon;
        public const string URL = "ui://8r791umben5z1m";

        public static UIBattleDetailItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIBattleDetailItem).Namespace);
            return (UIBattleDetailItem) UIPackage.CreateObject("mail", "BattleDetailItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The children are cast by position, so indices 1 to 5 must keep this order in the
            // package layout.
            base.ConstructFromXML(xml);
            this.typeState = base.GetControllerAt(0);
            this.survivalNum = (GTextField) base.GetChildAt(1);
            this.InjuredNum = (GTextField) base.GetChildAt(2);
            this.deathNum = (GTextField) base.GetChildAt(3);
            this.soldierIcon = (GLabel) base.GetChildAt(4);
            this.monsterIcon = (GLabel) base.GetChildAt(5);
        }
    }
}
