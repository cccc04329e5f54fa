/*
 * Wraps the guide ClickContinueTip component, binding its direction controller, its text label and
 * its first transition when FairyGUI constructs it.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIClickContinueTip : GComponent
    {
        public Controller direction;
        public Transition t0;

        public const string URL = "ui://t0dks9v7g7lvl";
        public static UIClickContinueTip CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIClickContinueTip).Namespace);
			return (UIClickContinueTip)UIPackage.CreateObject("guide", "ClickContinueTip");
}
        public GTextField label;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			direction = GetControllerAt(0);
			// Both the label and the transition use index 0, because children and transitions are
			// separate lists.
			label = (GTextField)GetChildAt(0);
			t0 = GetTransitionAt(0);
}
	}
}
