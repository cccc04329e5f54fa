/*
 * Binds a sign shown above a castle, exposing only the loader at child index 1, whose url can be
 * set to change the icon.
 */
namespace UI.world
{
    using FairyGUI;

    public class UICastleTopSign : GComponent
    {
        public GLoader signIcon;
        public const string URL = "ui://i60idwkivngrpw25";

        public static UICastleTopSign CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UI.world.UICastleTopSign).Namespace);
            return (UICastleTopSign) UIPackage.CreateObject("world", "CastleTopSign");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.signIcon = (GLoader) base.GetChildAt(1);
        }
    }
}
