/*
 * A button for a recommended task. It binds a state controller, a text field, two buttons, an
 * image and its first transition by index, and CreateInstance registers the package first.
 */
#define UNITY_4_6

using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIRecommendTask : GButton
	{
		public Controller stateControl;
		public GTextField taskTxt;
		public GButton claimBtn;
		public GButton goBtn;
		public GImage rightFlag;
		public Transition t0;
		public const string URL = "ui://cw6b9otjqt2t5h";

		public UIRecommendTask()
		{
		}
		public static UIRecommendTask CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRecommendTask).Namespace);
			return (UIRecommendTask)(UIPackage.CreateObject("main", "RecommendTask"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);
			
			stateControl = GetControllerAt(0);
			taskTxt = (GTextField)GetChildAt(1);
			// Children 2 and 3 are not bound, so claimBtn and goBtn sit at indexes 4 and 5.
			claimBtn = (GButton)GetChildAt(4);
			goBtn = (GButton)GetChildAt(5);
			rightFlag = (GImage)GetChildAt(6);
			// Transitions have their own index list, separate from children and controllers.
			t0 = GetTransitionAt(0);
		}
	}
}
