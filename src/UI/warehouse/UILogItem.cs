/*
 * Shows one treasure log entry: InitWithData records the log's id and tid, fills icon, name,
 * location and local time, and picks the state page from the log type.
 */
using config;
using data;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;

namespace UI.warehouse
{
	public class UILogItem : GLabel
	{
		public Controller stateShow;
		public GTextField locationLabel;
		public GTextField stateLabel;
		public GTextField timeLabel;
		public const string URL = "ui://byuhdeubo5xnd";

		public int logId;
		public string tid;

		public static UILogItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UILogItem).Namespace);
			return (UILogItem)UIPackage.CreateObject("warehouse", "LogItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			stateShow = GetControllerAt(0);
			locationLabel = (GTextField)GetChildAt(2);
			stateLabel = (GTextField)GetChildAt(3);
			timeLabel = (GTextField)GetChildAt(4);
		}

		public void InitWithData(TreasureLog dataTreasureLog)
		{
			logId = dataTreasureLog.id;
			tid = dataTreasureLog.tid;
			((GetChild("icon") as UITreasureIcon)).InitWithTid(tid);
			config.Treasure dataTreasure = Config.Inst.TreasureHash[tid];
			this.title = dataTreasure.Name;
			UIUitls.Set(locationLabel, GameUtils.xy2String(dataTreasureLog.xy));
			UIUitls.Set(timeLabel, GameUtils.FormatDateTimeLocal(dataTreasureLog.time));

			// A type other than these three leaves the page at its previous selection.
			if (dataTreasureLog.type == TreasureLog.LogType.TYPE_DISAPPEAR)
			{
				stateShow.selectedPage = "disappear";
			}
			else if (dataTreasureLog.type == TreasureLog.LogType.TYPE_DUG)
			{
				stateShow.selectedPage = "dug";
			}
			else if (dataTreasureLog.type == TreasureLog.LogType.TYPE_DUG_BY_OTHER)
			{
				stateShow.selectedPage = "otherDug";
				// The union tag is wrapped in brackets or left empty, and the localized text is
				// built from it and the user name.
				string tag = string.Empty;
				if (!string.IsNullOrEmpty(dataTreasureLog.unionTag))
				{
					tag = "[" + dataTreasureLog.unionTag + "]";
				}

				UIUitls.Set(stateLabel, Locale.Text(LocaleKey.Treasure_otherLog, tag, dataTreasureLog.userName));
			}
		}
	}
}
