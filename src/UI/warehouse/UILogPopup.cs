/*
 * Lists the treasure logs newest first: Init copies Data.Inst.TreasureLogs into a private list,
 * sorts it and sets the item count, and RenderLogListItem fills each row from that list by index,
 * so Init must run before any row renders.
 */
using System;
using System.Collections.Generic;
using data;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;

namespace UI.warehouse
{
	public class UILogPopup : GComponent
	{
		public GList logList;
		public GTextField noLogTip;
		public GGroup center;
		public const string URL = "ui://byuhdeubo5xne";

		private List<TreasureLog> tempLogList;

		public static UILogPopup CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UILogPopup).Namespace);
			return (UILogPopup)UIPackage.CreateObject("warehouse", "LogPopup");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			logList = (GList)GetChildAt(0);
			noLogTip = (GTextField)GetChildAt(1);
			center = (GGroup)GetChildAt(2);
		}

		public void Init()
		{
			UIUitls.SetList(logList, RenderLogListItem);
			tempLogList = new List<TreasureLog>();
			foreach (var item in Data.Inst.TreasureLogs)
			{
				tempLogList.Add(item);
			}
			// Negating the comparison sorts by time descending: times 5, 9, 7 become 9, 7, 5.
			tempLogList.Sort((TreasureLog a, TreasureLog b) =>
			{
				return -a.time.CompareTo(b.time);
			});

			int numItems = tempLogList.Count;
			logList.numItems = numItems;
			// The empty-list tip shows only when there are no logs.
			noLogTip.visible = numItems == 0;
		}

		void RenderLogListItem(int index, GObject obj)
		{
			UILogItem item = (UILogItem)obj;
			TreasureLog dataTreasureLog = tempLogList[index];
			item.InitWithData(dataTreasureLog);
		}
	}
}
