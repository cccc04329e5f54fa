/*
 * A button for one soldier type of a barracks, showing its current count and, while a recruit
 * queue exists for that type, a training bar with the time left. InitWithType stores the type and
 * building and sets the icon. UpdateCount and UpdateQueue then read from BarracksCommon, and
 * UpdateQueue picks the controller page that TimeProgress checks before drawing.
 */
using System;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;
using nornera.proto;

namespace UI.military
{
	public class UIArmyItem : GButton
	{
		public Controller recuitState;
		public GLabel count;
		public GProgressBar recruitPb;
		public const string URL = "ui://czyl5vwewblqq";

		public int buildingId;
		public string type; //兵种

		//召唤队列
		SoldierRecruit soldierRecruit;

		public static UIArmyItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UIArmyItem).Namespace);
			return (UIArmyItem)UIPackage.CreateObject("military", "ArmyItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// This uses the controller at index 1.
			recuitState = this.GetControllerAt(1);
			count = (GLabel)this.GetChildAt(4);
			recruitPb = (GProgressBar)this.GetChildAt(5);
		}

		//根据type初始化itemUI
		public void InitWithType(string type, int buildingId)
		{
			this.buildingId = buildingId;
			this.type = type;
			(GetChild("icon") as UISoldierIcon).InitWithType(type);
		}

		public void UpdateCount()
		{
			UIUitls.Set(count, BarracksCommon.Inst.GetSoldierCountByType(type));
		}

		public void UpdateQueue()
		{
			//召唤队列
			soldierRecruit = BarracksCommon.Inst.SoldierRecruitByType(buildingId, type);
			ControlPbShow();
		}

		private void ControlPbShow()
		{
			if (soldierRecruit != null)
			{
				recuitState.selectedPage = "training";
				TimeProgress();
			}
			else
			{
				recuitState.selectedPage = "normal";
			}
		}

		public void TimeProgress()
		{
			// The page is "training" only when ControlPbShow found a non-null soldierRecruit,
			// which is what makes the dereference below hold.
			if (recuitState.selectedPage.Equals("training"))
			{
				// With stateStartTime 100, originalEndTime 400 and leftTime 60, the bar shows
				// 100*(300-60)/300 = 80. Overdue time is clamped to 0, so the bar shows 100.
				int totalTime = soldierRecruit.originalEndTime - soldierRecruit.stateStartTime;
				int leftTime = soldierRecruit.stateEndTime - GameUtils.NowUTC();
				if (leftTime <= 0)
				{
					leftTime = 0;
				}
				recruitPb.value = (float)(100 * (totalTime - leftTime)) / totalTime;
				recruitPb.GetChild("value").text = GameUtils.FormatLeftTime(leftTime);
			}
		}
	}
}
