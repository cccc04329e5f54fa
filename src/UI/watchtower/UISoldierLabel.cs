/*
 * Binds a soldier row: a divider image, an icon, a title and a value, taken from children 0 to 3
 * in order during ConstructFromXML. CreateInstance adds the watchtower package first so that
 * CreateObject can find SoldierLabel.
 */
namespace UI.watchtower
{
    using FairyGUI;

    public class UISoldierLabel : GComponent
    {
        public GImage line;
        public GLabel soldierIcon;
        public GTextField title;
        public GTextField value;
        public const string URL = "ui://nbvrqndks8bzr";

        public static UISoldierLabel CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.watchtower.UISoldierLabel).Namespace);
            return (UISoldierLabel) UIPackage.CreateObject("watchtower", "SoldierLabel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.line = (GImage) base.GetChildAt(0);
            this.soldierIcon = (GLabel) base.GetChildAt(1);
            this.title = (GTextField) base.GetChildAt(2);
            this.value = (GTextField) base.GetChildAt(3);
        }
    }
}
