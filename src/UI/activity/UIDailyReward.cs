/*
 * Builds the "DailyReward" component of the "activity" package and binds one controller and six
 * children by index: close and claim buttons, a reward list, a text field, a graph and a group.
 */
using FairyGUI;
using FairyGUI.Utils;
using data;
using config;
using manager;
using UnityEngine;

namespace UI.activity {
	public class UIDailyReward : GComponent	{
		public Controller claimState;
		public GButton closeButton;
		public GList rewardList;
		public GButton claimButton;
		public GTextField claimedTip;
		public GGraph npcHolder;
		public GGroup center;
		public const string URL = "ui://t5vm5jngh1pjc";

		public static UIDailyReward CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIDailyReward).Namespace);
			return (UIDailyReward)UIPackage.CreateObject("activity", "DailyReward");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 2 and 7 are not bound. Every cast assumes the package keeps its current
			// child order.
			claimState = GetControllerAt(0);
			closeButton = (GButton)GetChildAt(1);
			rewardList = (GList)GetChildAt(3);
			claimButton = (GButton)GetChildAt(4);
			claimedTip = (GTextField)GetChildAt(5);
			npcHolder = (GGraph)GetChildAt(6);
			center = (GGroup)GetChildAt(8);
		}
	}
}
