/*
 * Binds the alliance name text and the player icon label of the mail package's "PlayerItem"
 * component by child index; it holds no logic beyond that binding.
 */
using FairyGUI;
using UI.components;
using nornera.proto;
using manager;

namespace UI.mail
{
    public class UIPlayerItem : GComponent
    {
        public GTextField allyName;
        public GLabel playerIcon;
        public const string URL = "ui://8r791umbjv9c3n";

        public UIPlayerItem()
        {
        }

        public static UIPlayerItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIPlayerItem).Namespace);
            return (UIPlayerItem)UIPackage.CreateObject("mail", "PlayerItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            allyName = (GTextField)GetChildAt(0);
            playerIcon = (GLabel)GetChildAt(1);
        }
    }
}
