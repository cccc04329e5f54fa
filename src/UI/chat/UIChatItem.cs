/*
 * Shows one chat entry by choosing one of three child views from the message's chat type: the
 * recruit view for union shares, the event view for union event types, and the message view for
 * everything else. A spacer graph is then sized to match that child. The child views and the style
 * controller are bound by index in ConstructFromXML, so Init only works on an object built through
 * CreateInstance.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using UI;
using config;
using data;
using UI.role;
using nornera.proto;
using nornera;

namespace UI.chat
{
	public class UIChatItem:GComponent
	{
        public const string URL = "ui://0p2135sjhmik6";
        public ChatMessage chatData;
		public Controller style;
		public GGraph heightArea;
		public UIMessageItem messageItem;
		public UIEventItem eventItem;
		public UIUnionRecruitItem recruitItem;

		/// <summary>
		/// The spacer height is read from the chosen child after its Init, because that child's
		/// height depends on the content it just laid out. EnsureBoundsCorrect then brings this
		/// component's own bounds up to date.
		/// </summary>
		public void Init(string msgId,int channelIdx, ChatMessage chatData, ChatTranslateMsg translateData = null) {
            this.chatData = chatData;
            if(chatData.chatType == ChatType.UNION_SHARE) {
                style.selectedPage = "unionRecruit";
                recruitItem.Init(msgId,chatData, translateData);
                heightArea.SetSize(heightArea.width,recruitItem.height);
            }else if(ChatCommon.Inst.IsUnionEvent(chatData.chatType)) {
				style.selectedPage = "event";
                eventItem.Init(chatData);
                heightArea.SetSize(heightArea.width,eventItem.height);
			}else {
				style.selectedPage = "message";
				messageItem.Init(msgId,channelIdx,chatData,translateData);
				heightArea.SetSize(heightArea.width,messageItem.height);
			}
			EnsureBoundsCorrect();
		}

		public static UIChatItem CreateInstance()
		{
            UIManager.Inst.AddPackage(typeof(UIChatItem).Namespace);
			return (UIChatItem)UIPackage.CreateObject("chat", "ChatItem");
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			style = GetControllerAt(0);
			heightArea =  (GGraph)GetChildAt(0);
			messageItem =  (UIMessageItem)GetChildAt(1);
			eventItem =  (UIEventItem)GetChildAt(2);
            recruitItem = (UIUnionRecruitItem)GetChildAt(3);
		}
	}
}
