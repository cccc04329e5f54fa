/*
 * Wraps the guide IntroduceMask component and binds its mask area graph at child 1. It has the
 * same shape as UIGuideMask but its own item URL, and UIIntroduceLayer uses it as its mask layer.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIIntroduceMask : GComponent
    {

        public const string URL = "ui://t0dks9v7gybtd";
        public static UIIntroduceMask CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIIntroduceMask).Namespace);
			return (UIIntroduceMask)UIPackage.CreateObject("guide", "IntroduceMask");
}
        public GGraph maskArea;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			maskArea = (GGraph)GetChildAt(1);
}
	}
}
