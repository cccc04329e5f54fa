/*
 * Binds the quality upgrade dialog, each child fetched by editor index in ConstructFromXML. It
 * holds a cost item icon and count, a title, a close button, the hero before and after, three
 * UIAttrChange rows, and detail and upgrade buttons.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIUpgradeQuality : GComponent
    {
        public FairyGUI.GLabel goodsIcon;
        public FairyGUI.GTextField goodsCount;
        public FairyGUI.GLabel titleLabel;
        public FairyGUI.GButton closeButton;
        public FairyGUI.GLabel originHero;
        public FairyGUI.GLabel targetHero;
        public UIAttrChange developAttr;
        public UIAttrChange assistAttr;
        public UIAttrChange militaryAttr;
        public FairyGUI.GButton detailButton;
        public FairyGUI.GButton upgradeButton;
        public FairyGUI.GGroup center;
        public const string URL = "ui://dko6z4f271zp27";

        public static UIUpgradeQuality CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIUpgradeQuality).Namespace);
            return (UIUpgradeQuality)UIPackage.CreateObject("hero", "UpgradeQuality");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 1 carry no field; binding starts at index 2.
            goodsIcon = (FairyGUI.GLabel)GetChildAt(2);
            goodsCount = (FairyGUI.GTextField)GetChildAt(3);
            titleLabel = (FairyGUI.GLabel)GetChildAt(4);
            closeButton = (FairyGUI.GButton)GetChildAt(5);
            originHero = (FairyGUI.GLabel)GetChildAt(6);
            targetHero = (FairyGUI.GLabel)GetChildAt(7);
            // Children 8 and 9 are skipped, so the three attribute-change rows are 10 to 12. They
            // must be registered UIAttrChange items, which heroBinder does, or the casts throw.
            developAttr = (UIAttrChange)GetChildAt(10);
            assistAttr = (UIAttrChange)GetChildAt(11);
            militaryAttr = (UIAttrChange)GetChildAt(12);
            detailButton = (FairyGUI.GButton)GetChildAt(13);
            upgradeButton = (FairyGUI.GButton)GetChildAt(14);
            center = (FairyGUI.GGroup)GetChildAt(15);
        }
    }
}
