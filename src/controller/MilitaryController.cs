/*
 * Sends the player's troop actions to the server: leaving the map, recalling troops, scouting,
 * ending collection or digging, marching, rallies and speed-ups. Each public method reads its
 * inputs from a Params bag, builds the matching protobuf request and hands it to HandleProcess
 * with a message id. The reply callback parses a CommonResp, where code 0 means success and any
 * other code goes to ReportNetError. Some methods check conditions locally or ask the player to
 * confirm first, and send the request only after that check or confirmation passes.
 */
using UnityEngine;
using manager;
using nornera.proto;
using UI;

namespace controller
{
	public class MilitaryController : BaseController
	{
		public MilitaryController ()
		{
		}

		#region Home

		/// <summary>
		/// The callback is empty, so no success or error handling happens here for this request.
		/// </summary>
		public void LeaveMap (Params _params)
		{
			string kingdom = _params.GetString ("kingdom");
			LeaveMapReq req = new LeaveMapReq () {
				kingdom = kingdom
			};
			HandleProcess ((short)MsgId.ID_LEAVE_MAP, ProtoUtils.ToArray<LeaveMapReq> (req), delegate(byte[] pbByteArray) {
			});
		}

		/// <summary>
		/// A troopsId of 0 or below does nothing. A troop in STATE_STAY is recalled directly. Any
		/// other troop is recalled only through the recall goods: UseGoodsView opens first, and the
		/// request is sent from the action callback it is given.
		/// </summary>
		public void SendBackMyTroops (Params _params)
		{
			int troopsId = _params.GetInt ("troopsId");
			if (troopsId > 0) {
				Troops troop = data.Data.Inst.TroopsById (troopsId);
				if (troop.state != Troops.TroopState.STATE_STAY) {
					string goodsId = config.Config.Inst.GoodsIds.ArmyRecallGoodsId;
					Params param = new Params ();
					param ["type"] = "goods";
					param ["targetId"] = goodsId;
					// buyAndUse is true when the player owns none of the recall goods. For
					// example, an owned count of 0 gives true and a count of 2 gives false. The
					// value is fixed when the view opens, not when the player confirms, and the
					// same value goes both to the view and into the request.
					bool buyAndUse = UICommon.Inst.GetGoodsOwnCount (goodsId) <= 0;
					param ["buyAndUse"] = buyAndUse;

					System.Action OkCallback = delegate {
						SendBackMyTroopsReq req = new SendBackMyTroopsReq () {
							troopsId = troopsId,
							buyAndUse = buyAndUse
						};
						HandleProcess ((short)MsgId.ID_SEND_BACK_MY_TROOPS, ProtoUtils.ToArray<SendBackMyTroopsReq> (req), delegate(byte[] pbByteArray) {
							CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
							if ((int)resp.code == 0)
							{
								CloseCurrent ();
								
								// 音效
								MusicUtils.PlaySound ("start_atroop");								
							}
							else
							{
								ReportNetError (resp.code);
							}
						});
					};
					param ["action"] = OkCallback;
					UIManager.OpenWindow<UI.components.UseGoodsView> (param);
				} else {
					// No goods are involved on this path, so buyAndUse is left unset in the
					// request.
					SendBackMyTroopsReq req = new SendBackMyTroopsReq () {
						troopsId = troopsId
					};
					HandleProcess ((short)MsgId.ID_SEND_BACK_MY_TROOPS, ProtoUtils.ToArray<SendBackMyTroopsReq> (req), delegate(byte[] pbByteArray) {
						CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
						if ((int)resp.code == 0)
						{
							// 音效
							MusicUtils.PlaySound ("start_atroop");		
						}
						else
						{
							ReportNetError (resp.code);
						}
					});
				}
			}
		}

		/// <summary>
		/// On success, every open window is closed through CloseAll.
		/// </summary>
		public void Scout (Params _params)
		{
			string _kingdom = _params.GetString ("kingdom");
			int _targetXy = _params.GetInt ("targetXy");
			ScoutReq req = new ScoutReq () {
				kingdom = _kingdom,
				targetXy = _targetXy
			};
			HandleProcess ((short)MsgId.ID_SCOUT, ProtoUtils.ToArray<ScoutReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == 0)
				{
					CloseAll ();
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		/// <summary>
		/// On success, only the march sound plays and no view is closed.
		/// </summary>
		public void EndCollect (Params _params)
		{
			int _mineId = _params.GetInt ("mineId");
			EndCollectReq req = new EndCollectReq () {
				mineId = _mineId
			};
			HandleProcess ((short)MsgId.ID_END_COLLECT, ProtoUtils.ToArray<EndCollectReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == 0)
				{
					// 音效
					MusicUtils.PlaySound ("start_atroop");					
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		/// <summary>
		/// Follows the same flow as EndCollect, using a treasure id instead of a mine id.
		/// </summary>
		public void EndDigg (Params _params)
		{
			int _treasureId = _params.GetInt ("treasureId");
			EndDiggReq req = new EndDiggReq () {
				treasureId = _treasureId
			};
			HandleProcess ((short)MsgId.ID_END_DIGG, ProtoUtils.ToArray<EndDiggReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == 0)
				{
					// 音效
					MusicUtils.PlaySound ("start_atroop");					
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		public void StartMarch (Params _params)
		{
			string kingdom = _params.GetString ("kingdom");
			int targetXy = _params.GetInt ("targetXy");
			// The kingdom and distance checks run only when a kingdom is given and targetXy is
			// positive; otherwise the request is sent without them. A target in a kingdom other
			// than the city's, or one farther from the city than MaxMarchDistance by straight-line
			// length, is rejected locally with a RetCode, and nothing is sent.
			if (!string.IsNullOrEmpty (kingdom) && targetXy > 0)
			{
				if (data.Data.Inst.City.kingdom != kingdom)
				{
					ReportNetError (RetCode.TROOPS_TARGET_KINGDOM_DIFF);
					return;
				}
				float distance = GameUtils.CalcLineLength (data.Data.Inst.City.xy, targetXy);
				if (distance > config.Config.Inst.Constants.MaxMarchDistance)
				{
					ReportNetError (RetCode.TROOPS_TARGET_FARAWAY);
					return;
				}
			}

			int targetUid = _params.GetInt ("targetUid");
			int heroId = _params.GetInt ("heroId");
			int dragonId = _params.GetInt ("dragonId");
			string rallyTimeId = _params.GetString ("rallyTimeId");
			// The task is cast from an object, so the caller must store a MarchTroopReq.TroopTask
			// under "task".
			MarchTroopReq.TroopTask troopTask = (MarchTroopReq.TroopTask)_params.GetObject ("task");
			MarchTroopReq req = new MarchTroopReq () {
				targetUid = targetUid,
				targetXy = targetXy,
				kingdom = kingdom,
				heroId = heroId,
				dragonId = dragonId,
				rallyTimeId = rallyTimeId,
				troopTask = troopTask,
				huntDmgBoost = _params.GetInt ("huntDmgBoost")
			};
			// soldiers is a flat comma list of id,count pairs read two pieces at a time. For
			// example, "s1,5,s2,3" yields s1 with 5 and s2 with 3. An empty id slot is skipped, so
			// in "s1,5," the empty third piece adds nothing.
			string soldiersStr = _params.GetString ("soldiers");
			string[] tempStr = soldiersStr.Split (',');
			for (int i = 0; i < tempStr.Length; i+=2)
			{
				if (tempStr[i] != string.Empty)
				{
					SoldierData soldier = new SoldierData () {
						sid = tempStr[i],
						number = int.Parse (tempStr[i+1])
					};
					req.soldiers.Add (soldier);
				}
			}
			HandleProcess ((short)MsgId.ID_MARCH_TROOPS, ProtoUtils.ToArray<MarchTroopReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == 0)
				{
					CloseAll ();
					// The rally tip appears only for a rally task that carries a rallyTimeId; any
					// other successful march just closes all windows.
					if (troopTask == MarchTroopReq.TroopTask.TASK_RALLY && !string.IsNullOrEmpty (_params.GetString ("rallyTimeId")))
					{
						Tips (MessageKey.March_rallySuccess);
					}
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		public void CancelRally (Params _params)
		{
			int rallyId = _params.GetInt ("rallyId");
			// Nothing is sent until the player accepts the Confirm dialog.
			Confirm (MessageKey.Military_cancelRally, delegate {
				CancelRallyReq req = new CancelRallyReq () {
					rallyId = rallyId
				};
				HandleProcess ((short)MsgId.ID_CANCEL_RALLY, ProtoUtils.ToArray<CancelRallyReq> (req), delegate(byte[] pbByteArray) {
					CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if ((int)resp.code == 0)
					{
						// The current view is closed only when it is the rally detail view, so a
						// cancel started from any other screen leaves the view stack unchanged.
						UI.mass.RallyDetailView view = GetCurrentView<UI.mass.RallyDetailView> ();
						if (view != null)
						{
							CloseCurrent ();
						}
					}
					else
					{
						ReportNetError (resp.code);
					}
				});
			});
		}

		public void JoinRally (Params _params)
		{
			int rallyId = _params.GetInt ("rallyId");
			JoinRallyReq req = new JoinRallyReq () {
				rallyId = rallyId
			};
			// Uses the same id,count pair format as StartMarch.
			string soldiersStr = _params.GetString ("soldiers");
			string[] tempStr = soldiersStr.Split (',');
			for (int i = 0; i < tempStr.Length; i+=2)
			{
				if (tempStr[i] != string.Empty)
				{
					SoldierData soldier = new SoldierData () {
						sid = tempStr[i],
						number = int.Parse (tempStr[i+1])
					};
					req.soldiers.Add (soldier);
				}
			}
			HandleProcess ((short)MsgId.ID_JOIN_RALLY, ProtoUtils.ToArray<JoinRallyReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == 0)
				{
					CloseCurrent ();
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		#endregion

		#region Event

		public void SpeedUpTroops(Params _params)
		{
			int troopId = _params.GetInt("troopId");
			int goodsId = _params.GetInt("goodsId");
			int number = _params.GetInt("number");
			// Both the troop id and the goods id must be positive; otherwise only a debug line is
			// logged. number is passed to the server as given.
			if(troopId > 0 && goodsId > 0)
			{
				SpeedUpTroopsReq req = new SpeedUpTroopsReq()
				{
					troopId = troopId,
					goodsId = goodsId,
					number = number
				};
				HandleProcess((short)MsgId.ID_SPEED_UP_TROOPS, ProtoUtils.ToArray<SpeedUpTroopsReq>(req),delegate(byte[] pbByteData){
					CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
					if((int)resp.code == 0)
					{
						// 关闭批量使用界面
						UI.components.BatchUseView batchUseView = GetCurrentView<UI.components.BatchUseView>();
						// The current view is closed only when it is the batch-use view, so a
						// speed-up started from any other screen leaves the view stack alone.
						if (batchUseView != null)
						{
							CloseCurrent();
						}
					}else
						ReportNetError(resp.code);
				});
			}else 
				LogUtils.D("error");
		}

		public void SpeedUpTroopsWithBuy(Params _params)
		{
			int _troopId = _params.GetInt("troopId");
			string _sid = _params.GetString("sid");
			if(_troopId > 0)
			{
				// The shop item's Price is compared with the user's diamonds before anything is
				// sent. For example, a price of 50 against 30 diamonds reports DIAMOND_SHORTAGE
				// and stops, while 50 against 50 goes on to the cost confirmation.
				int diamons = config.Config.Inst.ShopHash[_sid].Price;
				if (diamons > data.Data.Inst.User.diamond)
				{
					ReportNetError(RetCode.DIAMOND_SHORTAGE);
					return;
				}
				// The request is built and sent only from the CheckCostConfirm callback, which
				// receives the price.
				UICommon.Inst.CheckCostConfirm(CostConfirmType.BUY, diamons, delegate {
					SpeedUpTroopsWithBuyReq req = new SpeedUpTroopsWithBuyReq()
					{
						troopId = _troopId,
						sid = _sid
					};
					HandleProcess((short)MsgId.ID_SPEED_UP_TROOPS_WITH_BUY, ProtoUtils.ToArray<SpeedUpTroopsWithBuyReq>(req),delegate(byte[] pbByteData){
						CommonResp resp = ProtoUtils.ParseFrom<CommonResp>(pbByteData);
						if((int)resp.code == 0)
						{
						}else
							ReportNetError(resp.code);
					});
				});
				
			}else 
				LogUtils.D("error");
		}

		#endregion
	}
}
