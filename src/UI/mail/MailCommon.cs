/*
 * A lazily created singleton holding helpers that turn mail and report data into display values.
 * It reads map, reason, monster, resource and event names from config and locale tables, sums
 * soldier counts into a summary, and resolves comma-separated title tokens into names. It also
 * checks whether a mail type id is one of seven shareable report ids.
 */
using System;
using System.Collections.Generic;
using nornera.proto;
namespace UI.mail
{
	public class MailCommon
	{
		public MailCommon ()
		{
		}
		
		private static MailCommon _instance;
		public static MailCommon Inst{
			get{
				// The instance is created on the first read of Inst and the same one is returned
				// afterwards.
				if (_instance == null) {
					_instance = new MailCommon ();
				}
				return _instance;
			}
		}

		public void GoPerson (int uid)
		{
			manager.UIManager uiManager = GameSystem.Inst.GetManager<manager.UIManager> ();
			Params parms = new Params ();
			parms.Add ("roleUid", uid);
			uiManager.OpenFull<role.RoleInfoView> (parms);
		}

		public string GetMapName(MAP_TYPE type)
        {
            // The config table is keyed by the enum's numeric value as text, so value 3 looks up
            // "3"; an unknown type gives an empty string.
            string mapType = ((int)type).ToString();
			if (config.Config.Inst.MapTypeNameHash.Contains (mapType)) {
				return config.Config.Inst.MapTypeNameHash[mapType].Name;
			}
			return string.Empty;
		}

		public string GetReason (nornera.proto.Reason reason)
		{
			// Any reason without a case here yields an empty string.
			switch (reason) {
			case nornera.proto.Reason.MONSTER_DISAPPEAR:
				return Locale.Text (LocaleKey.Report_monsterDisappear);
			case nornera.proto.Reason.TARGET_UNDER_ANTI_SCOUT:
				return Locale.Text (LocaleKey.Report_otherAntiScout);
			case nornera.proto.Reason.TARGET_UNDER_PROTECT:
				return Locale.Text (LocaleKey.Report_underProtect);
			case nornera.proto.Reason.UNDER_ANTI_SCOUT:
				return Locale.Text (LocaleKey.Report_myAntiScout);
			case nornera.proto.Reason.TARGET_UNDER_RESOURCE_PROTECT:
				return Locale.Text (LocaleKey.Report_underResProtect);
			default:
				return string.Empty;
			}
		}		
		
		public SoldierSummary GetSoldierSummary (List<BPlayer> playerList, bool soldierBack)
		{
			SoldierSummary summary = new SoldierSummary ();
			foreach (BPlayer player in playerList) {
				foreach (nornera.proto.BPlayerSoldier s in player.playerSoldiers) {
					// If a soldier id has no config entry, powerLose is left unchanged for it, but
					// its counts still go into every other total.
					config.Soldier curSoldier = config.Config.Inst.SoldierHash [s.sid];
					
					// Each lost soldier is weighted by its config power. With soldierBack, loss is
					// measured against battleSurvive, so original 100, battleSurvive 60 and power
					// 2 add 80.
					if (curSoldier != null) {
						//真正战殁数量
						summary.powerLose += (curSoldier.Power * (s.original - (soldierBack ? s.battleSurvive : s.survive)));
					}
					

					summary.original += s.original;
					//总重伤数量
					summary.wounded += s.wounded;
					//总存活数量,不包含死亡数量
					summary.survive += s.survive;
					//总战斗存活数量
					summary.battleSurvive += s.battleSurvive;
					//总死亡数量, 不包含重伤数量
					summary.armyLose += (s.original - s.survive);
					
					
				}
			}
			
			// Totals are rederived from the summed fields: original 100, survive 90 and
			// battleSurvive 60 give armyLose 40 instead of 10, backNum 30 and survive 60.
			if (soldierBack) {
				//死亡数量, 不包含重伤
				summary.armyLose = summary.original - summary.battleSurvive;
				//回城数量 = 存活数量(战斗结束存活数量+重伤) - 战斗存活数量
				summary.backNum = summary.survive - summary.battleSurvive ;
				//战斗结束后， 存活数量需要改变为战斗结束后存活数量
				summary.survive = summary.battleSurvive;
				
			}
			
			
			return summary;
		}
		
		
		public string[] GetTitle (string title)
		{
			// The whole title is trimmed before splitting, but each token is kept exactly as it
			// was split.
			string[] temp = title.Trim ().Split (',');

			List<string> list = new List<string> ();
			for (int index = 0; index < temp.Length; index++) {
				string suportId = string.Empty;
				string realValue = temp [index];
				// A matched prefix is removed together with one more character, so "Mid_12" looks
				// up "12". Tokens whose prefix or id is not found are kept unchanged.
				if (temp [index].StartsWith ("Mid")) {
					suportId = temp [index].Remove (0, 4);
					if (config.Config.Inst.MonsterHash.Contains (suportId)) {
						realValue = config.Config.Inst.MonsterHash [suportId].Name;
					}
				}else if (temp [index].StartsWith ("MType")) {
					suportId = temp [index].Remove (0, 6);
					if (config.Config.Inst.MapTypeNameHash.Contains (suportId)) {
						realValue = config.Config.Inst.MapTypeNameHash [suportId].Name;
					}
				}else if (temp [index].StartsWith ("Res")) {
					suportId = temp [index].Remove (0, 4);
					if (config.Config.Inst.WorldResourceNameHash.Contains (suportId)) {
						realValue = config.Config.Inst.WorldResourceNameHash [suportId].Name;
					}
				}else if (temp [index].StartsWith ("MEvent")) {
					suportId = temp [index].Remove (0, 7);
					if (config.Config.Inst.EventHash.Contains (suportId)) {
						realValue = config.Config.Inst.EventHash [suportId].Title;
					}
				}

				// The result holds one entry per token, in input order.
				list.Add (realValue);
			}

			return list.ToArray ();
		}
		
		public bool ReportCanShare(string mailTypeId){
			
			// The id is compared by value with seven report ids from config, and any other id
			// returns false.
			if(mailTypeId.Equals(config.Config.Inst.ReportIds.ScoutReportId) || mailTypeId.Equals(config.Config.Inst.ReportIds.ScoutUserReportId) || mailTypeId.Equals(config.Config.Inst.ReportIds.BattleAttackerReportId) || mailTypeId.Equals(config.Config.Inst.ReportIds.BattleDefenderReportId)
				|| mailTypeId.Equals(config.Config.Inst.ReportIds.UserBattleAttackerReportId) || mailTypeId.Equals(config.Config.Inst.ReportIds.BattleDefenderReinforceReportId) || mailTypeId.Equals(config.Config.Inst.ReportIds.BattleOccupyDefenderReportId)){
				return true;
			}
			
			return false;
		}

	}
}
