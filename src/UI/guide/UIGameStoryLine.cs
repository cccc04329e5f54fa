/*
 * Wraps the guide GameStoryLine component, which has a who controller and two dialog sets, one
 * beside the hero component and one beside the dragon component. Each set has a text area, text
 * and continue tip. ConstructFromXML binds them all by index once FairyGUI builds the component.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIGameStoryLine : GComponent
    {
        public Controller who;

        public const string URL = "ui://t0dks9v7eehma";
        public static UIGameStoryLine CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIGameStoryLine).Namespace);
			return (UIGameStoryLine)UIPackage.CreateObject("guide", "GameStoryLine");
}
        public GGraph meDialogArea;
        public GTextField meDialog;
        public UIClickContinueTip meContinueTip;
        public GComponent hero;
        public GGraph dragonDialogArea;
        public GTextField dragonDialog;
        public UIClickContinueTip continueTip;
        public GComponent dragon;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			who = GetControllerAt(0);
			meDialogArea = (GGraph)GetChildAt(1);
			meDialog = (GTextField)GetChildAt(2);
			// Both continue tips are cast to UIClickContinueTip, so guideBinder.BindAll must have
			// run first.
			meContinueTip = (UIClickContinueTip)GetChildAt(3);
			hero = (GComponent)GetChildAt(5);
			dragonDialogArea = (GGraph)GetChildAt(7);
			dragonDialog = (GTextField)GetChildAt(8);
			continueTip = (UIClickContinueTip)GetChildAt(9);
			dragon = (GComponent)GetChildAt(11);
}
	}
}
