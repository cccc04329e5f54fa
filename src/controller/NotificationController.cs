/*
 * Reacts to messages the server pushes without a request. RegisterNotifiaction binds each push
 * message id to a private handler on the NetworkManager given to the constructor, so it has to run
 * before pushes are expected. Each handler receives the raw payload bytes, parses its notify type,
 * and updates cached data in Data or LocalCache, the open views, or both. Some pushes carry only
 * ids, and their handlers send follow-up requests through HandleProcess to fetch troop, temple or
 * castle data before refreshing views. Changes that affect alerts are broadcast through
 * GameNotification.
 */
using System;
using UnityEngine;
using manager;
using nornera.proto;
using data;

namespace controller
{
	public class NotificationController : BaseController
	{
		private NetworkManager networkManager;
		
		public NotificationController (NetworkManager _networkManager)
		{
			this.networkManager = _networkManager;
		}
		
		public void RegisterNotifiaction ()
		{
			// 你已经被踢下线
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_KICK_OUT_NOTIFY, KickedOut);
			// 有玩家加入了你的联盟
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_JOIN_UNION_NOTIFY, JoinUnion);
			// 你被踢出联盟
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_KICKED_FROM_UNION_NOTIFY, KickedFromUnion);
			// 捐献科技
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_DONATE_UNION_TECHNOLOGY_NOTIFY, DonateUnionTechnology);
			// 联盟求助
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_UNION_HELP_NOTIFY, AllyUnionHelp);
			// Map元素变化
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_MAP_ELEMENTS_NOTIFY, MapElementsChange);
			// 建造建筑根据客户端显示做要初始化 避免主城拖动的情况
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_BUILDING_NOTIFY, BuildingChange);
			// 集结相关业务 行军相关业务
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_RALLY_REINFORCE_TROOPS_NOTIFY, RallyReinforceTroopsRefresh);
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_CANCEL_RALLY_NOTIFY, RallyCanceled);
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_RALLY_MARCHING_NOTIFY, RallyToMarch);
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_RELATED_TROOPS_NOTIFY, RelatedTroopsChange);
			// 龙首联盟城被破坏
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_DESTROY_UNION_CASTLE_NOTIFY, UnionCastleDestroyRefresh);
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_REFRESH_MAP_ELEMENTS_NOTIFY, RefreshWorldMap);
			// The chat id is copied into a local variable first, then registered the same way as
			// the other ids.
			short chatRefreshCode = 0;
			chatRefreshCode = (short)MsgId.ID_CHAT_NOTIFY;
			networkManager.RegisterNotificationHandler (chatRefreshCode, ChatRefresh);
			networkManager.RegisterNotificationHandler ((short)MsgId.ID_LAZY_DATA_UPDATE_NOTIFY, LazyDataUpdate);
		}

		// 你已经被踢下线
		private void KickedOut (byte[] pbByteArray)
		{
			// UIManager's pending request state is ended first. The game quits only from the
			// alert's callback, after the player acknowledges the alert.
			UIManager.Inst.EndRequest();
			UIManager.Inst.Alert (MessageKey.Common_kickOut, delegate {
				GameSystem.Inst.Quit();
			});
		}

		// 你被踢出联盟
		private void KickedFromUnion (byte[] pbByteArray)
		{
			// As on leaving (UnionController.LeaveUnionFunc) the alliance's views close; they close at
			// the frame's end, and the data goes after that, so no open view redraws the deleted alliance.
			LocalCache.Inst.UnionDiplomacyRestZero();
			CloseAll();
			// The coroutine runs on UIManager through StartCoroutine so that its wait can span the
			// end of the frame.
			UIManager.Inst.StartCoroutine(DeleteUnionAfterClose());
		}

		private System.Collections.IEnumerator DeleteUnionAfterClose ()
		{
			// After the wait, the union is dropped and UNION_ENTER_OR_EXIST is broadcast so
			// listeners learn that union membership changed.
			yield return new WaitForEndOfFrame();
			// 解散联盟 或者你被踢出联盟
			data.Data.Inst.DeleteUnion ();
			GameNotification.Inst.SendNotifiaction(NotificationType.UNION_ENTER_OR_EXIST);
		}

		// 有玩家加入了你的联盟
		private void JoinUnion (byte[] pbByteArray)
		{
			// Both the union data and the union list from the push are passed to Data.Init; no
			// view is refreshed here.
			JoinUnionNotify resp = ProtoUtils.ParseFrom<JoinUnionNotify> (pbByteArray);
			// 联盟数据
			data.Data.Inst.Init (resp.unionData);
			data.Data.Inst.Init (resp.unionListData);
		}

		// 有玩家捐献了科技
		private void DonateUnionTechnology (byte[] pbByteArray)
		{
		}

		// 联盟求助 帮助我
		private void AllyUnionHelp (byte[] pbByteArray)
		{
			UnionHelpNotify resp = ProtoUtils.ParseFrom<UnionHelpNotify> (pbByteArray);
			// A tip shows only when the push names a helper; the name fills the tip text, which
			// uses the union-help icon.
			if (!string.IsNullOrEmpty (resp.helperName))
			{
				Tips (MessageKey.Notification_helpMe, GameTips.TIPSICON.UNIONHELP, resp.helperName);
			}
		}

		// 地图中的元素需要删除的 需要更新 坐标列表
		private void MapElementsChange (byte[] pbByteArray)
		{
			MapElementNotify resp = ProtoUtils.ParseFrom<MapElementNotify> (pbByteArray);
			Params param;
			Params paramTemp = new Params ();
			paramTemp.Add ("notify", resp);
			param = paramTemp;
			
			// When the world scene is loaded, it receives the whole notify first. The cached
			// occupied coordinates below are updated whether or not the scene is loaded.
			WorldSceneLogic sceneLogic = ObjectUtils.WorldSceneLogic ();
			if (sceneLogic != null)
			{
				sceneLogic.MapElementChange(resp);
			}

			// sendAlert records whether any of the removed-coordinate, troop, mine or treasure
			// lists was non-empty, so ALERT_CHANGE is sent at most once per push. Temple changes
			// never set it.
			bool sendAlert = false;
			// 地图上报障碍物变化
			if (resp.removeXys.Count > 0)
			{
				resp.removeXys.ForEach(delegate(int xy) {
					LocalCache.Inst.OccupiedXy.Remove(xy);
				});
				sendAlert = true;
			}
			// 删除相关行军
			if (resp.removeTroopsIds.Count > 0)
			{
				LocalCache.Inst.RelatedTroopsDelete(resp.removeTroopsIds);
				sendAlert = true;
			}
			// 更新相关行军
			if (resp.marchingTroopss.Count > 0)
			{
				LocalCache.Inst.RelatedTroopsChange(resp.marchingTroopss);
				sendAlert = true;
			}
			// 世界上的矿点变化
			if (resp.worldMines.Count > 0)
			{
				// A mine with a positive collectingUid is marked occupied; otherwise its
				// coordinate is freed. For example, a collectingUid of 0 removes worldMine.xy from
				// OccupiedXy.
				resp.worldMines.ForEach(delegate(WorldMine worldMine) {
					if (worldMine.collectingUid > 0)
					{
						LocalCache.Inst.OccupiedXy.Add(worldMine.xy);
					}else
					{
						LocalCache.Inst.OccupiedXy.Remove(worldMine.xy);
					}
				});
				sendAlert = true;
			}
			// 世界上的宝藏变化
			if (resp.worldTreasures.Count > 0)
			{
				// Treasures follow the same rule, using diggingUid.
				resp.worldTreasures.ForEach(delegate(WorldTreasure worldTreasure) {
					if (worldTreasure.diggingUid > 0)
					{
						LocalCache.Inst.OccupiedXy.Add(worldTreasure.xy);
					}else
					{
						LocalCache.Inst.OccupiedXy.Remove(worldTreasure.xy);
					}
				});
				sendAlert = true;
			}
			if (resp.worldTemples != null && resp.worldTemples.Count > 0)
			{
				// 如果当前是神殿面板 刷新
				UI.world.TempleView templeView = GetCurrentView<UI.world.TempleView>();
				if (templeView != null)
				{
					foreach (WorldTemple temple in resp.worldTemples)
					{
						// Only a temple view that is on top is refreshed, and only when one of the
						// changed temples has its Tid. The break limits this to one refresh per
						// push.
						if (temple.tid.Equals(templeView.Tid))
						{
							templeView.RefreshUIData();
							break;
						}
					}
				}
			}
			if (sendAlert)
			{
				GameNotification.Inst.SendNotifiaction (NotificationType.ALERT_CHANGE, null);
			}
		}

		// 相关行军信息变化通知
		private void RelatedTroopsChange (byte[] pbByteArray)
		{
			RelatedTroopsNotify resp = ProtoUtils.ParseFrom<RelatedTroopsNotify> (pbByteArray);
			// The marching troops list goes to LocalCache, and ALERT_CHANGE is broadcast every
			// time, even when the list is empty.
			LocalCache.Inst.RelatedTroopsChange(resp.marchingTroopss);
			GameNotification.Inst.SendNotifiaction (NotificationType.ALERT_CHANGE, null);
		}

		private void BuildingChange (byte[] pbByteArray)
		{
			// Only the building id is forwarded, and only when the city scene is loaded.
			BuildingNotify resp = ProtoUtils.ParseFrom<BuildingNotify> (pbByteArray);
			CitySceneLogic sceneLogic = ObjectUtils.CitySceneLogic ();
			if (sceneLogic != null)
			{
				sceneLogic.BuildingChange(resp.buildingId);
			}
		}

		#region 集结相关业务 行军相关业务

		// 集结相关业务 行军相关业务 根据收到的帮助
		private void RallyReinforceTroopsRefresh(byte[] pbByteArray)
		{
			RallyReinforceTroopsNotify resp = ProtoUtils.ParseFrom<RallyReinforceTroopsNotify> (pbByteArray);
			// Each positive id starts its own follow-up request, so one push can start up to four
			// requests. An id of 0 or below skips that kind.
			if (resp.rallyId > 0)
			{
				RallyTroopsRefresh(resp.rallyId);
			}
			if (resp.reinforceId > 0)
			{
				ReinforceTroopsRefresh(resp.reinforceId);
			}
			if (resp.tempId > 0)
			{
				TempleTroopsRefresh(resp.tempId);	
			}
			if (resp.unionCastleUnionId > 0)
			{
				UnionCastleInfoRefresh(resp.unionCastleUnionId);
			}
		}

		private void RallyTroopsRefresh(int rallyTaskId)
		{
			GetRallyTroopsReq req = new GetRallyTroopsReq () {
				rallyId = rallyTaskId
			};
			
			// Views are looked up with GetOpenedView. The troops speed view and the rally detail
			// view both receive the same troopsDatas, and a null list leaves both untouched.
			HandleProcess ((short)MsgId.ID_GET_RALLY_TROOPS, ProtoUtils.ToArray<GetRallyTroopsReq> (req), delegate(byte[] pbByteArr) {
				GetRallyTroopsResp resp = ProtoUtils.ParseFrom<GetRallyTroopsResp> (pbByteArr);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					if (resp.troopsDatas != null)
					{
						UI.components.TroopsSpeedView troopsSpeedView = UIManager.GetOpenedView<UI.components.TroopsSpeedView> ();
						if (troopsSpeedView != null)
						{
							troopsSpeedView.UpdateRallyTroops (resp.troopsDatas);
						}
						UI.mass.RallyDetailView rallyView = UIManager.GetOpenedView<UI.mass.RallyDetailView> ();
						if (rallyView != null)
						{
							rallyView.SetRallyTroops (resp.troopsDatas);
						}
					}
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		private void ReinforceTroopsRefresh(int reinforceTaskId)
		{
			GetReinforceTroopsReq req = new GetReinforceTroopsReq () {
				reinforceId = reinforceTaskId
			};
			
			// Follows the same flow as RallyTroopsRefresh, except that AssistDefDetailView takes
			// the reinforce troops.
			HandleProcess ((short)MsgId.ID_GET_REINFORCE_TROOPS, ProtoUtils.ToArray<GetReinforceTroopsReq> (req), delegate(byte[] pbByteArr) {
				GetReinforceTroopsResp resp = ProtoUtils.ParseFrom<GetReinforceTroopsResp> (pbByteArr);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					if (resp.troopsDatas != null)
					{
						UI.components.TroopsSpeedView troopsSpeedView = UIManager.GetOpenedView<UI.components.TroopsSpeedView> ();
						if (troopsSpeedView != null)
						{
							troopsSpeedView.UpdateRallyTroops (resp.troopsDatas);
						}
						UI.mass.AssistDefDetailView rallyView = UIManager.GetOpenedView<UI.mass.AssistDefDetailView> ();
						if (rallyView != null)
						{
							rallyView.SetReinforceTroops (resp.troopsDatas);
						}
					}
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		private void TempleTroopsRefresh(int templeId)
		{
			TempleTroopsReq req = new TempleTroopsReq () {
				tempId = templeId
			};
			
			// On success, the same response feeds three views. TEMPLE_NO_COMMANDER instead closes
			// the current view when a temple troops view is open, and reports no error.
			HandleProcess ((short)MsgId.ID_TEMPLE_TROOPS, ProtoUtils.ToArray<TempleTroopsReq> (req), delegate(byte[] pbByteArr) {
				TempleTroopsResp resp = ProtoUtils.ParseFrom<TempleTroopsResp> (pbByteArr);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					UI.components.TroopsSpeedView troopsSpeedView = UIManager.GetOpenedView<UI.components.TroopsSpeedView> ();
					if (troopsSpeedView != null)
					{
						troopsSpeedView.UpdateRallyTroops (resp.troopsDatas);
					}
					UI.mass.AssistDefDetailView rallyView = UIManager.GetOpenedView<UI.mass.AssistDefDetailView> ();
					if (rallyView != null)
					{
						rallyView.SetReinforceTargetInfo (resp);
					}
					
					UI.world.TempleTroopsView templeView = UIManager.GetOpenedView<UI.world.TempleTroopsView> ();
					if (templeView != null)
					{
						templeView.SetTempleTroops (resp);
					}
				}else if (resp.code == RetCode.TEMPLE_NO_COMMANDER)
				{
					UI.world.TempleTroopsView templeView = UIManager.GetOpenedView<UI.world.TempleTroopsView> ();
					if (templeView != null)
					{
						UIManager.Inst.CloseCurrent ();
					}
				}else
				{
					ReportNetError (resp.code);
				}
			});
		}

		private void UnionCastleInfoRefresh(int unionCastleUnionId)
		{
			UnionCastleInfoReq req = new UnionCastleInfoReq () {
				unionId = unionCastleUnionId
			};
			
			// The troops speed view receives only the castle's troopsDatas, while the other two
			// views receive the whole castle info object.
			HandleProcess ((short)MsgId.ID_UNION_CASTLE_INFO, ProtoUtils.ToArray<UnionCastleInfoReq> (req), delegate(byte[] pbByteArray) {
				UnionCastleInfoResp resp = ProtoUtils.ParseFrom<UnionCastleInfoResp> (pbByteArray);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					UI.components.TroopsSpeedView troopsSpeedView = UIManager.GetOpenedView<UI.components.TroopsSpeedView> ();
					if (troopsSpeedView != null)
					{
						troopsSpeedView.UpdateRallyTroops (resp.unionCastleInfo.troopsDatas);
					}
					UI.mass.AssistDefDetailView rallyView = UIManager.GetOpenedView<UI.mass.AssistDefDetailView> ();
					if (rallyView != null)
					{
						rallyView.SetReinforceTargetInfo (resp.unionCastleInfo);
					}
					UI.world.UnionCastleInfoView castleView = UIManager.GetOpenedView<UI.world.UnionCastleInfoView> ();
					if (castleView != null)
					{
						castleView.SetUnionCastleInfo (resp.unionCastleInfo);
					}
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}
		
		// 集结被取消 队长行军撤回
		private void RallyCanceled(byte[] pbByteArray)
		{
			// The payload is not parsed; this handler only shows a tip, and RallyToMarch below
			// does the same.
			Tips (MessageKey.Mass_cancelRally, GameTips.TIPSICON.NORMAL);
		}

		// 集结到了 进行行军
		private void RallyToMarch(byte[] pbByteArray)
		{
			Tips (MessageKey.Mass_rallyMarch, GameTips.TIPSICON.NORMAL);
		}

		// 龙首联盟城被破坏
		private void UnionCastleDestroyRefresh(byte[] pbByteArray)
		{
			// Without cached castle data, nothing happens. Otherwise the cached castle xy is set
			// to 0, the union home view is redrawn only if it is current, and a tip shows.
			if (data.Data.Inst.UnionCastle != null)
			{
				data.Data.Inst.UnionCastle.xy = 0;
				UI.union.UnionHomeView unionHome = UIManager.GetCurrentView<UI.union.UnionHomeView> ();
				if (unionHome != null)
				{
					unionHome.SetUnionCastle ();
				}
				Tips (MessageKey.Union_castleDestroyed, GameTips.TIPSICON.NORMAL);
			}
		}
		#endregion

		/// <summary>
		/// 聊天对话变化推送.
		/// </summary>
		/// <param name="pbByteArray">Pb byte array.</param>
		private void ChatRefresh(byte[] pbByteArray)
		{

			ChatNotify resp = ProtoUtils.ParseFrom<ChatNotify>(pbByteArray);
			// GameObject.Find returns null when no "UIPanel" exists, and both scene UIs are then
			// skipped; which of the city or world UI is present decides where the message
			// goes.
			GameObject uiPanel = GameObject.Find ("UIPanel");
			CitySceneUI citySceneUI = uiPanel != null ? uiPanel.GetComponent<CitySceneUI> () : null;
			if (citySceneUI != null && citySceneUI.ui != null)
			{
				LogUtils.D("------------chat in citySceneUI");
				// The city UI's ui field is cast to MainView and the world UI's to WorldMainView,
				// so each must hold that type. The two checks are independent, so a panel with
				// both components passes the message to both.
				UI.main.MainView main = (UI.main.MainView)citySceneUI.ui;
				main.ChatMsgNotify (resp.chatChannel, resp.chatMessage);
			}

			WorldSceneUI worldSceneUI = uiPanel != null ? uiPanel.GetComponent<WorldSceneUI> () : null;
			if (worldSceneUI != null && worldSceneUI.ui != null)
			{
				LogUtils.D("------------chat in worldSceneUI");
				UI.main.WorldMainView main = (UI.main.WorldMainView)worldSceneUI.ui;
				main.ChatMsgNotify (resp.chatChannel, resp.chatMessage);
			}
			// 如果当前有聊天界面 则更新聊天数据
			UI.chat.ChatView chatView = UIManager.GetOpenedView<UI.chat.ChatView> ();
			if (chatView != null)
			{
				chatView.AddMessageNotify(resp.chatChannel, resp.chatMessage);
			}
		}

		// 惰性更新数据同步
		private void LazyDataUpdate (byte[] pbByteArray)
		{
			LazyDataUpdateNotify resp = ProtoUtils.ParseFrom<LazyDataUpdateNotify>(pbByteArray);
			// Unread mail and alliance red-dot data are written to LocalCache before any view's
			// update method is called.
			LocalCache.Inst.UpdateUnreadMail(resp.unreadMail);
			LocalCache.Inst.UpdateAllianceLazyRedDot(resp.unionDiplomacy);
			// Uses the same UIPanel lookup as ChatRefresh, with the same two independent scene UI
			// checks.
			GameObject uiPanel = GameObject.Find ("UIPanel");
			CitySceneUI citySceneUI = uiPanel != null ? uiPanel.GetComponent<CitySceneUI> () : null;
			if (citySceneUI != null && citySceneUI.ui != null)
			{
				UI.main.MainView main = (UI.main.MainView)citySceneUI.ui;
				main.UpdateLazyNotifyData();
			}
			WorldSceneUI worldSceneUI = uiPanel != null ? uiPanel.GetComponent<WorldSceneUI> () : null;
			if (worldSceneUI != null && worldSceneUI.ui != null)
			{
				UI.main.WorldMainView main = (UI.main.WorldMainView)worldSceneUI.ui;
				main.UpdateLazyNotifyData();
			}
			// The mail red dots are redrawn only when the mail home is current, while the union
			// home is found with GetOpenedView.
			UI.mail.MailHomeView mailHome = UIManager.GetCurrentView<UI.mail.MailHomeView> ();
			if (mailHome != null)
			{
				mailHome.RedDot4Tab();
			}
			UI.union.UnionHomeView unionHome = UIManager.GetOpenedView<UI.union.UnionHomeView> ();
			if (unionHome != null)
			{
				unionHome.RedDot4HomeBtns();
			}
		}

		// 刷新世界地图
		private void RefreshWorldMap(byte[] pbByteArray)
		{
			// Does nothing when the world scene is not loaded; the payload is never read.
			WorldSceneLogic sceneLogic = ObjectUtils.WorldSceneLogic ();
			if (sceneLogic != null)
			{
				sceneLogic.RefreshMap();
			}
		}
	}
}
