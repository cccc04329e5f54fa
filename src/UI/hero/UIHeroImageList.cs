/*
 * Binds the "HeroImageList" component of the "hero" package and exposes its single list child for
 * callers to fill; UIHeroDetail embeds one as heroList.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace UI.hero
{
    // Constructed by FairyGUI Editor.
    public class UIHeroImageList : GComponent
    {
        public FairyGUI.GList list;
        public const string URL = "ui://dko6z4f2vojf2i";

        public static UIHeroImageList CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIHeroImageList).Namespace);
            return (UIHeroImageList)UIPackage.CreateObject("hero", "HeroImageList");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Index 1, not 0: child 0 has no field here.
            list = (FairyGUI.GList)GetChildAt(1);
        }
    }
}
