/*
 * Binds the enemy-alert window: a background, the alert list, an empty-state label, close and
 * filter buttons, and a centring group. Each is taken by child position when FairyGUI constructs
 * the component.
 */
namespace UI.watchtower
{
    using FairyGUI;

    public class UIEnemyAlert : GComponent
    {
        public GLabel backImg;
        public GList alertList;
        public GLabel emptyCom;
        public GButton closeButton;
        public GButton filterButton;
        public GGroup center;
        public const string URL = "ui://nbvrqndkrh9u0";

        public static UIEnemyAlert CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.watchtower.UIEnemyAlert).Namespace);
            return (UIEnemyAlert) UIPackage.CreateObject("watchtower", "EnemyAlert");
        }

        /// <summary>
        /// Indices 2 to 7 must match the package child order; children 0 and 1 get no field.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.backImg = (GLabel) base.GetChildAt(2);
            this.alertList = (GList) base.GetChildAt(3);
            this.emptyCom = (GLabel) base.GetChildAt(4);
            this.closeButton = (GButton) base.GetChildAt(5);
            this.filterButton = (GButton) base.GetChildAt(6);
            this.center = (GGroup) base.GetChildAt(7);
        }
    }
}
