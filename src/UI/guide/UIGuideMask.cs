/*
 * Wraps the guide GuideMask component and binds its mask area graph, child 1, when FairyGUI
 * constructs it. UIGuideLayer holds one of these as its mask layer.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIGuideMask : GComponent
    {

        public const string URL = "ui://t0dks9v7fczk3";
        public static UIGuideMask CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIGuideMask).Namespace);
			return (UIGuideMask)UIPackage.CreateObject("guide", "GuideMask");
}
        public GGraph maskArea;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			maskArea = (GGraph)GetChildAt(1);
}
	}
}
