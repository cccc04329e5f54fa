/*
 * Binds the three children of the mail package's "MonsterItem" label, an icon label and two text
 * fields, to fields by child index; it sets no data itself.
 */
using FairyGUI;
using UI.components;
using nornera.proto;
using manager;

namespace UI.mail
{
    public class UIMonsterItem : GLabel
    {
        public GLabel monsterIcon;
        public GTextField nameTxt;
        public GTextField value;
        public const string URL = "ui://8r791umbvech3e";

        public UIMonsterItem()
        {
        }

        public static UIMonsterItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMonsterItem).Namespace);
            return (UIMonsterItem)UIPackage.CreateObject("mail", "MonsterItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Indexes follow child order in the package layout.
            monsterIcon = (GLabel)GetChildAt(0);
            nameTxt = (GTextField)GetChildAt(1);
            value = (GTextField)GetChildAt(2);
        }
    }
}
