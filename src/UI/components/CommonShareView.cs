/*
 * Shares a report, a location, a resource request or a reinforce request into world or union chat.
 * BeforeData reads the share type and location, limits the channel choice by union membership and
 * share type, and fills the preview text; for reports it also builds the ReportMessage. On confirm
 * the message is first recorded through ChatCommon for the chosen channel. A ChatMessage is then
 * built and sent with SEND_CHAT.
 */
using data;
using config;
using nornera.proto;
using UnityEngine;
namespace UI.components {
	/// <summary>
	/// 分享信息
	/// </summary>
	public class CommonShareView :BaseView<UICommonShare> {
		
		private ChatType _chatType;
		private ReportMessage _report;
		
		private LocationMessage _location;

		protected override UICommonShare InitUI () {
			return UICommonShare.CreateInstance ();
		}
		
		protected override void Handle () {
			//点击确定
			this.UI.confirmButton.onClick.Set (delegate {
				DefineChatMessage();
				// Any channel page other than union sends to world.
				ChatChannel chatChannel=ChatChannel.WORLD;
				if(this.UI.channel.selectedPage.Equals("union")){
					chatChannel=ChatChannel.UNION;
				}
				ChatMessage chatMessage=new ChatMessage();
				chatMessage.chatType=_chatType;
				if(_chatType==ChatType.REPORT){
					// Only report shares carry the report, but every type carries the location.
					chatMessage.report=_report;
				}
				chatMessage.location=_location;
				
				Params paramData;
				Params tempParams=new Params{{"channel",chatChannel},{"chatMessage",chatMessage}};
				paramData=tempParams;
				
				SendCommand(CommandType.SEND_CHAT,paramData);
			});
		}
		protected override void BeforeData () {
			_chatType = (ChatType)ViewParam.GetObject("shareType");
			_location = (LocationMessage)ViewParam.GetObject("locationMessage");
			this.UI.type.SetSelectedPage (_chatType.ToString().ToLower());
			bool isHelp=_chatType==ChatType.RESOURCE_NEED || _chatType==ChatType.REINFORCE;
			//判断是否已加入联盟
			bool noUnion=data.Data.Inst.User.unionId==0|| data.Data.Inst.Union==null;
			// With no union, the limit page is set to "union" and index 0. Help requests set
			// "world" and index 1. Other shares set "none" and restore the locally saved channel
			// index when the saved uid matches the current user, otherwise index 0.
			if(noUnion){
				this.UI.channelLimit.SetSelectedPage("union");
				this.UI.channel.SetSelectedIndex(0);
			}else if(isHelp){
				this.UI.channelLimit.SetSelectedPage("world");
				this.UI.channel.SetSelectedIndex(1);
			}else{
				this.UI.channelLimit.SetSelectedPage("none");
				int selectedIndex=0;
				if(data.LocalData.Inst.LocalUid==data.Data.Inst.User.uid){
					selectedIndex=data.LocalData.Inst.ChatChannelIdx;
				}
				this.UI.channel.selectedIndex=selectedIndex;
			}
			//判断信息类型
			if(_chatType==ChatType.REPORT){
				//战报类型，默认参数中有
				_report=new ReportMessage();
				string mailTypeID=ViewParam.GetString("mailTypeId");
				// Both scout report ids give a SCOUT report; any other mail type is sent as
				// ATTACK.
				if(mailTypeID.Equals(Config.Inst.ReportIds.ScoutReportId) || mailTypeID.Equals(Config.Inst.ReportIds.ScoutUserReportId)){
					_report.reportType=ReportMessage.ReportType.SCOUT;
					//侦查信息
					UIUitls.Set(this.UI.contentLabel,LocaleText(LocaleKey.Chat_scoutReport,ChatCommon.Inst.FormatLocation(_location,true)));
				}else{
					//战斗信息
					_report.reportType=ReportMessage.ReportType.ATTACK;
					UIUitls.Set(this.UI.contentLabel,LocaleText(LocaleKey.Chat_attackReport,ChatCommon.Inst.FormatLocation(_location,true)));
				}
				// The group id is read only for reports and is carried in the ReportMessage.
				_report.groupId=ViewParam.GetInt("groupId");
			}else if(_chatType==ChatType.LOCATION){
				UIUitls.Set(this.UI.contentLabel,ChatCommon.Inst.FormatLocation(_location));
			}else if(_chatType==ChatType.RESOURCE_NEED){
				//资源请求
				UIUitls.Set(this.UI.contentLabel,Locale.Text(LocaleKey.Chat_resourceNeed));
			}else if(_chatType==ChatType.REINFORCE){
				//驰援坐标
				UIUitls.Set(this.UI.contentLabel,Locale.Text(LocaleKey.Chat_reinforce,ChatCommon.Inst.FormatLocation(_location,true)));
			}
		
		}
		
		protected override void SetData () {
		}

		private void DefineChatMessage(){
			// The message is recorded locally only for the world or union page, and the whole
			// ViewParam is passed along.
			if(this.UI.channel.selectedPage.Equals("world")){
				ChatCommon.Inst.AddTempChatMessage(ChatChannel.WORLD,_chatType,ViewParam);
			}else if(this.UI.channel.selectedPage.Equals("union")){
				ChatCommon.Inst.AddTempChatMessage(ChatChannel.UNION,_chatType,ViewParam);
			}
		}
	}
}
