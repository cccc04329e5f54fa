/*
 * Shows a popup for a treasure tile. BeforeData takes the WorldTreasure passed as "elementInfo".
 * SetData shows its name and icon at once, then asks the server for details, and the reply fills
 * the location, the digger and a countdown. TimeProgress shows either the time until the treasure
 * disappears or the dig progress, and closes the view once the end time has passed. When troop
 * data changes, the end time is refreshed from the player's own digging troop.
 */
using FairyGUI;
using data;
using nornera.proto;
using config;
using UI.components;
using UI.warehouse;
namespace UI.world
{
	public class TreasureInfoView : BaseView<UITreasureInfo> 
	{
		private WorldTreasure _worldTreasure;
		private TreasureInfo _treasureInfo;
		private int _endTime;
		private int _totalTime;
		protected override UITreasureInfo InitUI()
		{
			return UITreasureInfo.CreateInstance();
		}

		protected override void Handle()
		{
			// The button is made visible only in SetTreasureInfo for the player's own dig, which
			// runs after _treasureInfo has been set.
			UI.speedButton.onClick.Set (() => {
                
				var p = new Params();
				p.Add("queueId", _treasureInfo.troopsId);
                UIManager.OpenWindow<DigTreasureSpeedView>(p);
			});
		}

		protected override void BeforeData()
		{
			var v = ViewParam.GetObject ("elementInfo");
			// Any other kind of object leaves _worldTreasure null, and SetData then does nothing.
			if (v != null && v is WorldTreasure)
			{
				_worldTreasure = v as WorldTreasure;
			}
		}
		protected override void SetData()
		{
			if (_worldTreasure != null) 
			{
				SetTreasure ();
				TreasureInfoReq req = new TreasureInfoReq () {
					treasureId=_worldTreasure.id,
				};

				HandleProcess ((short)MsgId.ID_TREASURE_INFO, req.ToArray (), (byte[] pbByteArray) => {
					var resp = pbByteArray.ParseFrom<TreasureInfoResp>();
					// A code of 0 means success. Any other code is reported, and the view keeps
					// only what SetTreasure showed.
					if((int)resp.code == 0)
					{
						_treasureInfo = resp.treasureInfo;
						SetTreasureInfo();
					}else{
						ReportNetError(resp.code);
					}
				});
			}
		}

		private void SetTreasure()
		{
			UIUitls.Set (UI.dialogTitleLabel, Config.Inst.TreasureHash [_worldTreasure.tid].Name);

			var typeIcon = UI.treasureMapIcon as UIMapTypeIcon;
			typeIcon.InitWithMap (MAP_TYPE.TREASURE);
		}

		private void SetTreasureInfo()
		{
			if (_treasureInfo != null) 
			{
				UIUitls.Set (UI.locationLabel, GameUtils.xy2StringKingdom (_treasureInfo.kingdom, _treasureInfo.xy));
				if(_treasureInfo.digging)
				{
					UI.typeControl.SetSelectedPage ("digging");
					UIUitls.Set (UI.userName, GameUtils.FormatTagAndName (_treasureInfo.troopsTag, _treasureInfo.troopsName));
					UI.speedButton.visible = _worldTreasure.diggingUid == Data.Inst.User.uid;
				}else{
					UI.typeControl.SetSelectedPage ("none");
					UIUitls.Set (UI.userName, LocaleText (LocaleKey.Common_none));
				}
				_endTime = _treasureInfo.endTime;
				// The total runs to originalEndTime while the countdown uses endTime. For example,
				// with start 0, original end 100, end 60 after a speed-up and now at 20, 40
				// remains and the bar shows 60.
				_totalTime = _treasureInfo.originalEndTime - _treasureInfo.startTime;
				TimeProgress ();
			}
		}
		private void SetMyDigTroops()
		{
			// Only a dig in progress has a troop to follow. That troop's endTime replaces the
			// server value, so a speed-up shows without a new request.
			if(_treasureInfo != null && UI.typeControl.selectedPage.Equals("digging"))
			{
				var troops = Data.Inst.TroopsById(_treasureInfo.troopsId);
				if(troops != null)
				{
					_endTime = troops.endTime;

				}

			}
		}
		public override void TimeProgress()
		{
			// _totalTime stays 0 until the server reply arrives, so earlier ticks do nothing.
			if(_totalTime > 0)
			{
				if(_endTime > GameUtils.NowUTC())
				{
					int time = _endTime - GameUtils.NowUTC();
					
					if(UI.typeControl.selectedPage.Equals("none"))
					{
						UIUitls.Set(UI.stateLabel, LocaleText(LocaleKey.Common_disappearTime, GameUtils.FormatLeftTime(time)));
					}else{
						UI.digProgress.value = (_totalTime-time)*100f/_totalTime;
						var timeText = (UI.digProgress as GComponent).GetChild("title").asTextField;
						UIUitls.Set(timeText, GameUtils.FormatLeftTime(time));
					}
				}else{
					UIManager.CloseCurrent();
				}
				
			}
			
		}
		protected override DataType[] DataInterests ()
		{
			return new DataType[]{DataType.TROOPSS};
		}

		protected override void HandleDataChange (DataType dataType)
		{
			switch (dataType) {
			case DataType.TROOPSS:
				RegisterDataHandler(SetMyDigTroops);
				break;
			}
		}

	}
}
