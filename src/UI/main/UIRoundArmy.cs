/*
 * Shows one round's troops. InitRoundArmy takes the round count, this round's number and a map
 * from key to count. It sets the single-round and empty controllers and fills soldierList with
 * UIRoundArmyItem rows. Rows run wall, battery, dragon, then soldier ids sorted by
 * CustomSidCompare, and the list height is set to fit them.
 */
#define UNITY_4_6

using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UnityEngine;

namespace UI.main
{
	public class UIRoundArmy : GComponent
	{
		public Controller isEmpty;
		public Controller singleRound;
		public GTextField roundLabel;
		public GList soldierList;
	    /// <summary>
	    /// Height given to soldierList when the round has no entries.
	    /// </summary>
	    private float minHieght = 22f;

		public const string URL = "ui://cw6b9otjbl7v8g";

		public UIRoundArmy()
		{
		}
		public static UIRoundArmy CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRoundArmy).Namespace);
			return (UIRoundArmy)(UIPackage.CreateObject("main", "RoundArmy"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			isEmpty = GetControllerAt(0);
			singleRound = GetControllerAt(1);
			roundLabel = (GTextField)GetChildAt(1);
			soldierList = (GList)GetChildAt(2);
		}

	    public void InitRoundArmy(int roundCount, int round, Dictionary<string, int> soldierDict)
	    {
            // bool.ToString gives "True" or "False", and lowercasing it yields the page name. For
            // example, roundCount 1 selects "true" and roundCount 3 selects "false".
            singleRound.selectedPage = (roundCount < 2).ToString().ToLower();

            // The round label is set only when there are two or more rounds; with one round it
            // keeps its old text.
            if (roundCount >= 2)
            {
                UIUitls.Set(roundLabel, Locale.Text(LocaleKey.Common_round, round));
            }
            // A null or empty map selects the empty page, clears the list and shrinks it to
            // minHieght.
            if (soldierDict == null || soldierDict.Count == 0)
	        {
	            isEmpty.selectedPage = "true";
                soldierList.numItems = 0;
                soldierList.height = minHieght;
            }
            else
            {
                isEmpty.selectedPage = "false";

                bool hasWall = false;
                bool hasBattery = false;
                string dragonSid = String.Empty;
                List<string> sidKeyList = new List<string>();
                // Splits keys into the two fixed level keys, one dragon key and soldier ids. If
                // several keys start with "dragon", the last one enumerated wins.
                foreach (var value in soldierDict)
                {
                    if (value.Key.Equals("wallLevel"))
                    {
                        hasWall = true;
                        continue;
                    }
                    if (value.Key.Equals("batteryLevel"))
                    {
                        hasBattery = true;
                        continue;
                    }
                    if (value.Key.StartsWith("dragon", StringComparison.Ordinal))
                    {
                        dragonSid = value.Key;
                        continue;
                    }
                    sidKeyList.Add(value.Key);
                }
                // Only soldier ids are sorted. The special keys are then each inserted at index 0,
                // in reverse, so the final order is wallLevel, batteryLevel, dragon, soldiers. For
                // example, {s2, dragon_7, wallLevel, s1} becomes [wallLevel, dragon_7, s1, s2]
                // when the comparer puts s1 first.
                sidKeyList.Sort(new CustomSidCompare());
                if (!String.IsNullOrEmpty(dragonSid))
                {
                    sidKeyList.Insert(0, dragonSid);
                }
                if (hasBattery)
                {
                    sidKeyList.Insert(0, "batteryLevel");
                }
                if (hasWall)
                {
                    sidKeyList.Insert(0, "wallLevel");
                }

                // The renderer takes each row's key from sidKeyList and its count from
                // soldierDict. numItems must match sidKeyList.Count.
                UIUitls.SetList(soldierList, delegate(int index, GObject item)
                {
                    var sItem = item as UIRoundArmyItem;
                    var sid = sidKeyList[index];
                    var number = soldierDict[sid];
                    sItem.InitWithSid(sid, number);
                });

                var num = sidKeyList.Count;
                soldierList.numItems = num;
                // Rows are taken as 40 high plus gaps. For example, 3 rows with lineGap 5 give
                // 3*40 + 2*5 = 130.
                soldierList.height = num * 40 + (num-1)* soldierList.lineGap;
            }
            // Runs on both paths so the list's bounds follow the new items and height.
            soldierList.EnsureBoundsCorrect();
	    }
	}
}
