/*
 * Typed view of the altar Epitaph panel, with a controller, a list, two buttons, an empty-state
 * label and a center group. CreateInstance adds the package and creates it by name, and the cast
 * needs altarBinder to have mapped URL to this class.
 */
using FairyGUI;
using manager;
namespace UI.altar
{
    public class UIEpitaph : GComponent
    {
        public Controller killButtonControl;
        public GButton closeButton;
        public GList list;
        public GButton killButton;
        public GButton killedByButton;
        public GLabel emptyTip;
        public GGroup center;
        public const string URL = "ui://xlk5z2alrpqg3";

        public static UIEpitaph CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIEpitaph).Namespace);
            return (UIEpitaph)UIPackage.CreateObject("altar", "Epitaph");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // The base call must come first, because it creates the controllers and children that
            // the lookups below read.
            base.ConstructFromXML(xml);

            this.killButtonControl = this.GetControllerAt(0);
            this.closeButton = (GButton)this.GetChildAt(1);
            this.list = (GList)this.GetChildAt(2);
            this.killButton = (GButton)this.GetChildAt(3);
            this.killedByButton = (GButton)this.GetChildAt(4);
            this.emptyTip = (GLabel)this.GetChildAt(5);
            this.center = (GGroup)this.GetChildAt(6);
        }
    }
}
