/*
 * Chat window with world and union tabs, backed by the message lists in LocalCache. Sending text
 * or an emoji first adds a temporary local message through ChatCommon.AddTempChatMessage and
 * refreshes the list, then sends a SEND_CHAT command for the selected tab's channel. Both lists
 * render through RenderChatListItem, which gives each row an id of "world" or "union" plus its
 * index. The same ids key translateMsgDict, which SendTranslate fills and the translate response
 * updates. Switching tabs saves the channel index, syncs the main views' chat components, marks
 * the channel as checked and refreshes the red dots.
 */
namespace UI.chat
{
	using System.Collections.Generic;
	using UnityEngine;
	using FairyGUI;
	using manager;
	using data;
    using config;

    /// <summary>
    /// Translation state for one message, kept by ChatView and passed to UIChatItem. A new entry
    /// starts with empty text and all flags false.
    /// </summary>
    public class ChatTranslateMsg
    {
        public string id;
        public string translateMsg;
        public bool translated;
        public bool isTranslate;
        public bool translateShowed;

        public ChatTranslateMsg()
        {
            id = string.Empty;
            translateMsg = string.Empty;
            translated = false;
            isTranslate = false;
            translateShowed = false;
        }
    }

	public class ChatView : BaseView<UIChat>
	{
        GButton[] _typeTabs;
        /// <summary>
        /// Keyed by row id, such as "world3", and created in BeforeData. SendTranslate and row
        /// rendering both read it.
        /// </summary>
        Dictionary<string, ChatTranslateMsg> translateMsgDict;
		
        public ChatView()
		{
		}

		protected override UIChat InitUI()
		{
			return UIChat.CreateInstance(); 
		}
        
        public override BackgroundOption Background()
        {
            return BackgroundOption.RESOURCE;
        }

		protected override void Handle()
        {
			UI.tab.onChanged.Add(OnChannelChange);

            UI.sendButton.onClick.Set(() => { 
                // Text is trimmed first, so whitespace-only input sends nothing and leaves the
                // input unchanged.
                string msg = UI.messageInput.text.Trim();
                if (!msg.Equals(string.Empty))
                {
                    // The temporary local message is added before the command, so it appears
                    // before the server replies.
                    DefineChatMessage(nornera.proto.ChatType.MESSAGE, msg);
                    nornera.proto.ChatChannel channel = nornera.proto.ChatChannel.WORLD;
                    // The channel is world unless the union tab is selected.
                    if (UI.tab.selectedPage.Equals("union"))
                    {
                        channel = nornera.proto.ChatChannel.UNION;
                    }
                    nornera.proto.ChatMessage chatMessage = new nornera.proto.ChatMessage
                    {
                        chatType = nornera.proto.ChatType.MESSAGE,
                        msg = msg
                    };
                    Params _params = new Params
                    {
                        { "channel", channel }, 
                        { "chatMessage", chatMessage }
                    };
                    this.SendCommand(CommandType.SEND_CHAT, _params);
                    // The input is cleared only after a non-empty send.
                    UI.messageInput.text = string.Empty;
                }
            });

            UI.emojiButton.onClick.Set(() => { 
                var pop = global::UI.components.UIEmojiPop.CreateInstance();
                // The emoji callback follows the same path as text sending, but leaves the input
                // text as it is.
                pop.InitData(UI.messageInput, (emotion) => {
                    DefineChatMessage(nornera.proto.ChatType.EMOTICON, emotion);
                    nornera.proto.ChatChannel channel = nornera.proto.ChatChannel.WORLD;
                    if (UI.tab.selectedPage.Equals("union"))
                    {
                        channel = nornera.proto.ChatChannel.UNION;
                    }
                    nornera.proto.ChatMessage chatMessage = new nornera.proto.ChatMessage
                    {
                        chatType = nornera.proto.ChatType.EMOTICON,
                        msg = emotion
                    };
                    Params _params = new Params
                    {
                        { "channel", channel }, 
                        { "chatMessage", chatMessage }
                    };
                    this.SendCommand(CommandType.SEND_CHAT, _params);
                });
                UIManager.Inst.PopupV(pop, UI.emojiButton);
            });
		}

        /// <summary>
        /// 发送聊天请求前定义对应聊天频道聊天信息
        /// </summary>
        /// <param name="chatType"></param>
        /// <param name="msg"></param>
        private void DefineChatMessage(nornera.proto.ChatType chatType, string msg)
        {
            // Only the world and union pages add a temporary message. SetChatDatas runs in either
            // case.
            if (UI.tab.selectedPage.Equals("world"))
            {
                // 加一条临时发送聊天信息
                ChatCommon.Inst.AddTempChatMessage(nornera.proto.ChatChannel.WORLD, chatType, new Params{
                    {"msg", msg}
                });
            }
            else if (UI.tab.selectedPage.Equals("union"))
            {
                // 加一条临时发送聊天信息
                ChatCommon.Inst.AddTempChatMessage(nornera.proto.ChatChannel.UNION, chatType, new Params{
                    {"msg", msg}
                });
            }

            SetChatDatas();
        }

        protected override void BeforeData()
		{
            int channelIndex = ViewParam.GetInt("channelIndex");

            // Tabs are found by child name. Index 0 is the world tab and index 1 the union tab, as
            // CheckMsgRedGot uses them.
            _typeTabs = new[]
            {
                UI.GetChild("n2").asButton,
                UI.GetChild("n3").asButton
            };

            translateMsgDict = new Dictionary<string, ChatTranslateMsg>();

            UIUitls.SetList(UI.worldChatList, RenderChatListItem, null);
            UIUitls.SetList(UI.unionChatList, RenderChatListItem, null);
            // The view opens on the channelIndex passed in the view parameters.
            UI.tab.selectedIndex = channelIndex;
        }

        private void RenderChatListItem(int index, GObject obj)
        {
            UIChatItem item = obj as UIChatItem;

            nornera.proto.ChatMessage chatData = null;
            string msgId = string.Empty;

            // Each index is checked against its cached list. A row outside the list is not
            // initialized.
            if (UI.tab.selectedPage.Equals("world") && index < LocalCache.Inst.WorldChatDatas.Count)
            {
                chatData = LocalCache.Inst.WorldChatDatas[index];
                msgId = "world" + index;
            }
            else if (UI.tab.selectedPage.Equals("union") && index < LocalCache.Inst.UnionChatDatas.Count)
            {
                chatData = LocalCache.Inst.UnionChatDatas[index];
                msgId = "union" + index;
            }

            if (chatData != null)
            {
                ChatTranslateMsg translateMsg;
                // When no translation entry exists, translateMsg stays null and is passed on as
                // null.
                translateMsgDict.TryGetValue(msgId, out translateMsg);
                item.Init(msgId, UI.tab.selectedIndex, chatData, translateMsg);
            }
        }

		protected override void SetData()
        {
            OnChannelChange(null);
		}

        private void OnChannelChange(EventContext context)
        {
            SetTypeTabStyle();
            ChangeChannelIdx();
            if (UI.tab.selectedPage.Equals("world"))
            {
                _setWorldList();
                LocalCache.Inst.CheckWorldChat = true;
            }
            else if (UI.tab.selectedPage.Equals("union"))
            {
                // Without a union id and union data, the view closes all windows and opens the
                // union guide. The return also skips the red-dot refresh.
                if (Data.Inst.User.unionId > 0 && Data.Inst.Union != null)
                {
                    _setUnionList();
                    LocalCache.Inst.CheckUnionChat = true;
                }
                else
                {
                    UIManager.CloseAll();
                    UIManager.OpenFull<UI.union.UnionGuideView>();
                    return;
                }
            }
            CheckMsgRedGot();
        }

        private void SetTypeTabStyle()
        {
            for (int i = 0; i < _typeTabs.Length; i++)
            {
                var tab = _typeTabs[i];
                // The selected tab's title uses size 24, all others 22.
                tab.titleFontSize = tab.selected ? 24 : 22;
            }
        }

        public void CheckMsgRedGot()
        {
            // A channel's red dot shows while that channel is unchecked.
            RedDot(_typeTabs[0].GetChild("redDotPos"), () => {
                return !LocalCache.Inst.CheckWorldChat;
            }, UIRedDot.RedDotType.NORMAL);
            RedDot(_typeTabs[1].GetChild("redDotPos"), () => {
                return !LocalCache.Inst.CheckUnionChat;
            }, UIRedDot.RedDotType.NORMAL);
        }

        private void ChangeChannelIdx()
        {
            LocalData.Inst.LocalUid = Data.Inst.User.uid;
            LocalData.Inst.ChatChannelIdx = UI.tab.selectedIndex;
            var mainView = UIManager.MainView;
            if (mainView != null)
            {
                mainView.UI.chatCom.ChangeChannelIdx();
            }
            var worldMainView = UIManager.WorldMainView;
            if (worldMainView != null)
            {
                worldMainView.UI.chatCom.ChangeChannelIdx();
            }
        }

		public void AddMessageNotify(nornera.proto.ChatChannel channel, nornera.proto.ChatMessage chatData)
        {
            if (channel == nornera.proto.ChatChannel.WORLD)
            {
                // A new message marks its channel as checked only when that channel's tab is open.
                // Otherwise the red dot appears.
                LocalCache.Inst.CheckWorldChat = UI.tab.selectedPage.Equals("world");
            }
            else if (channel == nornera.proto.ChatChannel.UNION)
            {
                LocalCache.Inst.CheckUnionChat = UI.tab.selectedPage.Equals("union");
            }
            // The list refreshes only when the tab index equals the channel's numeric value.
            if (UI.tab.selectedIndex == (int)channel) {
				SetChatDatas();
			}
            CheckMsgRedGot();
		}

        /// <summary>
        /// Passing isBottom false keeps the scroll position. SendTranslate's response handler uses
        /// that.
        /// </summary>
        public void SetChatDatas(bool isBottom = true)
        {
            if (UI.tab.selectedPage.Equals("world"))
            {
                _setWorldList(isBottom);
            }
            else if (UI.tab.selectedPage.Equals("union"))
            {
                _setUnionList(isBottom);
            }
        }

        private void _setWorldList(bool isBottom = true)
        {
            // Setting numItems re-renders the visible rows through RenderChatListItem.
            UI.worldChatList.numItems = LocalCache.Inst.WorldChatDatas.Count;
            if (isBottom)
            {
                UI.worldChatList.scrollPane.ScrollBottom(true);
            }
        }

        private void _setUnionList(bool isBottom = true)
        {
            UI.unionChatList.numItems = LocalCache.Inst.UnionChatDatas.Count;
            if (isBottom)
            {
                UI.unionChatList.scrollPane.ScrollBottom(true);
            }
        }

        public void SendTranslate(string msgId, string msg)
        {
            nornera.proto.TranslateReq translateReq = new nornera.proto.TranslateReq
            {
                text = msg,
                id = msgId
            };
            ChatTranslateMsg translateMsg;
            // An entry is created only once per msgId, with isTranslate true. A repeat request
            // reuses the existing entry without resetting its flags.
            if (!translateMsgDict.TryGetValue(translateReq.id, out translateMsg))
            {
                translateMsg = new ChatTranslateMsg();
                translateMsg.translated = false;
                translateMsg.isTranslate = true;
                translateMsg.translateShowed = false;
                translateMsgDict.Add(translateReq.id, translateMsg);
            }
            // On success, the entry matching the response id receives the translated text and its
            // flags are updated, then the list refreshes without scrolling. On failure, the error
            // code is reported and the entry keeps its flags.
            this.HandleProcess(nornera.proto.MsgId.ID_TRANSLATE, translateReq.ToArray<nornera.proto.TranslateReq>(), (byte[] pbByteArray) =>
            {
                var translateResp = pbByteArray.ParseFrom<nornera.proto.TranslateResp>();
                if (translateResp.code == nornera.proto.RetCode.SUCCESS)
                {
                    ChatTranslateMsg translateMsgDict;
                    if (this.translateMsgDict.TryGetValue(translateResp.id, out translateMsgDict))
                    {
                        translateMsgDict.translateMsg = translateResp.text;
                        translateMsgDict.translated = true;
                        translateMsgDict.isTranslate = false;
                        translateMsgDict.translateShowed = true;
                    }
                    this.SetChatDatas(false);
                }
                else
                {
                    ReportNetError(translateResp.code);
                }
            });
        }
	}
}
