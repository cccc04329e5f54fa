/*
 * Wraps the guide GuideLayer component, binding its text position controller and sixteen children.
 * These are a mask layer, guide text and continue tip, circle and finger parts with two finger
 * text groups, a disable layer and a close button. CreateInstance loads the guide package and
 * creates the item, and ConstructFromXML then fills the fields by index.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIGuideLayer : GComponent
    {
        public Controller textPos;

        public const string URL = "ui://t0dks9v7gi6f5";
        public static UIGuideLayer CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIGuideLayer).Namespace);
			return (UIGuideLayer)UIPackage.CreateObject("guide", "GuideLayer");
}
        public UIGuideMask maskLayer;
        public GGraph guiderHolder;
        public GGraph guideTextArea;
        public GTextField guideText;
        public UIClickContinueTip continueTip;
        public GGraph circleSpineHolder;
        public GComponent circle;
        public GComponent finger;
        public GImage fingerTextBg;
        public GTextField fingerText;
        public GGroup fingerTextGroup;
        public GComponent disableLayer;
        public GButton closeButton;
        public GImage fingerTextBg2;
        public GTextField fingerTextDown;
        public GGroup fingerTextDownGroup;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			textPos = GetControllerAt(0);
			// maskLayer and continueTip are cast to UIGuideMask and UIClickContinueTip, which
			// guideBinder.BindAll registers. If BindAll has not run, these casts fail during
			// construction.
			maskLayer = (UIGuideMask)GetChildAt(0);
			guiderHolder = (GGraph)GetChildAt(1);
			guideTextArea = (GGraph)GetChildAt(3);
			guideText = (GTextField)GetChildAt(4);
			continueTip = (UIClickContinueTip)GetChildAt(5);
			circleSpineHolder = (GGraph)GetChildAt(7);
			circle = (GComponent)GetChildAt(8);
			finger = (GComponent)GetChildAt(9);
			// Children 7 to 17 are bound contiguously, so inserting a child among them shifts
			// every following binding.
			fingerTextBg = (GImage)GetChildAt(10);
			fingerText = (GTextField)GetChildAt(11);
			fingerTextGroup = (GGroup)GetChildAt(12);
			disableLayer = (GComponent)GetChildAt(13);
			closeButton = (GButton)GetChildAt(14);
			fingerTextBg2 = (GImage)GetChildAt(15);
			fingerTextDown = (GTextField)GetChildAt(16);
			fingerTextDownGroup = (GGroup)GetChildAt(17);
}
	}
}
