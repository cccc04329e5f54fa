/*
 * Shows one treasure location with a dig countdown. InitWithData fills icon, name and location and
 * wires the buttons; SetTreasureDetail picks the state page and stores the timing, after which
 * SetMyDigTroops may swap in the end time of the player's own troops. TimeProgress turns the
 * stored times into the bar and remaining-time text, and can be called again to refresh them.
 */
using config;
using data;
using FairyGUI;
using FairyGUI.Utils;
using nornera.proto;

namespace UI.warehouse
{
	public class UILocationItem : GLabel
	{
		public Controller stateShow;
		public GLabel locationLabel;
		public GProgressBar countdownPb;
		public GTextField stateLabel;
		public GButton goButton;
		public GButton speedButton;
		public const string URL = "ui://byuhdeubo5xnc";

		public int treasureId;
		public string tid;

		private int endTime;
		private int totalTime;
		private nornera.proto.Treasure dataTreasure;

		public static UILocationItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UILocationItem).Namespace);
			return (UILocationItem)UIPackage.CreateObject("warehouse", "LocationItem");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			stateShow = GetControllerAt(0);
			locationLabel = (GLabel)GetChildAt(2);
			countdownPb = (GProgressBar)GetChildAt(3);
			stateLabel = (GTextField)GetChildAt(4);
			goButton = (GButton)GetChildAt(5);
			speedButton = (GButton)GetChildAt(7);
		}

		public void InitWithData(int treasureId)
		{
			this.treasureId = treasureId;
			dataTreasure = Data.Inst.TreasureById(treasureId);
			// When no treasure is found nothing is updated, so tid, title and handlers keep their
			// earlier values.
			if (dataTreasure != null)
			{
				tid = dataTreasure.tid;
				((GetChild("icon") as UITreasureIcon)).InitWithTid(tid);
				config.Treasure treasure = Config.Inst.TreasureHash[tid];
				this.title = treasure.Name;
				((locationLabel as UILocationLabel)).Init(dataTreasure.xy, dataTreasure.kingdom);
				// The handlers read the dataTreasure field when clicked, so they follow the
				// treasure last set here.
				goButton.onClick.Set(delegate
				{
					UICommon.Inst.GotoMap(dataTreasure.xy, dataTreasure.kingdom);
				});
				speedButton.onClick.Set(delegate
				 {
					 manager.UIManager.Inst.OpenWindow<DigTreasureSpeedView>(new Params()
				   {
						{
							 "queueId",
							 dataTreasure.troopsId
						 }
					 });
				 });
			}
		}

		public void SetTreasureDetail(TreasureDetail treasureDetail)
		{
			if (treasureDetail.digging)
			{
				// A troop name or tag selects "otherDigging"; the tag shows as "[tag]" before the
				// name, so tag ABC and name Foo give "[ABC]Foo".
				if (!string.IsNullOrEmpty(treasureDetail.troopsName) || !string.IsNullOrEmpty(treasureDetail.troopsTag))
				{
					stateShow.selectedPage = "otherDigging";
					string tag = string.Empty;
					if (!string.IsNullOrEmpty(treasureDetail.troopsTag))
					{
						tag = "[" + treasureDetail.troopsTag + "]";
					}

					UIUitls.Set(stateLabel, GameUtils.FormatStr("{0}{1}", tag, treasureDetail.troopsName));
				}
				else
				{
					stateShow.selectedPage = "digging";
				}
			}
			else
			{
				stateShow.selectedPage = "disappear";
			}

			endTime = treasureDetail.endTime;
			// The span runs from start to the original end: start 1000 and original end 4600 give
			// 3600.
			totalTime = treasureDetail.originalEndTime - treasureDetail.startTime;
			TimeProgress();
		}

		public void SetMyDigTroops()
		{
			if (dataTreasure != null)
			{
				// Applies only on the "digging" page, so SetTreasureDetail must run first; it does
				// not redraw, leaving that to the next TimeProgress call.
				if (stateShow.selectedPage.Equals("digging"))
				{
					Troops troops = Data.Inst.TroopsById(dataTreasure.troopsId);
					if (troops != null)
					{
						endTime = troops.endTime;
					}
				}
			}
		}

		public void TimeProgress()
		{
			if (totalTime > 0)
			{
				// Nothing changes once time is up or the span is not positive, so the bar keeps
				// its last value; with span 3600 and 1800 left, the value is 100 * 1800 / 3600 =
				// 50.
				int diffTime = endTime - GameUtils.NowUTC();
				if (diffTime > 0)
				{
					countdownPb.value = 100 * (totalTime - diffTime) / (float)totalTime;

					(countdownPb.GetChild("value")).text = GameUtils.FormatLeftTime(diffTime);
				}
			}
		}
	}
}
