/*
 * Sends one chat message to the server through HandleProcess and reacts to the reply. The channel
 * and an optional ChatMessage come from the Params bag. On success, a share view that is on top is
 * closed, and a share-success tip shows only when no chat view is current, so sending from the
 * chat screen itself shows no tip.
 */
using manager;
using nornera.proto;
using UI.components;

namespace controller
{
	public class MyChatController : BaseController
	{
		public MyChatController ()
		{
		}

		#region Chat

		public void SendChatMsgFunc (Params _params)
		{
			SendChatMsgReq req = new SendChatMsgReq ();
			// channel is cast from an object, so it must be stored as a ChatChannel.
			ChatChannel chatChannel = (ChatChannel)_params.GetObject ("channel");
			req.chatChannel = chatChannel;
			ChatMessage chatMessage = _params.GetObject ("chatMessage") as ChatMessage;
			if (chatMessage != null)
			{
				req.chatMessage = chatMessage;
			}
			// hideVip is true exactly when the local ShowVipInChat setting equals 1.
			req.hideVip = data.LocalData.Inst.ShowVipInChat == 1;
			
			short protoListCode = 0;
			protoListCode = (short)MsgId.ID_SEND_CHAT;
			HandleProcess (protoListCode, ProtoUtils.ToArray<SendChatMsgReq> (req), delegate(byte[] pbByteArray) {
				CommonResp resp = ProtoUtils.ParseFrom<CommonResp> (pbByteArray);
				if ((int)resp.code == (int)RetCode.SUCCESS)
				{
					CommonShareView view = GetCurrentView<CommonShareView> ();
					if (view != null)
					{
						CloseCurrent ();
					}

					// 聊天界面
					UI.chat.ChatView chatView = GetCurrentView<UI.chat.ChatView> ();
					if (chatView == null)
					{
						Tips (MessageKey.Common_shareSuccess);
					}
				}
				else
				{
					ReportNetError (resp.code);
				}
			});
		}

		#endregion
	}
}
