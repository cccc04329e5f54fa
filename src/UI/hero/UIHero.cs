/*
 * Wraps the hero package's Hero component. After FairyGUI constructs it, the close button, hero
 * list and centre group are bound by child index. CreateInstance loads the hero package before
 * creating the item.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.hero;

namespace UI.hero
{
    public class UIHero : GComponent
    {

        public const string URL = "ui://dko6z4f2u06we";
        public static UIHero CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.hero.UIHero).Namespace);
			return (UIHero)UIPackage.CreateObject("hero", "Hero");
}
        public GButton closeButton;
        public GList heroList;
        public GGroup center;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(2);
			heroList = (GList)GetChildAt(4);
			center = (GGroup)GetChildAt(5);
}
	}
}
