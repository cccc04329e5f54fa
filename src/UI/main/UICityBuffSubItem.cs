/*
 * Renders one city boost row in one of two layouts chosen from the boost's class. Most boosts show
 * icon, name, description with an optional green value, an action button and a countdown bar that
 * TimeProgress keeps up to date. The vassal-title class instead shows the player's icon, the name
 * of the first vassal title and a list of attribute labels sized to fit its rows.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using config;
using manager;
using nornera.proto;
using data;

namespace UI.main
{
	public class UICityBuffSubItem : GComponent
	{
		public Controller itemState;
		public Controller buttonState;
		public GLabel buffIcon;
		public GTextField buffName;
		public GTextField buffDesc;
		public GProgressBar timePb;
		public GButton goBtn;
		public GButton detailButton;

		public GGroup goods;
		public GLabel playerIcon;
		public GTextField officerName;
		public GList buffList;
		public GLabel vassalTitleIcon;
		public GGroup vassalTitle;

		public const string URL = "ui://cw6b9otjczuu3e";

		public BoostData boostData;
		/// <summary>
		/// Set in Init and used again in TimeProgress to decide whether an expired boost triggers a
		/// refresh of the whole buff view.
		/// </summary>
		private BoostClass whichBuff;

		public static UICityBuffSubItem CreateInstance()
		{
			// load package
			UIManager.Inst.AddPackage(typeof(UICityBuffSubItem).Namespace);
			return (UICityBuffSubItem)UIPackage.CreateObject("main", "CityBuffSubItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			itemState = GetControllerAt(0);
			buttonState = GetControllerAt(1);
			buffIcon = (GLabel)this.GetChildAt(1);
			buffName = (GTextField)this.GetChildAt(2);
			buffDesc = (GTextField)this.GetChildAt(3);
			timePb = (GProgressBar)this.GetChildAt(4);
			goBtn = (GButton)this.GetChildAt(5);
			detailButton = (GButton)this.GetChildAt(6);

			goods = (GGroup)this.GetChildAt(7);
			playerIcon = (GLabel)this.GetChildAt(9);
			officerName = (GTextField)this.GetChildAt(10);
			buffList = (GList)this.GetChildAt(11);

			vassalTitleIcon = (GLabel)this.GetChildAt(12);
			vassalTitle = (GGroup)this.GetChildAt(13);
		}

		public void Init(BoostData boostData)
		{
			this.boostData = boostData;
			whichBuff = CityBuffView.WhichBuff(boostData.BoostId);
			// The itemState page names must match the lower-cased BoostClass names.
			itemState.SetSelectedPage(whichBuff.ToString().ToLower());
			if (whichBuff != BoostClass.VASSAL_TITLE)
			{
				(buffIcon as UIGoodsIcon).InitWithCityBoost(boostData.Icon);
				UIUitls.Set(buffName, boostData.Name);
				if (boostData.Value.Equals(string.Empty))
				{
					UIUitls.Set(buffDesc, boostData.Desc);
				}else
				{
					UIUitls.Set(buffDesc, boostData.Desc + ": [color=#00CC66]" + boostData.Value + "[/color]");
				}

				// Kingdom boosts other than Fury leave buttonState on whatever page it already
				// had.
				if (boostData.BoostId == Config.Inst.CityBoostIds.FuryId)
				{
					buttonState.SetSelectedPage("info");
				}
				else if(whichBuff != BoostClass.KINGDOM)
				{
					buttonState.SetSelectedPage("go");
				}

				TimeProgress();
			}else
			{
				SetVassalTitle();
			}
		}
		private void SetVassalTitle()
		{
			(vassalTitleIcon as UIGoodsIcon).InitWithCityBoost(boostData.Icon);
			(playerIcon as UIPlayerIcon).InitSelf();
			// Only the first title in the list is named; with none, the officer name keeps its
			// previous text.
			if(Data.Inst.UserVassalTitles != null && Data.Inst.UserVassalTitles.Count > 0)
			{
				var curTitle = Data.Inst.UserVassalTitles[0];
				UIUitls.Set(officerName, Config.Inst.VassalTitleHash[curTitle.tid].Name);
			}

			List<BuffData> buffDataList = CityBuffView._getVassalTitleBuffs();
			int len = buffDataList == null ? 0 : buffDataList.Count;
			float sumHeight = 0f;
			UIUitls.SetList(buffList, (int index, GObject item)=>
			{
				BuffData buff = buffDataList[index];
				var commonAttr = item as components.UICommonAttrLabel;
				commonAttr.SetLabelFontSize(18);
				commonAttr.SetValueLabelFontSize(20);
				commonAttr.InitWithAttr( buff.buffId, float.Parse(buff.value), string.Empty, string.Empty);
				// Row heights are added inside the renderer, so the sizing after numItems relies
				// on the renderer having run for every row.
				sumHeight += commonAttr.actualHeight;
			}, null);
			buffList.numItems = len;
			// Three rows 30 high with a line gap of 5 give 90 + 10 = 100; the result is then
			// raised to the list's minHeight if smaller, which also covers the empty case where
			// the gap term is negative.
			sumHeight += (len - 1) * buffList.lineGap;
			sumHeight = Mathf.Max(buffList.minHeight, sumHeight);
			buffList.SetSize(buffList.width, sumHeight);	
		}

		public void TimeProgress()
		{
			if (boostData.EndTime > GameUtils.NowUTC())
			{
				timePb.visible = true;
				int leftTime = boostData.EndTime - GameUtils.NowUTC();
				int totalTime = boostData.EndTime - boostData.StartTime;

				// Value is elapsed percent; a boost running from 1000 to 1600 checked at 1300 has
				// 300 left of 600 and shows 50.
				timePb.value = 100 * (totalTime - leftTime) * 1.0f / totalTime;

				GTextField label = timePb.GetChild("value").asTextField;
				UIUitls.Set(label, GameUtils.FormatLeftTime(leftTime));
			}else
			{
				// Zeroing EndTime marks the boost as expired, so UICityBuffItem.TimeProgress stops
				// ticking it, and the description drops the value suffix Init added.
				boostData.EndTime = 0;
				timePb.visible = false;
				UIUitls.Set(buffDesc, boostData.Desc);
				if(whichBuff == BoostClass.KINGDOM)
				{
					var cityBuffView = UIManager.Inst.GetOpenedView<CityBuffView>();
					if (cityBuffView != null)
					{
						cityBuffView._refreshBuffData();
					}
				}		
			}
		}
	}
}
