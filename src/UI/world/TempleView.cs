/*
 * Shows the temple panel opened from a world-map tile. BeforeData fills the name, background,
 * occupation and open state from the WorldTemple passed as "elementInfo" and from the temple
 * config. SetData then requests TempleInfo for that tile id, and SetTempleInfo stores the response
 * and fills either the capital layout (king, queen, worship) or the ordinary layout (governor,
 * buffs). The button handlers read the stored TempleInfo and the protection flag derived from it,
 * and changes to vassal titles or the daily log re-run SetData.
 */
using System;
using nornera.proto;
using manager;
using config;
using UI.components;

namespace UI.world
{
	/// <summary>
	///  皇宫 / 王国神殿 界面
	///  探索世界地图，点击地块弹出的皇宫界面
	///  <param name="elementInfo">WorldTemple</param>
	/// </summary>
	public class TempleView : BaseView<UITemple>
	{
		/// <summary>
		/// Map element id taken from the WorldTemple; it stays 0 when no "elementInfo" was passed,
		/// and SetData then sends no request.
		/// </summary>
		private int _tempId;
		/// <summary>
		/// True only when the server reports the capital temple in STATE_PROTECTED; it is passed to
		/// the grant, decree and announce views and gates the worship buttons.
		/// </summary>
		private Boolean _capitalTempleInProtect;
		
		private nornera.proto.WorldTemple _worldTemple;
		/// <summary>
		/// Server details from the last successful response; null until then.
		/// </summary>
		private nornera.proto.TempleInfo _templeInfo;
		
		/// <summary>
		/// Set from the config entry in BeforeData; it decides which layout SetTempleInfo fills.
		/// </summary>
		private Boolean _isCapitalTemple;
		public TempleView() : base()
		{
		}

		protected override UITemple InitUI()
		{
			return UITemple.CreateInstance();
		}

		public String Tid
		{
			get
			{
				// Empty until the temple info response arrives.
				return _templeInfo != null ? _templeInfo.tid : String.Empty;
			}
		}

		/// <summary>
		/// The handlers read _templeInfo when clicked, so appoint, award and announce ignore a click
		/// before the response arrives.
		/// </summary>
		protected override void Handle()
		{
			UI.appointButton.onClick.Set(() => {
				if (_templeInfo == null) return;
				Params param = new Params();
				param.Add("kingdom", _templeInfo.kingdom);
				UIManager.OpenFull<TempleAppointView>(param);
			});

			UI.awardButton.onClick.Set(() => {
				if (_templeInfo == null) return;
				Params param = new Params();
				param.Add("inProtected", _capitalTempleInProtect);
				param.Add("kingdom", _templeInfo.occupierUserKingdom);
				UIManager.OpenFull<TempleGrantView>(param);
			});

			UI.decreeButton.onClick.Set(() => {
				Params param = new Params();
				param.Add("inProtected", _capitalTempleInProtect);
				UIManager.OpenFull<TempleDecreeView>(param);
			});
			
			UI.announceButton.onClick.Set(() => {
				if (_templeInfo == null) return;
				Params param = new Params();
				param.Add("type", "kingdomAnnounce");
				param.Add("kingdom", _templeInfo.kingdom);
				param.Add("inProtected", _capitalTempleInProtect);
				UIManager.OpenWindow<union.ChangeWordsView>(param);
			});

			// 君主国王膜拜
			UI.kingWorshipBtn.onClick.Set(() => {
				// Worship needs the player's highest castle level to reach WorshipCastleLimit;
				// below that an alert tip is shown and no command is sent.
				int maxCastleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
				if (maxCastleLevel < config.Config.Inst.Constants.WorshipCastleLimit)
				{
					Tips(MessageKey.Common_castleShortage, GameTips.TIPSICON.ALERT);
					return;
				}
				const CommandType comId = CommandType.WORSHIP;
				Params param = new Params();
				// The king button targets the occupier; the queen button below targets queenUid.
				param.Add("targetUid", _templeInfo.occupierUid);
				SendCommand(comId, param);
			});

			// 君主国女王膜拜
			UI.queenWorshipBtn.onClick.Set(() => {
				int maxCastleLevel = BuildingCommon.Inst.GetBuildingMaxLevel(config.Config.Inst.BuildingIds.CastleId);
				if (maxCastleLevel < config.Config.Inst.Constants.WorshipCastleLimit)
				{
					Tips(MessageKey.Common_castleShortage, GameTips.TIPSICON.ALERT);
					return;
				}
				const CommandType comId = CommandType.WORSHIP;
				Params param = new Params();
				param.Add("targetUid", _templeInfo.queenUid);
				SendCommand(comId, param);
			});


			UI.detailButton.onClick.Set(() => {
				UITempleInfoPop popup = UITempleInfoPop.CreateInstance();
				// Uses the tid of the map tile, so the popup works before the server response
				// arrives.
				popup.Init(_worldTemple.tid);
				Popup(popup, UI.detailButton);
			});
		}

		protected override void BeforeData()
		{
			Object obj = ViewParam.GetObject("elementInfo");
			if (obj != null)
			{
				this._worldTemple = obj as nornera.proto.WorldTemple;
				_tempId = _worldTemple.id;

				Temple temple = Config.Inst.TempleHash[_worldTemple.tid];
				UIUitls.Set(UI.templeName, temple.Name);

				_isCapitalTemple = temple.Id.Equals(Config.Inst.TempleIds.CapitalTempleId);

				// Index 1 of the type controller is the capital layout and 0 is any other temple;
				// the background image name is built from the page this selects.
				UI.type.selectedIndex = _isCapitalTemple ? 1 : 0;
				// 更换图片
				UI.spcialBg.url = UIUitls.LoadJpg("world", "back_temple_" + UI.type.selectedPage);

				// Controller pages are named by lowercased booleans: bool.ToString gives "True" or
				// "False", so a union id above 0 selects "true".
				UI.isOccupied.selectedPage = (_worldTemple.unionId > 0).ToString().ToLower();
				// Index 0 means not open and 1 means any other state; SetTempleInfo sets it again
				// from the server state.
				UI.state.selectedIndex = _worldTemple.templeState == WorldTemple.TempleState.STATE_NOT_OPEN ? 0 : 1;

			}
		}

		protected override void SetData()
		{
			if (_tempId > 0)
			{
				TempleInfoReq req = new TempleInfoReq
				{
					tempId = _tempId
				};
				// A response code of 0 fills the panel; any other code is reported as a network
				// error and leaves the shown data unchanged.
				HandleProcess((short)MsgId.ID_TEMPLE_INFO, req.ToArray(), (byte[] pbByteArray) => {
					TempleInfoResp resp = ProtoUtils.ParseFrom<TempleInfoResp>(pbByteArray);
					if (resp.code == 0)
					{
						SetTempleInfo(resp.templeInfo);
					}
					else
					{
						ReportNetError(resp.code);
					}
				});
			}
		}

		private void SetTempleInfo(TempleInfo info)
		{
			// A null info keeps the previous state and skips the countdown refresh.
			if (info != null)
			{
				_templeInfo = info;
				
				UI.state.selectedIndex = _templeInfo.templeState == TempleInfo.TempleState.STATE_NOT_OPEN ? 0 : 1;
				// 剩余时间
				UIUitls.Set(UI.leftTimeLabel, String.Empty);

				_capitalTempleInProtect = _templeInfo.tid.Equals(Config.Inst.TempleIds.CapitalTempleId)
					&& _templeInfo.templeState == TempleInfo.TempleState.STATE_PROTECTED;
				
				// 王国名
				UIUitls.Set(UI.kingdomLabel, _templeInfo.kingdom);

				// 联盟信息
				if (_templeInfo.unionId > 0)
				{
					// Name and badge are written only when the temple has a union.
					UIUitls.Set(UI.unionNameLabel, GameUtils.FormatTagAndName(_templeInfo.unionTag, _templeInfo.unionName));
					(UI.badgeIcon as UIUnionBadgeIcon).InitWithFlag(_templeInfo.unionFlag);
				}
				
				UI.haveKing.selectedPage = (_templeInfo.occupierUid > 0).ToString().ToLower();

				if (_isCapitalTemple)
				{
					(UI.kingVassalIcon as UIVassalIcon).InitWithVassal(Config.Inst.VassalTitleIds.KingId);
					UIHeroModel heroView = UI.kingModel as UIHeroModel;
					heroView.HideShadow();
					if (_templeInfo.occupierUid > 0)
					{
						heroView.InitWithHid(_templeInfo.occupierLeader, true);
						UIUitls.Set(UI.kingName, _templeInfo.occupierName);
						(UI.kingLocation as UILocationLabel).Init(_templeInfo.occupierXy, _templeInfo.occupierUserKingdom);
					}
					else
					{
						heroView.InitWithHid(string.Empty, false);
					}


					(UI.queenVassalIcon as UIVassalIcon).InitWithVassal(Config.Inst.VassalTitleIds.QueenId);
					// Without a queen, the model and location are hidden and the no-queen text
					// fills the name label.
					if (_templeInfo.queenUid > 0)
					{
						UI.queenModelGp.visible = true;
						UIHeroModel heroView1 = UI.queenModel as UIHeroModel;
						heroView1.InitWithHid(_templeInfo.queenLeader, true);
						heroView1.HideShadow();
						UIUitls.Set(UI.queenName, _templeInfo.queenName);
						UI.queenLocation.visible = true;
						(UI.queenLocation as UILocationLabel).Init(_templeInfo.queenXy, _templeInfo.queenUserKingdom);
					}
					else
					{
						UI.queenModelGp.visible = false;
						UI.queenLocation.visible = false;
						UIUitls.Set(UI.queenName, LocaleText(LocaleKey.Temple_noQueen));
					}

					// Worship state is shown only for the capital, whose layout holds the worship
					// groups.
					SetWorshiped();
				}
				else
				{
					UIHeroModel heroView = UI.governorModel as UIHeroModel;
					heroView.HideShadow();
					if (_templeInfo.occupierUid > 0)
					{
						heroView.InitWithHid(_templeInfo.occupierLeader, true);
						UIUitls.Set(UI.governorName, _templeInfo.occupierName);
						(UI.governorLocation as UILocationLabel).Init(_templeInfo.occupierXy, _templeInfo.occupierUserKingdom);
					}
					else
					{
						heroView.InitWithHid(string.Empty, false);
					}


					// Items go back to the pool first, so repeated calls after data changes do not
					// stack buff labels.
					UI.buffList.RemoveChildrenToPool();
					Temple temple = Config.Inst.TempleHash[_templeInfo.tid];
					if (!String.IsNullOrEmpty(temple.Buffs))
					{
						// Buffs and BuffValues are parallel comma lists paired by index; for
						// example "a,b" with "5,10" gives two labels, a with 5 and b with 10.
						string[] buffArray = temple.Buffs.Split(',');
						string[] buffValueArray = temple.BuffValues.Split(',');
						for(int i = 0; i < buffArray.Length; i++)
						{
							UICommonAttrLabel label = UI.buffList.AddItemFromPool() as UICommonAttrLabel;
							label.InitWithAttr(buffArray[i], float.Parse(buffValueArray[i]));
							label.SetTitleLabelFormat(new UnityEngine.Color(1f, 1f, 1f), 20);
							// Titles are white and values green (24/255, 1, 0), both at size 20.
							label.SetValueLabelFormat(new UnityEngine.Color(24f/255, 1f, 0f), 20);
						}
					}
				}	
				TimeProgress();
			}
		}

		private void SetWorshiped()
		{
			// The daily log counts only when its recordDay equals today in UTC; a log from an
			// earlier day means no worship yet today.
			bool worship = data.Data.Inst.DailyLog.recordDay.Equals(GameUtils.TodayUTC()) && data.Data.Inst.DailyLog.worship;

			// The done text needs both a worship today and at least one of king or queen present.
			UI.finishWorshipTxt.visible = worship && (_templeInfo.occupierUid > 0 || _templeInfo.queenUid > 0);

			if (_templeInfo.occupierUid > 0)
			{
				UI.kingWorshipGp.visible = true;
				UIUitls.Set(UI.kingWorshipLabel, LocaleText(LocaleKey.Temple_worshiped, _templeInfo.occupierWorship));
				// The button shows only while the capital is protected and the player has not
				// worshipped today.
				UI.kingWorshipBtn.visible = _capitalTempleInProtect && !worship;
			}
			else
			{
				UI.kingWorshipGp.visible = false;
			}

			if (_templeInfo.queenUid > 0)
			{
				UI.queenWorshipGp.visible = true;
				UIUitls.Set(UI.queenWorshipLabel, LocaleText(LocaleKey.Temple_worshiped, _templeInfo.queenWorship));
				UI.queenWorshipBtn.visible = _capitalTempleInProtect && !worship;
			}
			else
			{
				UI.queenWorshipGp.visible = false;
			}
		}

		// 刷新页面数据
		public void RefreshUIData()
		{
			// Re-requests the temple info and redraws from the response.
			SetData();
		}

		// update变更
		public override void TimeProgress()
		{
			if(_templeInfo != null && _templeInfo.stateEndTime > 0){
				// Remaining seconds until the server end time; for example stateEndTime 1000 at
				// NowUTC 940 gives 60, and at 0 or below the label is cleared.
				int leftTime = _templeInfo.stateEndTime - GameUtils.NowUTC();
				if (leftTime > 0) {
					UIUitls.Set(UI.leftTimeLabel, LocaleText(LocaleKey.Common_leftTime, GameUtils.FormatLeftTime(leftTime)));
				} else {
					UIUitls.Set(UI.leftTimeLabel, String.Empty);
				}
			}
		}

		protected override DataType[] DataInterests () {
			return new DataType[] { DataType.USER_VASSAL_TITLES, DataType.DAILY_LOG};
		}

		protected override void HandleDataChange(DataType dataType)
		{
			switch (dataType)
			{
				
				case DataType.USER_VASSAL_TITLES:
				case DataType.DAILY_LOG:
					// Either change re-requests the whole temple info through SetData.
					RegisterDataHandler(SetData);
					break;
			}
		}
	}
}
