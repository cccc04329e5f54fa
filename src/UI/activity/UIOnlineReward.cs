/*
 * Builds the "OnlineReward" component of the "activity" package and binds, by index, its first
 * controller, nine of its children and its first two transitions for callers to drive.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIOnlineReward : GComponent	{
		public Controller state;
		public GButton closeButton;
		public GTextField tipTxt;
		public GButton claimButton;
		public GButton okButton;
		public GTextField timeTxt;
		public GLabel reward;
		public GTextField descTxt;
		public GTextField rewardNum;
		public GGroup nameGp;
		public Transition t0;
		public Transition t1;
		public const string URL = "ui://t5vm5jngh1pja";

		public static UIOnlineReward CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIOnlineReward).Namespace);
			return (UIOnlineReward)UIPackage.CreateObject("activity", "OnlineReward");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			state = GetControllerAt(0);
			// Children 0 to 3, 5 to 8, 13 and 14 are not bound. Each cast depends on the package
			// keeping this order.
			closeButton = (GButton)GetChildAt(4);
			tipTxt = (GTextField)GetChildAt(9);
			claimButton = (GButton)GetChildAt(10);
			okButton = (GButton)GetChildAt(11);
			timeTxt = (GTextField)GetChildAt(12);
			reward = (GLabel)GetChildAt(15);
			descTxt = (GTextField)GetChildAt(16);
			rewardNum = (GTextField)GetChildAt(17);
			nameGp = (GGroup)GetChildAt(18);
			// Transitions are indexed separately from children, so t0 and t1 follow the
			// component's transition list, not its child list.
			t0 = GetTransitionAt(0);
			t1 = GetTransitionAt(1);
		}
	}
}
