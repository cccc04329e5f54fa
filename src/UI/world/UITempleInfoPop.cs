/*
 * Builds a popup listing a temple's occupation stages from config. Init picks the "special" layout
 * for the capital temple and "normal" for any other. It then renders one row per
 * TempleOccupationTime entry and resizes the list so its height matches the row count.
 */
using System.Collections.Generic;

using nornera.proto;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using UnityEngine;
using config;

namespace UI.world
{
	public class UITempleInfoPop : GComponent
	{
		public Controller type;
		public GList occupyList;
		public const string URL = "ui://i60idwkibx6nw1g";

		public static UITempleInfoPop CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UITempleInfoPop).Namespace);
			return (UITempleInfoPop)UIPackage.CreateObject("world", "TempleInfoPop");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			type = GetControllerAt(0);
			occupyList = (GList)GetChildAt(5);
		}

		public void Init(string tid)
		{
			if (tid.Equals(Config.Inst.TempleIds.CapitalTempleId))
			{
				type.SetSelectedPage("special");
			}
			else
			{
				type.SetSelectedPage("normal");
			}

			List<TempleOccupationTime> templeOccupyList = Config.Inst.TempleOccupationTimeHashList[tid].Array;

			// The callback captures templeOccupyList and reads the entry at the row index, so the
			// row count set below must not exceed that list's length.
			UIUitls.SetList(occupyList, (index, item) =>
			{
				UITempleOccupyItem _item = item as UITempleOccupyItem;
				TempleOccupationTime _tempOccupyTime = templeOccupyList[index];
				// Each row shows the stage's BattleDuration through the stage text and its
				// OccupationTime as minutes.
				UIUitls.Set(_item.stageTxt, Locale.Text(LocaleKey.TempleInfo_occupyStage, _tempOccupyTime.BattleDuration));
				UIUitls.Set(_item.timeTxt, Locale.Text(LocaleKey.Common_minute, _tempOccupyTime.OccupationTime));
			});
			occupyList.numItems = templeOccupyList.Count;
			// Rows are taken as 42 pixels tall, so 3 stages size the list to 126.
			occupyList.SetSize(occupyList.width, templeOccupyList.Count * 42);
			// Recomputes the component's bounds after the list height changes, so the popup's size
			// follows the new content.
			EnsureBoundsCorrect();
		}
	}
}
