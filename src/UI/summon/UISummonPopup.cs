/*
 * Lists the heroes that normal and advanced summons can give. Init reads each probability table
 * from config, keeps ids present in HeroHash and drops repeats. It sorts the ids with
 * CustomHidStaticCompare, binds the result to norHeroList or advHeroList, and sizes each list to
 * its rows so the popup's bounds can be recomputed.
 */
using System.Collections.Generic;
using UI.components;
using UnityEngine;
using FairyGUI;
using System.Linq;

namespace UI.summon
{
	public class UISummonPopup: FairyGUI.GComponent
	{
		public FairyGUI.GList norHeroList;
		public FairyGUI.GList advHeroList;
		public const string URL = "ui://qf331dgidim8g";

		public static UISummonPopup CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UISummonPopup).Namespace);
			return ((UISummonPopup)(FairyGUI.UIPackage.CreateObject("summon", "SummonPopup")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.norHeroList = (FairyGUI.GList)(this.GetChildAt(1));
			this.advHeroList = (FairyGUI.GList)(this.GetChildAt(5));
		}

		public void Init()
		{
			// The dictionary serves only as a set of ids; every value is true.
			var normalHidDict = new System.Collections.Generic.Dictionary<string, bool>();
			foreach (var normalHeroProbItem in config.Config.Inst.NormalHeroProbabilityList.Array)
			{
				var normalHid = normalHeroProbItem.NormalId;
				if (!config.Config.Inst.HeroHash.Contains(normalHid)) { continue; }
				if (normalHidDict.ContainsKey(normalHid)) { continue; }
				normalHidDict.Add(normalHid, true);
			}
			var normalHidList = normalHidDict.Keys.ToList();
			// Sorting after collection fixes the display order regardless of dictionary key order.
			normalHidList.Sort(new CustomHidStaticCompare());

            // The renderer indexes normalHidList, so numItems below must equal that list's count.
            UIUitls.SetList(this.norHeroList, (int index, GObject item) =>
            {
                var trueItem = item as components.UIHeroAloneNameItem;
                trueItem.InitWithHeroInfo(normalHidList[index]);
            });
            var normalHidValidNum = normalHidList.Count;
            this.norHeroList.numItems = normalHidValidNum;
            var currentNum = Mathf.CeilToInt(normalHidValidNum / 4.0f); // 当前列表里，有多少条数据
            // Height fits whole rows of four. Nine heroes give CeilToInt(2.25) = 3 rows, so 3 *
            // 154 + 2 * lineGap. Zero heroes give 0 rows and a sum of -lineGap, which Max clamps
            // to 0.
            this.norHeroList.height = Mathf.Max(0, currentNum * 154 + (currentNum - 1) * this.norHeroList.lineGap);

			var advanceHidDict = new System.Collections.Generic.Dictionary<string, bool>();
            foreach (var advanceHeroProbItem in config.Config.Inst.AdvanceHeroProbabilityList.Array)
            {
                var advanceHid = advanceHeroProbItem.AdvanceId;
                if (!config.Config.Inst.HeroHash.Contains(advanceHid)) { continue; }
                if (advanceHidDict.ContainsKey(advanceHid)) { continue; }
                advanceHidDict.Add(advanceHid, true);
            }
			var advanceHidList = advanceHidDict.Keys.ToList();
            advanceHidList.Sort(new CustomHidStaticCompare());

			UIUitls.SetList(this.advHeroList, (int index, GObject item) =>
				{
					var trueItem = item as components.UIHeroAloneNameItem;
					trueItem.InitWithHeroInfo(advanceHidList[index]);
				});

			var advanceHidValidNum = advanceHidList.Count;
			this.advHeroList.numItems = advanceHidValidNum;
			currentNum = Mathf.CeilToInt(advanceHidValidNum / 4.0f); // 当前列表里，有多少条数据
			this.advHeroList.height = Mathf.Max(0, currentNum * 154 + (currentNum - 1) * this.advHeroList.lineGap);

			// Runs after both heights change so the component's own bounds reflect the new list
			// sizes.
			this.EnsureBoundsCorrect();
		}
	}
}
