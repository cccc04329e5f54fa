/*
 * Wraps the guide IntroduceLayer component: an introduce mask, a dialog area and text, a continue
 * tip and a hero component. All of them are bound by child index in ConstructFromXML.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIIntroduceLayer : GComponent
    {

        public const string URL = "ui://t0dks9v7gybtc";
        public static UIIntroduceLayer CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIIntroduceLayer).Namespace);
			return (UIIntroduceLayer)UIPackage.CreateObject("guide", "IntroduceLayer");
}
        public UIIntroduceMask maskLayer;
        public GGraph meDialogArea;
        public GTextField meDialog;
        public UIClickContinueTip continueTip;
        public GComponent hero;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// The two custom casts, to UIIntroduceMask and UIClickContinueTip, rely on
			// guideBinder.BindAll having registered those URLs.
			maskLayer = (UIIntroduceMask)GetChildAt(0);
			meDialogArea = (GGraph)GetChildAt(2);
			meDialog = (GTextField)GetChildAt(3);
			continueTip = (UIClickContinueTip)GetChildAt(4);
			hero = (GComponent)GetChildAt(6);
}
	}
}
