/*
 * Renders a union event chat entry as two text fields: the formatted event message and its chat
 * time stamp.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using manager;
using config;
using nornera.proto;
using data;

namespace UI.chat
{
	public class UIEventItem:GComponent
	{
        public const string URL = "ui://0p2135sjp07d8";
        public GTextField timeLabel;
		public GTextField eventLabel;

		public void Init(ChatMessage chatData) {
			UIUitls.Set(eventLabel,ChatCommon.Inst.FormatMsg(chatData));
			UIUitls.Set(timeLabel,GameUtils.FormatTimeInChat(chatData.time));
		}

		public static UIEventItem CreateInstance()
		{

            UIManager.Inst.AddPackage(typeof(UIEventItem).Namespace);
			return (UIEventItem)UIPackage.CreateObject("chat", "EventItem");
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			timeLabel =  (GTextField)GetChildAt(0);
			// Index 1 is skipped, so the event text is the third child of the component.
			eventLabel =  (GTextField)GetChildAt(2);
		}
	}
}
