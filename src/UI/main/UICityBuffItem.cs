/*
 * Shows one category of city boosts as a titled list of UICityBuffSubItem rows. InitBoostType
 * fills the rows from CityBuffView's data for that category and sets what a tapped row opens.
 * TimeProgress ticks every row that still has an end time, and FindPointTarget scrolls to the row
 * for a given boost id.
 */
using FairyGUI;
using FairyGUI.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using nornera.proto;
using config;
using manager;
using data;

namespace UI.main
{
	public class UICityBuffItem : GComponent
	{
		public GTextField catTxt;
		public GList buffList;

		public const string URL = "ui://cw6b9otjqal81t";

		public static UICityBuffItem CreateInstance()
		{
			// load package
			UIManager.Inst.AddPackage(typeof(UICityBuffItem).Namespace);
			return (UICityBuffItem)UIPackage.CreateObject("main", "CityBuffItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			catTxt = (GTextField)this.GetChildAt(1);
			buffList = (GList)this.GetChildAt(2);
		}

		public void InitBoostType(string boostType)
		{
			UIUitls.Set(catTxt, Config.Inst.CityBoostCategoryHash[boostType].Title);

			// dataList is captured by the renderer and click closures below, so rows always index
			// into this list.
			List<BoostData> dataList = CityBuffView.GetBoostDataByType(boostType);
			UIUitls.SetList(buffList, (int index, GObject item) =>
			{
				UICityBuffSubItem subItem = item as UICityBuffSubItem;
				BoostData buffData = dataList[index];
				subItem.Init(buffData);
			}, (EventContext context) =>
			{
				UICityBuffSubItem subItem = context.data as UICityBuffSubItem;
				BoostData buffData = subItem.boostData;
				// Fury opens its own view with title and end time; other boosts open the goods
				// list only when CityBuffView does not count them as special, and special ones do
				// nothing on tap.
				if (buffData.BoostId.Equals(Config.Inst.CityBoostIds.FuryId))
				{
					Params param = new Params().Add("buffId", buffData.BoostId)
						.Add("title",buffData.Name).Add("endTime", buffData.EndTime);
					UIManager.Inst.OpenWindow<FuryBuffView>(param);
				}
				else if (!CityBuffView._isSpecialBuff(buffData.BoostId))
				{
					Params param = new Params().Add("buffId", buffData.BoostId)
						.Add("description", buffData.Desc).Add("endTime", buffData.EndTime);
					UIManager.Inst.OpenWindow<BuffGoodsListView>(param);
				}
			});
			int len = dataList.Count;
			// Rows are created once numItems is set, and the list is then sized to show all of
			// them.
			buffList.numItems = len;
			buffList.ResizeToFit(len);


			this.EnsureBoundsCorrect();
		}

		public UICityBuffSubItem FindPointTarget(string buff)
		{
			var list = buffList.GetChildren();
			// Only rows that currently exist as children are searched; the matching row is
			// scrolled into view, and null means no row has that boost id.
			for (int i = 0; i < list.Length; i++)
			{
				var child = list[i];
				var boost = child as UICityBuffSubItem;
				if (boost != null && boost.boostData.BoostId.Equals(buff))
				{
					buffList.ScrollToView(i);
					return boost;
				}
			}
			return null;
		}

		public void TimeProgress()
		{
			GObject[] childs = buffList.GetChildren();
			foreach(GObject item in childs)
			{
				UICityBuffSubItem subItem = (UICityBuffSubItem)item;
				// Expired rows have EndTime set to 0 by their own TimeProgress, so this skips them
				// afterwards.
				if (subItem.boostData.EndTime > 0)
				{
					subItem.TimeProgress();
				}
			}
		}
	}
}
