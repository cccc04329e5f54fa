/*
 * Binds the "HeroInfo" component by fetching each child by its editor index in ConstructFromXML.
 * It shows a title, a close button, an icon, a name, three UIHeroAttr panels and a skill list.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIHeroInfo : GComponent
    {
        public FairyGUI.GLabel titleLabel;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel heroIcon;
        public FairyGUI.GTextField nameLabel;
        public UIHeroAttr developAttr;
        public UIHeroAttr assistAttr;
        public UIHeroAttr battleAttr;
        public FairyGUI.GList skillList;
        public FairyGUI.GGroup center;
        public const string URL = "ui://dko6z4f2je8n2j";

        public static UIHeroInfo CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroInfo).Namespace);
            return (UIHeroInfo)UIPackage.CreateObject("hero", "HeroInfo");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            titleLabel = (FairyGUI.GLabel)GetChildAt(1);
            closeButton = (FairyGUI.GButton)GetChildAt(2);
            heroIcon = (FairyGUI.GLabel)GetChildAt(3);
            nameLabel = (FairyGUI.GTextField)GetChildAt(4);
            // Index 5 is skipped, so these three attribute panels are children 6 to 8. They must
            // be registered UIHeroAttr items or the casts throw.
            developAttr = (UIHeroAttr)GetChildAt(6);
            assistAttr = (UIHeroAttr)GetChildAt(7);
            battleAttr = (UIHeroAttr)GetChildAt(8);
            skillList = (FairyGUI.GList)GetChildAt(9);
            center = (FairyGUI.GGroup)GetChildAt(10);
        }
    }
}
