/*
 * Binds a chat entry's rich-text message field and plain name text, built from the main package.
 */
using FairyGUI;
using FairyGUI.Utils;
using manager;

namespace UI.main
{
    public class UIChatComSubItem : GComponent
    {
        public GRichTextField msgLabel;
        public GTextField nameLabel;

        public const string URL = "ui://cw6b9otjgdpw3y";

        public UIChatComSubItem() : base()
        {}

        public static UIChatComSubItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIChatComSubItem).Namespace);
            return (UIChatComSubItem)UIPackage.CreateObject("main", "ChatComSubItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // msgLabel is a GRichTextField, so the message text can carry rich-text markup, while
            // the name stays plain text.
            msgLabel = (GRichTextField)GetChildAt(0);
            nameLabel = (GTextField)GetChildAt(1);
        }
    }
}
