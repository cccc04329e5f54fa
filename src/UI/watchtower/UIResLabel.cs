/*
 * Binds a resource row made of a name text, a value text and an icon label, looked up by child
 * indices 1 to 3 at construction. CreateInstance loads the watchtower package before creating the
 * row.
 */
namespace UI.watchtower
{
    using FairyGUI;

    public class UIResLabel : GComponent
    {
        public GTextField nameTxt;
        public GTextField value;
        public GLabel resIcon;
        public const string URL = "ui://nbvrqndks8bzt";

        public static UIResLabel CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.watchtower.UIResLabel).Namespace);
            return (UIResLabel) UIPackage.CreateObject("watchtower", "ResLabel");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.nameTxt = (GTextField) base.GetChildAt(1);
            this.value = (GTextField) base.GetChildAt(2);
            this.resIcon = (GLabel) base.GetChildAt(3);
        }
    }
}
