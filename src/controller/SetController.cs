/*
 * Sends settings and rank-list requests: a language change, a rank list of a given type and one
 * notification's on/off state, each reporting server errors through ReportNetError.
 */
using System;

using nornera.proto;
using manager;
using data;

namespace controller
{
	public class SetController:BaseController
	{
		public SetController() : base()
		{
		}
		
		/// <summary>
		/// Success needs no client action; only errors are shown.
		/// </summary>
		public void ModifySettingsFunc(Params _params){
			string language = _params.GetString ("language");
			ModifySettingsReq request = new ModifySettingsReq ();
			request.language = language;
			
			HandleProcess ((Int16)MsgId.ID_MODIFY_SETTINGS, ProtoUtils.ToArray (request), delegate(Byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if (result.code == RetCode.SUCCESS) {
				} else {
					ReportNetError (result.code);
				}
			});
		}

		public void GetRankListFunc(Params _params){
			int type = _params.GetInt("type");
			GetRankListReq request = new GetRankListReq();
			// The integer is cast straight to the RankType enum, and C# does not check that the
			// value names a defined member.
			request.rankType = (GetRankListReq.RankType)type;
			HandleProcess((short)MsgId.ID_GET_RANK_LIST, ProtoUtils.ToArray(request), delegate(byte[] pbByteArray) {
				GetRankListResp result = ProtoUtils.ParseFrom<GetRankListResp>(pbByteArray);
				if (result.code == RetCode.SUCCESS) {
					// The result reaches only a RankInfoView that is still the current view;
					// otherwise the response is dropped.
					UI.set.RankInfoView view = UIManager.GetCurrentView<UI.set.RankInfoView>();
					if(view != null)
						view.ServerDataCallBack(result);
				} else {
					ReportNetError(result.code);
				}
			});
		}

		/// <summary>
		/// Sends the notification id with its disabled flag; a successful reply changes nothing
		/// locally.
		/// </summary>
		public void SetNotificationFunc(Params _params){
			string nid = _params.GetString("nid");
			bool disabled = _params.GetBool("disabled");
			SetNotificationReq request = new SetNotificationReq();
			request.nid = nid;
			request.disabled = disabled;
			HandleProcess((short)MsgId.ID_SET_NOTIFICATION, ProtoUtils.ToArray(request), delegate(byte[] pbByteArray) {
				CommonResp result = ProtoUtils.ParseFrom<CommonResp>(pbByteArray);
				if (result.code == RetCode.SUCCESS) {
				} else {
					ReportNetError(result.code);
				}
			});
		}
	}
}
