/*
 * Sends the player-role requests: equipping and unequipping armor, suicide, revive, ransom and
 * reward payments, talent points and groups, armor memories, the role's hero, renaming,
 * blacklisting and battalion savers. Each public method reads its inputs from a Params bag, builds
 * a proto request and passes HandleProcess a message id, the serialized bytes and a callback. The
 * callback parses the response and either updates the UI or local data, or calls ReportNetError
 * with the returned code. Methods that cost an item do not send at once: they open UseGoodsView
 * with a goods id and an Action that holds the real request, so the request goes out only if that
 * Action is invoked.
 */
using System;

using nornera.proto;
using manager;
using UI;
using UI.role;

namespace controller
{
	public class RoleController : BaseController
	{
		public RoleController() : base()
		{
		}

		/// <summary>
		/// Only ids above zero are sent; zero, negative or absent ids just log. On success the open
		/// ChangeArmorView, if any, is told with false before the current view is closed.
		/// </summary>
		public void EquipArmorFunc(Params _params){
			int id = _params.GetInt("id");
			if (id > 0) {
				EquipReq request = new EquipReq ();
				request.armorId = id;
				HandleProcess ((Int16)MsgId.ID_EQUIP, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						ChangeArmorView view = UIManager.GetCurrentView<ChangeArmorView>();
						if(view != null) {
							view.BuffChangeCallBack(false);
						}
						CloseCurrent ();
					} else {
						ReportNetError (result.code);
					}
				});
			} else {
				LogUtils.D ("error");
			}
		}

		/// <summary>
		/// Same id rule as EquipArmorFunc, but on success the armor view gets true and a refresh
		/// with the "EquipZero" tag, and the current view stays open.
		/// </summary>
		public void UnequipArmorFunc(Params _params){
			int id = _params.GetInt("id");
			if (id > 0) {
				UnEquipReq request = new UnEquipReq ();
				request.armorId = id;
				HandleProcess ((Int16)MsgId.ID_UN_EQUIP, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						ChangeArmorView view = UIManager.GetCurrentView<ChangeArmorView>();
						if(view != null) {
							view.BuffChangeCallBack(true);
							view.RefreshDataUnequip("EquipZero");
						}
					} else {
						ReportNetError (result.code);
					}
				});
			} else {
				LogUtils.D ("error");
			}
		}

		/// <summary>
		/// Refused locally when the time left until stateEndTime is under the configured
		/// RoleSuicideTime, e.g. 100 left against 300 shows the alert and sends nothing. Otherwise
		/// it first asks the server how many suicide goods are needed, and only then offers them.
		/// </summary>
		public void SuicideFunc(){
			if (data.Data.Inst.UserRole.stateEndTime - GameUtils.NowUTC () < config.Config.Inst.Constants.RoleSuicideTime) {
				Tips(MessageKey.Role_cannotSuicide, GameTips.TIPSICON.ALERT);
				return;
			}
			string gid = config.Config.Inst.GoodsIds.SuicideGoodsId;
			GetSuicideGoodsReq request = new GetSuicideGoodsReq ();
			HandleProcess ((Int16)MsgId.ID_GET_SUICIDE_GOODS, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				GetSuicideGoodsResp result = ProtoUtils.ParseFrom<GetSuicideGoodsResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					// The goods window gets the item id, the server's required count as needNum
					// and the deferred suicide request; this bag carries no "type" entry.
					Params _p = new Params ();
					_p ["targetId"] = gid;
					_p ["needNum"] = result.number;
					Action _action = delegate() {
						SuicideReq _req = new SuicideReq ();
						HandleProcess ((Int16)MsgId.ID_SUICIDE, ProtoUtils.ToArray (_req), delegate(Byte[] _pbByteArray) {
							CommonResp _result = ProtoUtils.ParseFrom<CommonResp> (_pbByteArray);
							if (_result.code == RetCode.SUCCESS) {
								CloseCurrent ();
							} else {
								ReportNetError (_result.code);
							}
						});
					};
					_p ["action"] = _action;
					UIManager.OpenWindow<UI.components.UseGoodsView> (_p);
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// A state of exactly "free" sends the revive request at once and only plays the sound; any
		/// other state goes through the goods window, whose action also closes the current view on
		/// success.
		/// </summary>
		public void CompleteReviveFunc(Params tempParams){
			string state = tempParams.GetString ("state");
			if (state.Equals("free")) {
				CompleteReviveReq request = new CompleteReviveReq ();
				HandleProcess ((Int16)MsgId.ID_COMPLETE_REVIVE, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						MusicUtils.PlaySound("relive_lord", 1); 
					} else {
						ReportNetError (result.code);
					}
				});
			} else{
				string gid = config.Config.Inst.GoodsIds.ReviveGoodsId;
				Params _p = new Params ();
				_p ["type"] = "goods";
				_p ["targetId"] = gid;
				Action _action = delegate() {
					CompleteReviveReq request = new CompleteReviveReq ();
					HandleProcess ((Int16)MsgId.ID_COMPLETE_REVIVE, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
						CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
						if (result.code == RetCode.SUCCESS) {
							CloseCurrent ();
							MusicUtils.PlaySound("relive_lord", 1); 
						} else {
							ReportNetError (result.code);
						}
					});
				};
				_p ["action"] = _action;
				UIManager.OpenWindow<UI.components.UseGoodsView> (_p);
			}
		}

		/// <summary>
		/// The crystal check runs on locally cached data: with 50 crystal and a ransom of 80 the
		/// shortage error is shown and no request is sent. A successful reply needs no client
		/// action here.
		/// </summary>
		public void PayRansomFunc(){
			long currentCrystal = data.Data.Inst.City.crystal;
			int ransom = data.Data.Inst.UserRole.ransom;
			if (currentCrystal >= ransom) {
				PayRansomReq request = new PayRansomReq ();
				HandleProcess ((Int16)MsgId.ID_PAY_RANSOM, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
					} else {
						ReportNetError (result.code);
					}
				});
			} else {
				ReportNetError (RetCode.CRYSTAL_SHORTAGE);
			}
		}

		/// <summary>
		/// The reward amount is checked against local crystal the same way as the ransom, and only
		/// a reward the player can cover is sent to the server.
		/// </summary>
		public void PostRewardFunc(Params _params){
			int crystal = _params.GetInt ("reward");
			long currentCrystal = data.Data.Inst.City.crystal;
			if (currentCrystal >= crystal) {
				PostRewardReq request = new PostRewardReq ();
				request.crystal = crystal;
				HandleProcess ((Int16)MsgId.ID_POST_REWARD, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						UIManager.CloseCurrent();
					} else {
						ReportNetError (result.code);
					}
				});
			} else {
				ReportNetError (RetCode.CRYSTAL_SHORTAGE);
			}
		}

		/// <summary>
		/// The talent id, points and group go to the server unchecked. On success the talent's
		/// config entry is read from TalentHash by tid and its level comes from RoleCommon for the
		/// same group; both feed the success tip.
		/// </summary>
		public void SetTalentPointFunc(Params _params){
			string tid = _params.GetString ("tid");
			int addPoint = _params.GetInt ("addPoint");
			int talentGroup = _params.GetInt("talentGroup");
			SetTalentPointReq request = new SetTalentPointReq ();
			request.talentGroup = talentGroup;
			request.tid = tid;
			request.addPoint = addPoint;
			HandleProcess ((Int16)MsgId.ID_SET_TALENT_POINT, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					config.Talent tempTalent = config.Config.Inst.TalentHash [tid];
					int level = RoleCommon.Inst.GetTalentLevel(tid, talentGroup);
					UIManager.PlainTips(Locale.Text(LocaleKey.TalentDetail_upgradeSuccess, tempTalent.Name, level), GameTips.TIPSICON.NORMAL);
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// The reset costs the reset goods item, so the request waits in the goods window. On
		/// success the current view is closed first and then the TalentConfigView now current, if
		/// any, is refreshed.
		/// </summary>
		public void ResetTalentPointFunc(Params _params){
			int talentGroup =  _params.GetInt("talentGroup");
			string gid = config.Config.Inst.GoodsIds.ResetTalentPointGoodsId;
			Params _p = new Params ();
			_p["type"] = "goods";
			_p ["targetId"] = gid;
			Action _action = delegate() {
				ResetTalentPointReq request = new ResetTalentPointReq ();
				request.talentGroup = talentGroup;
				HandleProcess ((Int16)MsgId.ID_RESET_TALENT_POINT, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						CloseCurrent ();

						TalentConfigView tempView = UIManager.GetCurrentView<TalentConfigView>();
						if(tempView != null){
							tempView.RefreshData();
						}
					} else {
						ReportNetError (result.code);
					}
				});
			};
			_p["action"] = _action;
			UIManager.OpenWindow<UI.components.UseGoodsView> (_p);
		}

		/// <summary>
		/// Applying a talent group is free once the free-change technology is at its top level,
		/// meaning its level equals the number of entries in its upgrade list, e.g. level 5 with 5
		/// entries. Below that, or with no such technology, the same request is wrapped in a goods
		/// window that uses the reset goods id.
		/// </summary>
		public void ApplyTalentFunc(Params _params){
			int talentGroup = _params.GetInt("talentGroup");
			bool isCanUseTechnology = false;
			string gid = config.Config.Inst.GoodsIds.ResetTalentPointGoodsId;
			string tid = config.Config.Inst.TechnologyIds.FreeChangeTalentId;
			Technology technology = data.Data.Inst.TechnologyByTid(tid);
			if(technology != null){
				isCanUseTechnology = (technology.level == config.Config.Inst.TechnologyUpgradeHashList[tid].Array.Count);
			} 
			
			if(isCanUseTechnology == true)
			{
				ApplyTalentReq request = new ApplyTalentReq();
				request.talentGroup = talentGroup;
				HandleProcess((short)MsgId.ID_APPLY_TALENT, ProtoUtils.ToArray(request), delegate(byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						UIManager.CloseCurrent();
					}
					else {
						ReportNetError(result.code);
					}
				});
			}else{
				Params _p = new Params ();
				_p ["type"] = "goods";
				_p ["targetId"] = gid;
				Action _action = delegate() {
					ApplyTalentReq request = new ApplyTalentReq();
					request.talentGroup = talentGroup;
					HandleProcess((short)MsgId.ID_APPLY_TALENT, ProtoUtils.ToArray(request), delegate(byte[] pbByteArray) {
						CommonResp result = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
						if (result.code == RetCode.SUCCESS) {
							UIManager.CloseCurrent();
						}
						else {
							ReportNetError(result.code);
						}
					});
				};
				_p["action"] = _action;
				UIManager.OpenWindow<UI.components.UseGoodsView>(_p);
			}
		}

		/// <summary>
		/// Renames a talent group; the name is sent as given, with no local check.
		/// </summary>
		public void SetTalentMemoryNameFunc(Params _params){
			string name = _params.GetString ("name");
			int talentGroup = _params.GetInt ("talentGroup");
			SetTalentMemoryNameReq request = new SetTalentMemoryNameReq ();
			request.talentGroup = talentGroup;
			request.name = name;
			HandleProcess ((Int16)MsgId.ID_SET_TALENT_MEMORY_NAME, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					CloseCurrent();
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// On success the TalentConfigView, if it is the current view, refreshes to show the
		/// applied memory.
		/// </summary>
		public void ApplyArmorMemoryFunc(Params _params){
			int memoryId = _params.GetInt("memoryId");
			ApplyArmorMemoryReq request = new ApplyArmorMemoryReq ();
			request.memoryId = memoryId;
			HandleProcess ((Int16)MsgId.ID_APPLY_ARMOR_MEMORY, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					TalentConfigView tempView = UIManager.GetCurrentView<TalentConfigView>();
					if(tempView != null){
						tempView.RefreshData();
					}
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// Clearing a memory costs the clear-memory goods item, so the request only runs from the
		/// goods window action.
		/// </summary>
		public void ClearArmorMemoryFunc (Params _params){
			int memoryId = _params.GetInt ("memoryId");
			string gid = config.Config.Inst.GoodsIds.ClearEquipmentMemoryGoodsId;
			Params _p = new Params ();
			_p ["type"] = "goods";
			_p ["targetId"] = gid;
			Action _action = delegate() {
				ClearArmorMemoryReq request = new ClearArmorMemoryReq ();
				request.memoryId = memoryId;
				HandleProcess ((Int16)MsgId.ID_CLEAR_ARMOR_MEMORY, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						CloseCurrent();
					} else {
						ReportNetError (result.code);
					}
				});
			};
			_p ["action"] = _action;
			UIManager.OpenWindow<UI.components.UseGoodsView> (_p);
		}

		/// <summary>
		/// Assigns an armor id to a memory slot; both ids are sent unchecked.
		/// </summary>
		public void SetArmorMemoryFunc(Params _params){
			int memoryId = _params.GetInt("memoryId");
			int armorId = _params.GetInt("armorId");
			SetArmorMemoryReq request = new SetArmorMemoryReq ();
			request.memoryId = memoryId;
			request.armorId = armorId;
			HandleProcess ((Int16)MsgId.ID_SET_ARMOR_MEMORY, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					UIManager.CloseCurrent();
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// Renames an armor memory, with no local check on the name.
		/// </summary>
		public void SetArmorMemoryNameFunc(Params _params){
			int memoryId = _params.GetInt("memoryId");
			string name = _params.GetString("name");
			SetArmorMemoryNameReq request = new SetArmorMemoryNameReq ();
			request.memoryId = memoryId;
			request.name = name;
			HandleProcess ((Int16)MsgId.ID_SET_ARMOR_MEMORY_NAME, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					CloseCurrent();
				} else {
					ReportNetError (result.code);
				}
			});
		}
		/// <summary>
		/// Sets the role's hero from the given heroId and closes the current view on success.
		/// </summary>
		public void SetUserRoleHeroFunc(Params _params){
			int heroId = _params.GetInt ("heroId");
			SetUserRoleHeroReq request = new SetUserRoleHeroReq ();
			request.heroId = heroId;
			HandleProcess ((Int16)MsgId.ID_SET_USER_ROLE_HERO, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					UIManager.CloseCurrent();
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// The local renamed flag is set only after the server accepts the new name.
		/// </summary>
		public void ChangeUserNameFunc(Params _params){
			string name = _params.GetString("name");
			ChangeUserNameReq request = new ChangeUserNameReq ();
			request.userName = name;
			HandleProcess ((Int16)MsgId.ID_CHANGE_USER_NAME, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					CloseCurrent();
					data.LocalData.Inst.SetRoleRenamed ();
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// The target uid is sent; userName is used only in the success tip, and closePop chooses
		/// whether the popup is hidden afterward.
		/// </summary>
		public void InBlackListFunc(Params _parmas){
			string _userName = _parmas.GetString ("userName");
			bool _closePop = _parmas.GetBool ("closePop");
			BlacklistedUserReq request = new BlacklistedUserReq ();
			request.targetUid = _parmas.GetInt ("uid");
			HandleProcess ((Int16)MsgId.ID_BLACKLISTED_USER, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					Tips(MessageKey.RoleInfo_inBlack, GameTips.TIPSICON.NORMAL, _userName);
					if(_closePop == true){
						UIManager.HidePopup();
					}
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// Takes the blacklist entry id, not the user's uid, as its key; tips and popup handling
		/// match InBlackListFunc.
		/// </summary>
		public void OutBlackListFunc(Params _params){
			string _userName = _params.GetString ("userName");
			bool _closePop = _params.GetBool ("closePop");
			UnBlacklistedUserReq request = new UnBlacklistedUserReq ();
			request.blacklistId = _params.GetInt ("blackId");
			HandleProcess ((Int16)MsgId.ID_UN_BLACKLISTED_USER, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					Tips(MessageKey.RoleInfo_outBlack, GameTips.TIPSICON.NORMAL, _userName);
					if(_closePop == true){
						UIManager.HidePopup();
					}
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// The soldiers string holds alternating sid and count entries split by commas, so
		/// "s1,5,s2,3" adds two SoldierData items; a pair whose sid is empty is skipped, and the
		/// loop steps by two.
		/// </summary>
		public void SetBattalionSaverFunc(Params _params){
			int _saverId = _params.GetInt("saverId");
			SetBattalionSaverReq request = new SetBattalionSaverReq (){
				battalionSaverId = _saverId,
				heroId = _params.GetInt("heroId"),
				dragonId = _params.GetInt("dragonId")
			};
			string _soliders = _params.GetString("soldiers");
			string[] _solNumber = _soliders.Split(',');
			for(int i = 0; i < _solNumber.Length; i += 2){
				if(_solNumber[i] != string.Empty){
					SoldierData soldier = new SoldierData(){
						sid = _solNumber[i],
						number = int.Parse(_solNumber[i+1])
					};
					request.soldiers.Add(soldier);
				}
			}
			HandleProcess ((Int16)MsgId.ID_SET_BATTALION_SAVER, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					// LocalUid is set to the current user's uid just before the saver's hero and
					// dragon flags are stored, keyed by saver id.
					data.LocalData.Inst.LocalUid = data.Data.Inst.User.uid;
					data.LocalData.Inst.SetBattalionSaverRecord(_saverId, _encodeSaverCheck(_params.GetBool("heroCheck"), _params.GetBool("dragonCheck")));
					CloseCurrent();
				} else {
					ReportNetError (result.code);
				}
			});
		}

		/// <summary>
		/// A name failing IsValidName shows the empty-name alert and sends nothing; a saverId of
		/// zero or less is ignored without any message.
		/// </summary>
		public void SetBattalionSaverNameFunc(Params _params){
			string _name = _params.GetString("name");
			int _saverId = _params.GetInt("saverId");
			if(!GameUtils.IsValidName(_name)){
				Tips(MessageKey.ChangeNameTag_empty, GameTips.TIPSICON.ALERT);
				return;
			}
			if(_saverId > 0){
				SetBattalionSaverNameReq request = new SetBattalionSaverNameReq (){
					battalionSaverId = _saverId,
					name = _name
				};
				HandleProcess ((Int16)MsgId.ID_SET_BATTALION_SAVER_NAME, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
					CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
					if (result.code == RetCode.SUCCESS) {
						CloseCurrent();
					} else {
						ReportNetError (result.code);
					}
				});
			}
		}

		/// <summary>
		/// Packs the two flags into one decimal number with hero in the tens and dragon in the
		/// units: hero only gives 10, dragon only 1, both 11, neither 0.
		/// </summary>
		private int _encodeSaverCheck(bool heroCheck, bool dragonCheck){
			int _heroInt = heroCheck ? 1 : 0;
			int _dragonInt = dragonCheck ? 1 : 0;
			return _heroInt * 10 + _dragonInt;
		}
	}
}
