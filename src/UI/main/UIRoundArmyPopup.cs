/*
 * A popup that lists a challenge stage's troops round by round. Init reads the stage's troop
 * configs in order and turns each into a key-to-count map. The keys (wallLevel, batteryLevel,
 * dragon_<id> and soldier ids) are the ones UIRoundArmy and UIRoundArmyItem read. The rounds are
 * numbered from 1, and armyList gets one UIRoundArmy per round.
 */
#define UNITY_4_6

using System;
using config;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using System.Collections.Generic;
using UnityEngine;
namespace UI.main
{
	public class UIRoundArmyPopup : GLabel
	{
		public Controller isEmpty;
		public GList armyList;
        public const string URL = "ui://cw6b9otj9xj48f";

        public UIRoundArmyPopup()
		{
		}
		public static UIRoundArmyPopup CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UIRoundArmyPopup).Namespace);
			return (UIRoundArmyPopup)(UIPackage.CreateObject("main", "RoundArmyPopup"));
		}
		public override void ConstructFromXML(XML xml) 
		{
			base.ConstructFromXML(xml);

			isEmpty = GetControllerAt(0);
			armyList = (GList)GetChildAt(0);
		}

	    public void Init(string stageId)
	    {
	        var roundArmyDict = new Dictionary<int, Dictionary<string, int>>();
	        var round = 1;
            // stageId must exist in ChallengeStageTroopsHashList. Each entry of its Array is one
            // round, numbered from 1 in array order.
            foreach (var armyConfig in config.Config.Inst.ChallengeStageTroopsHashList[stageId].Array)
            {
                var soldierDict = new Dictionary<string, int>();

                // Wall and battery are added only when above zero, so a zero level gets no row.
                if (armyConfig.WallLevel > 0)
                {
                    soldierDict.Add("wallLevel", armyConfig.WallLevel);
                }
                if (armyConfig.BatteryLevel > 0)
                {
                    soldierDict.Add("batteryLevel", armyConfig.BatteryLevel);
                }
                // A dragon needs both an id and a positive level, and its key is "dragon_" plus
                // the id.
                if (!String.IsNullOrEmpty(armyConfig.DragonId) && armyConfig.DragonLevel != null && armyConfig.DragonLevel > 0)
                {
                    soldierDict.Add("dragon_"+ armyConfig.DragonId, armyConfig.DragonLevel != null ? (int)armyConfig.DragonLevel : 0);
                }
                if (!String.IsNullOrEmpty(armyConfig.SoldierIds))
                {
                    // SoldierIds and SoldierNumbers are parallel comma lists: "a,b" with "3,10"
                    // gives a→3 and b→10. Numbers needs at least as many parts as ids, each part
                    // must parse as Int32, and a repeated id makes Add throw.
                    var soldiers = armyConfig.SoldierIds.Split(',');
                    var number = armyConfig.SoldierNumbers.Split(',');
                    for (var i = 0; i < soldiers.Length; i++)
                    {
                        soldierDict.Add(soldiers[i], Int32.Parse(number[i]));
                    }
                }

                // A round with no troops still gets an entry here, and UIRoundArmy shows it as
                // empty.
                roundArmyDict.Add(round, soldierDict);
                round++;
            }
            // The empty page shows only when the stage has no troop configs at all.
            if (roundArmyDict.Count > 0)
	        {
	            isEmpty.selectedPage = "false";
                var roundCount = roundArmyDict.Count;

                // The renderer maps list index 0..n-1 to rounds 1..n. It passes the total round
                // count so each row can decide whether to show its round label.
                UIUitls.SetList(armyList, delegate (int index, GObject item)
	            {
	                var sItem = item as UIRoundArmy;
	                var arRound = index + 1;
	                Dictionary<string, int> soldierDict;
	                roundArmyDict.TryGetValue(arRound, out soldierDict);
	                sItem.InitRoundArmy(roundCount, arRound, soldierDict);
	            });

	            armyList.numItems = roundCount;
	        }
	        else
	        {
	            isEmpty.selectedPage = "true";
            }
	    }
	}
}
