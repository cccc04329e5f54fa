/*
 * Renders a union recruitment share in chat: the poster's details, the union's badge and stats,
 * the message body, and a translate toggle. Init stores the message id, chat data and translation
 * record, fills the user and union parts, picks the original or translated text, and resizes the
 * message label. It then rebinds the click handlers. The translate button works through the
 * current ChatView: it either flips the stored translation's shown flag and has the view set its
 * chat data again, or asks the view for a translation and plays a loading animation.
 */
using UnityEngine;
using System;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using manager;
using UI;
using config;
using nornera.proto;
using data;
using UI.components;

namespace UI.chat {
    public class UIUnionRecruitItem:GComponent {
        public const string URL = "ui://0p2135sjp07da";
        string _msgId;
        /// <summary>
        /// _requestTranslate is set once a translation has been asked for. _msgTranslated copies
        /// translateData.translated from the last Init.
        /// </summary>
        bool _requestTranslate = false;
        bool _msgTranslated = false;
        ChatMessage _chatData;
        ChatTranslateMsg _translateData;
		public Controller translated;
		public Controller isSelf;
		public GLabel playerIcon;
		public GTextField otherUserName;
		public GTextField timeLabel;
		public GTextField myUserName;
		public GTextField myTimeLabel;
		public GGraph clickArea;
		public GTextField vipLabel;
		public GGroup vipGp;
		public GLabel badgeIcon;
		public GTextField unionNameLabel;
		public GTextField powerLabel;
		public GTextField memberCountLabel;
		public GButton checkButton;
		public GLabel messageLabel;
		public GTextField languageLabel;
		public GButton tranlateLoader;
		public GGroup translateGp;
		public GGroup contentGp;
		public Transition translateAni;

        public void Init(string msgId, ChatMessage chatData, ChatTranslateMsg translateData) {
            _msgId = msgId;
            _chatData = chatData;
            _translateData = translateData;
            bool selfed = chatData.userInfo == null ? false : chatData.userInfo.uid == Data.Inst.User.uid;
			// The controller's page names are the lowercase strings "true" and "false", so the
			// bool is converted with ToLower to select a page.
			isSelf.selectedPage = selfed.ToString().ToLower();

            // SetUserInfo reads isSelf's page, so the controller must be set before this call.
            SetUserInfo(chatData.userInfo);
            SetUnionInfo(chatData.union);
            if (selfed) {
                UIUitls.Set(myTimeLabel, GameUtils.FormatTimeInChat(chatData.time));
			}else {
                UIUitls.Set(timeLabel, GameUtils.FormatTimeInChat(chatData.time));
            }
            _msgTranslated = translateData == null ? false : translateData.translated;
            // Translated text shows only when a translation exists and its shown flag is set. For
            // example, translated true with translateShowed false shows the original formatted
            // text.
            bool showTranslateMsg = _msgTranslated && translateData.translateShowed;
			translated.selectedPage = showTranslateMsg.ToString().ToLower();
            string msgStr = showTranslateMsg ? translateData.translateMsg : ChatCommon.Inst.FormatMsg(chatData);
            GTextField titleTf = messageLabel.GetChild("title").asTextField;
            titleTf.align = AlignType.Left;
            // The title field is reset to the label's initial height before the text is set, then
            // grown to the measured text height. This way a reused item that was sized for a long
            // message shrinks back for a short one.
            titleTf.height = messageLabel.initHeight;            
            UIUitls.Set(messageLabel, msgStr);
            titleTf.height = titleTf.textHeight;
            messageLabel.EnsureBoundsCorrect();

            EnsureBoundsCorrect();

            // Translation is offered only for other players' messages that have non-empty text.
            translateGp.visible = !selfed && !string.IsNullOrEmpty(chatData.msg);
			// If this item is reused and its message now has a translation, a loading animation
			// left running from an earlier request is stopped.
			if (translateAni.playing && _msgTranslated) {
				translateAni.Stop();
			}
			_clickHandler();
		}

		void SetUserInfo(UserInfo userInfo) {
			if(userInfo != null) {
                (playerIcon as UIPlayerIcon).InitWithUserRole(userInfo);
                string userNameStr = string.Empty;
                if (!string.IsNullOrEmpty(userInfo.unionTag)) {
                    // The union tag is added as a prefix to the name; for example, tag ABC and
                    // name Bob give [ABC]Bob.
                    userNameStr = GameUtils.FormatStr("[{0}]{1}", userInfo.unionTag, userInfo.userName);
				}else {
                    userNameStr = userInfo.userName;
				}
				// The player's own messages write the name to a different field than other
				// players' messages, matching the two isSelf layout pages.
				if (isSelf.selectedPage.Equals("true")) {
                    UIUitls.Set(myUserName, userNameStr);
				}else {
                    UIUitls.Set(otherUserName, userNameStr);
				}
				UIUitls.Set(vipLabel,userInfo.vipLevel);
				vipGp.visible = userInfo.vipLevel > 0;
			}
		}
		void SetUnionInfo(UnionInfo unionInfo) {
			if (unionInfo != null) {
                (badgeIcon as UIUnionBadgeIcon).InitWithUnionInfo(unionInfo);
                UIUitls.Set(unionNameLabel, GameUtils.FormatStr("[{0}]{1}", unionInfo.tag, unionInfo.name));
                UIUitls.Set(powerLabel, unionInfo.power);
                UIUitls.Set(memberCountLabel, GameUtils.FormatThousandNumber(unionInfo.member) + "/" + GameUtils.FormatThousandNumber(unionInfo.maxMember));
			}
		}

		void _clickHandler() {
			tranlateLoader.onClick.Set(delegate (EventContext context) {
                // Stopping propagation keeps the tap from also reaching handlers on parent
                // objects.
                context.StopPropagation();
				ChatView chatView = UIManager.Inst.GetCurrentView<ChatView>();
				if (chatView != null) {
                    if (_msgTranslated) {
                        // Toggling the flag on the stored translation record lets the next Init
                        // pick the other text. The view is then asked to set its chat data again.
                        _translateData.translateShowed = !_translateData.translateShowed;
                        chatView.SetChatDatas(false);
                    }else if(!(_requestTranslate && _msgTranslated)){
                        chatView.SendTranslate(_msgId, _chatData.msg);
						_requestTranslate = true;
						translateAni.Play();
					}
				}
			});
            // The player popup opens only when the message has user info, and it is anchored to
            // the icon.
            playerIcon.onClick.Set(delegate () {
                if (_chatData.userInfo != null) {
                    MusicUtils.PlayDefaultSound();
                    UICheckPlayerPop pop = UICheckPlayerPop.CreateInstance();
                    pop.InitData(_chatData.userInfo);
                    UIManager.Inst.Popup(pop, playerIcon);
                }
            });
            clickArea.onClick.Set(delegate () {
                MusicUtils.PlayDefaultSound();
                 UIManager.Inst.OpenFull<UI.union.UnionInfoView>(new Params { { "unionId", _chatData.union.unionId } });
            });
        }

        public static UIUnionRecruitItem CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UIUnionRecruitItem).Namespace);
            return (UIUnionRecruitItem)UIPackage.CreateObject("chat", "UnionRecruitItem");
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			translated = GetControllerAt(0);
			isSelf = GetControllerAt(1);
			playerIcon =  (GLabel)GetChildAt(0);
			otherUserName =  (GTextField)GetChildAt(1);
			timeLabel =  (GTextField)GetChildAt(2);
			myUserName =  (GTextField)GetChildAt(3);
			myTimeLabel =  (GTextField)GetChildAt(4);
			clickArea =  (GGraph)GetChildAt(7);
			vipLabel =  (GTextField)GetChildAt(9);
			vipGp =  (GGroup)GetChildAt(10);
			badgeIcon =  (GLabel)GetChildAt(12);
			unionNameLabel =  (GTextField)GetChildAt(13);
			powerLabel =  (GTextField)GetChildAt(15);
			memberCountLabel =  (GTextField)GetChildAt(17);
			checkButton =  (GButton)GetChildAt(18);
			messageLabel =  (GLabel)GetChildAt(19);
			languageLabel =  (GTextField)GetChildAt(20);
			tranlateLoader =  (GButton)GetChildAt(21);
			translateGp =  (GGroup)GetChildAt(22);
			contentGp =  (GGroup)GetChildAt(23);
			translateAni =  GetTransitionAt(0);
		}
	}
}
