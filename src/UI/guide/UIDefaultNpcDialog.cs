/*
 * Wraps the guide DefaultNpcDialog component, which holds an NPC holder graph, a dialog text area
 * and text, and a continue tip. ConstructFromXML binds them by child index.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using UI.guide;

namespace UI.guide
{
    public class UIDefaultNpcDialog : GComponent
    {

        public const string URL = "ui://t0dks9v7pqoo0";
        public static UIDefaultNpcDialog CreateInstance()
		{
		     manager.UIManager.Inst.AddPackage(typeof(UI.guide.UIDefaultNpcDialog).Namespace);
			return (UIDefaultNpcDialog)UIPackage.CreateObject("guide", "DefaultNpcDialog");
}
        public GGraph npcHolder;
        public GGraph dialogTxtArea;
        public GTextField dialogTxt;
        public UIClickContinueTip continueTip;
        public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			npcHolder = (GGraph)GetChildAt(0);
			dialogTxtArea = (GGraph)GetChildAt(2);
			dialogTxt = (GTextField)GetChildAt(3);
			// This cast needs UIClickContinueTip registered by guideBinder.BindAll before the
			// dialog is created.
			continueTip = (UIClickContinueTip)GetChildAt(4);
}
	}
}
