using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using data;
using UI.chat;
using config;
using manager;
using System;
using System.Text.RegularExpressions;
using DG.Tweening;
using nornera.proto;

namespace UI.main
{
    public class UIMainChatCom : GComponent
    {
        public Controller channelControl;
        public GButton chatBg;
        public GImage unionIcon;
        public GImage worldIcon;
        public GList chatList;
        public GTextField severTimeLabel;
        public Transition newMsgTrans;
        public const string URL = "ui://cw6b9otjlw703k";

        /// <summary>
        /// Holds at most a few of the newest messages of the channel shown in the strip, sorted
        /// oldest first before display.
        /// </summary>
        private List<ChatMessage> tempChatDataList;
        private int _currentTempDataIdx;

        private Tweener _scrollTween;
        private float _tweenNumber;
        /// <summary>
        /// Channel currently being refetched by ResetChatData, or -1 if none; incoming messages for
        /// that channel only refresh the red dot.
        /// </summary>
        private int _resetChannelIdx;

        public static UIMainChatCom CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIMainChatCom).Namespace);
            return (UIMainChatCom)UIPackage.CreateObject("main", "MainChatCom");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            channelControl = this.GetControllerAt(0);
            chatBg = (GButton)this.GetChildAt(0);
            unionIcon = (GImage)this.GetChildAt(3);
            worldIcon = (GImage)this.GetChildAt(4);
            chatList = (GList)this.GetChildAt(5);
            severTimeLabel = (GTextField)this.GetChildAt(7);
            newMsgTrans = this.GetTransitionAt(0);
        }

        /// <summary>
        /// Must run before any other call, since it creates tempChatDataList. The saved channel is
        /// restored only when the cached uid matches the current user, so a different account
        /// starts on channel 0.
        /// </summary>
        public void Init()
        {
            tempChatDataList = new List<ChatMessage>();

            SetServerTime();

            _resetChannelIdx = -1;
            int channelIdx = 0;
            if (Data.Inst.User.uid == LocalData.Inst.LocalUid)
            {
                channelIdx = LocalData.Inst.ChatChannelIdx;
            }
            channelControl.SetSelectedIndex(channelIdx);
            // Called with null so both tabs are filled, not only the selected one.
            OnChannelChange(null);
            OnEventHandler();
        }

        private void OnEventHandler()
        {
            channelControl.onChanged.Add(OnChannelChange);
            chatBg.onClick.Set(() =>
                {
                    // A missing rename task opens the rename view rather than the chat, so chat is
                    // reached only once the rename task is in the list.
                    nornera.proto.Task renameTask = global::data.Data.Inst.Tasks.Find(obj =>
                        {
                            if (obj.tid == config.Config.Inst.TaskIds.RenameId) return true;
                            else return false;
                        });

                    if (renameTask == null)
                    {
                        UICommon.Inst.ShowRenameView(true);
                    }
                    else
                    {
                        if (channelControl.selectedIndex == (int)ChatChannel.UNION)
                        {
                            // The union channel with no alliance goes to the alliance guide rather
                            // than an empty chat.
                            if (Data.Inst.User.unionId == 0 || Data.Inst.Union == null)
                            {
                                manager.UIManager.Inst.OpenFull<UI.union.UnionGuideView>();
                                return;
                            }
                        }
                        Params viewPar = new Params();
                        viewPar.Add("channelIndex", channelControl.selectedIndex);
                        manager.UIManager.Inst.OpenFull<ChatView>(viewPar);
                    }
                });

            onAddedToStage.Add(() =>
                {
                    CheckMsgRedGot();
                });
        }

        /// <summary>
        /// Clears the cached chats for the channel and asks the server again. _resetChannelIdx
        /// stays set until a success carrying channel data arrives, so on failure pushed messages
        /// for that channel are never stored.
        /// </summary>
        public void ResetChatData(ChatChannel channel)
        {
            _resetChannelIdx = (int)channel;
            LocalCache.Inst.ClearChats(channel, false);
            GetChatMsgReq req = new GetChatMsgReq();
            req.chatChannel = channel;

            Int16 MSGTYPE = (Int16)MsgId.ID_GET_CHAT;
            NetworkManager nwm = GameSystem.Inst.GetManager<NetworkManager>();
            nwm.HandleProcess(MSGTYPE, ProtoUtils.ToArray(req), (pbByteArray) =>
                {
                    GetChatMsgResp resp = ProtoUtils.ParseFrom<GetChatMsgResp>(pbByteArray);
                    if (resp.code == RetCode.SUCCESS)
                    {
                        if (resp.chatChannelData != null)
                        {
                            LocalCache.Inst.InitChannelChats(resp.chatChannelData.chatChannel, resp.chatChannelData.chatMessage);
                            _resetChannelIdx = -1;
                        }
                        OnChannelChange(null);
                    }
                });
        }

        /// <summary>
        /// tabChangeIdx &gt;= 0 redraws that tab only, and -1 redraws both. With notifyChat true
        /// the temp list already holds the new message and is not rebuilt from the cache.
        /// </summary>
        private void SetChatContent(int tabChangeIdx = -1, bool notifyChat = false)
        {
            int useIdx = channelControl.selectedIndex;
            // Two tabs, index 0 world and 1 union, matching ChatChannel values as the casts
            // elsewhere assume.
            for (int tabIdx = 0; tabIdx < 2; tabIdx++)
            {
                if (tabChangeIdx >= 0 && tabIdx != tabChangeIdx) continue;

                GComponent showTabCom;
                if (tabIdx < chatList.GetChildren().Length)
                {
                    showTabCom = chatList.GetChildAt(tabIdx).asCom;
                }
                else
                {
                    showTabCom = chatList.AddItemFromPool() as GComponent;
                    showTabCom.data = channelControl.GetPageName(tabIdx);
                }

                // The union tab with no alliance shows placeholder n1 in place of message list n0.
                bool isDefNode = tabIdx == 1 && (Data.Inst.Union == null ||
                                 Data.Inst.User.unionId == 0);
                showTabCom.GetChild("n1").visible = isDefNode;
                GList subChatList = showTabCom.GetChild("n0") as GList;
                subChatList.visible = !isDefNode;

                if (!isDefNode)
                {
                    if (!notifyChat)
                    {
                        _currentTempDataIdx = tabIdx;
                        // Rebuilds from the cache with the newest 2 flagged messages, gathered
                        // newest first and then sorted by time.
                        ResetTempChats(tabIdx, 2);
                    }
                    tempChatDataList.Sort((a, b) =>
                        {
                            return a.time.CompareTo(b.time);
                        });

                    for (int i = 0; i < tempChatDataList.Count; i++)
                    {
                        UIChatComSubItem chatSubCom;
                        if (i < subChatList.GetChildren().Length)
                        {
                            chatSubCom = subChatList.GetChildAt(i) as UIChatComSubItem;
                        }
                        else
                        {
                            chatSubCom = subChatList.AddItemFromPool() as UIChatComSubItem;
                        }

                        ChatMessage chatData = tempChatDataList[i];

                        string nameStr = string.Empty;
                        if (ChatCommon.Inst.IsUnionEvent(chatData.chatType))
                        {
                        }
                        else if (ChatCommon.Inst.IsSystemSend(chatData.chatType))
                        {
                            nameStr = Locale.Text(LocaleKey.Common_system) + ":";
                        }
                        else if (chatData.userInfo != null)
                        {
                            // The alliance tag is prefixed only on the world tab; on the union tab
                            // every sender shares it.
                            if (tabIdx == 0 && !string.IsNullOrEmpty(chatData.userInfo.unionTag))
                            {
                                nameStr = GameUtils.FormatStr("[{0}]{1}", chatData.userInfo.unionTag,
                                                              chatData.userInfo.userName);
                            }
                            else
                            {
                                nameStr = chatData.userInfo.userName;
                            }
                            nameStr = GameUtils.CutoutTitleLength(nameStr, 18, 164, false) + ":";
                        }
                        UIUitls.Set(chatSubCom.nameLabel, nameStr);

                        string msgStr = ChatCommon.Inst.FormatMsg(chatData, true);
                        if (chatData.chatType == ChatType.EMOTICON)
                        {
                            UIUitls.Set(chatSubCom.msgLabel, EmojiUtils.inst.Parse(msgStr));
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(msgStr))
                            {
                                float msgLabelW = chatSubCom.viewWidth - chatSubCom.nameLabel.width - 2f;
                                string[] linkShowOnlyStr = null;
                                // Keeps a single <a> link: "x<a>y</a>z" splits into {"x","y","z"}
                                // so the plain parts and the link text are cut separately.
                                string[] linkStr = Regex.Split(msgStr, "<a>");
                                if (linkStr.Length > 1)
                                {
                                    string useStr = linkStr[1];
                                    string[] tempLinkStr = Regex.Split(useStr, "</a>");
                                    linkShowOnlyStr = new string[tempLinkStr.Length + 1];
                                    linkShowOnlyStr[0] = linkStr[0];
                                    for (int ii = 0; ii < tempLinkStr.Length; ii++)
                                    {
                                        linkShowOnlyStr[ii + 1] = tempLinkStr[ii];
                                    }
                                }
                                else
                                {
                                    linkShowOnlyStr = linkStr;
                                }

                                if (linkShowOnlyStr != null)
                                {
                                    List<string> cutStrList = GameUtils.CutoutStringList(linkShowOnlyStr, 18,
                                                                                         (int)msgLabelW, true);

                                    string cutShowStr = string.Empty;
                                    for (int chatStrIdx = 0; chatStrIdx < cutStrList.Count; chatStrIdx++)
                                    {
                                        // Three cut parts means the middle one was the link, so
                                        // the tag is put back around it.
                                        if (cutStrList.Count == 3 && chatStrIdx == 1)
                                        {
                                            cutShowStr += GameUtils.FormatStr("<a>{0}</a>", cutStrList[chatStrIdx]);
                                        }
                                        else
                                        {
                                            cutShowStr += cutStrList[chatStrIdx];
                                        }
                                    }
                                    // The ellipsis is added only when cutting actually shortened
                                    // the text.
                                    if (!string.IsNullOrEmpty(cutShowStr) && cutShowStr.Length < msgStr.Length)
                                    {
                                        msgStr = cutShowStr + "...";
                                    }
                                }
                            }
                            UIUitls.Set(chatSubCom.msgLabel, msgStr);
                        }
                    }

                    int chatNodeCount = subChatList.GetChildren().Length;
                    // More than two rows: jump to the bottom, then after a 0.5 s dummy tween trim
                    // the list back toward the last two rows.
                    if (chatNodeCount > 2)
                    {
                        // A running trim is finished first so two trims never overlap.
                        if (_scrollTween != null && _scrollTween.IsPlaying())
                        {
                            _scrollTween.Complete();
                        }

                        subChatList.scrollPane.ScrollBottom(true);
                        _tweenNumber = 0f;
                        _scrollTween = DOTween.To(() => _tweenNumber,
                                                  x => _tweenNumber = x,
                                                  0.5f, 0.5f).OnComplete(() =>
                            {
                                if (subChatList.GetChildren().Length > 2)
                                {
                                    for (int ii = 0; ii < subChatList.GetChildren().Length - 2; ii++)
                                    {
                                        subChatList.RemoveChildToPoolAt(ii);
                                    }
                                }
                                if (tempChatDataList.Count > 2)
                                {
                                    for (int ii = 0; ii < tempChatDataList.Count - 2; ii++)
                                    {
                                        tempChatDataList.RemoveAt(ii);
                                    }
                                }
                            }).SetAutoKill(false);
                    }
                }
                else
                {
                    // Leaving the alliance drops any union messages still held for display.
                    if (_currentTempDataIdx == (int)ChatChannel.UNION)
                    {
                        if (tempChatDataList.Count > 0)
                        {
                            tempChatDataList.Clear();
                        }
                    }
                    subChatList.RemoveChildrenToPool();
                }
            }

            chatList.ScrollToView(useIdx);
            CheckMsgRedGot();
        }

        public void RefreshUI()
        {
            OnChannelChange(null);
        }

        /// <summary>
        /// Viewing a channel marks it read; the selection is saved with the uid so Init can restore
        /// it only for the same user.
        /// </summary>
        void OnChannelChange(EventContext context)
        {
            if (channelControl.selectedPage.Equals("world"))
            {
                LocalCache.Inst.CheckWorldChat = true;
            }
            else if (channelControl.selectedPage.Equals("union"))
            {
                LocalCache.Inst.CheckUnionChat = true;
            }

            if (context != null)
            {
                SetChatContent(channelControl.selectedIndex);
            }
            else
            {
                SetChatContent();
            }

            LocalData.Inst.LocalUid = Data.Inst.User.uid;
            LocalData.Inst.ChatChannelIdx = channelControl.selectedIndex;
        }

        /// <summary>
        /// Unread flags are set by whether the channel is on screen when the message arrives.
        /// </summary>
        public void AddMessageNotify(ChatChannel channel, ChatMessage chatData)
        {
            if (channel == ChatChannel.WORLD)
            {
                LocalCache.Inst.CheckWorldChat = channelControl.selectedPage.Equals("world");
            }
            else if (channel == ChatChannel.UNION)
            {
                LocalCache.Inst.CheckUnionChat = channelControl.selectedPage.Equals("union");
            }

            if (_resetChannelIdx == (int)channel)
            {
                CheckMsgRedGot();
                return;
            }
            // The player's own message replaces the last cached entry rather than being added
            // again; system messages may have no userInfo, so they are tested first.
            if (!ChatCommon.Inst.IsSystemSend(chatData.chatType) &&
                chatData.userInfo.uid == Data.Inst.User.uid)
            {
                LocalCache.Inst.ChangeLastChat(channel, chatData);
            }
            else
            {
                LocalCache.Inst.AddChat(channel, chatData);
            }
            if (channelControl.selectedIndex == (int)channel)
            {
                // After a tab switch the temp list belongs to the other channel, so it is rebuilt
                // with 3 entries here and not added to.
                if (_currentTempDataIdx != channelControl.selectedIndex)
                {
                    ResetTempChats(channelControl.selectedIndex, 3);
                    _currentTempDataIdx = channelControl.selectedIndex;
                }
                else
                {
                    tempChatDataList.Add(chatData);
                }
                SetChatContent(channelControl.selectedIndex, true);
            }
            else
            {
                CheckMsgRedGot();
            }
        }

        /// <summary>
        /// Walks from the newest entry backwards and takes up to chatsCount entries whose key,
        /// channel name plus index (for example "world5"), has MsgSendFlag set. An unknown tabIndex
        /// leaves the list empty.
        /// </summary>
        public void ResetTempChats(int tabIndex, int chatsCount)
        {
            if (tempChatDataList.Count > 0)
            {
                tempChatDataList.Clear();
            }
            List<ChatMessage> dataList = null;
            string keyType = string.Empty;
            if (tabIndex == (int)ChatChannel.WORLD)
            {
                dataList = LocalCache.Inst.WorldChatDatas;
                keyType = "world";
            }
            else if (tabIndex == (int)ChatChannel.UNION)
            {
                dataList = LocalCache.Inst.UnionChatDatas;
                keyType = "union";
            }

            if (dataList != null && dataList.Count > 0)
            {
                int refreshCount = 0;
                for (int i = dataList.Count - 1; i >= 0; i--)
                {
                    string useKey = keyType + i;
                    if (LocalCache.Inst.MsgSendFlag(useKey))
                    {
                        refreshCount++;
                        tempChatDataList.Add(dataList[i]);
                        if (refreshCount >= chatsCount)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only one icon pulses at a time, with world checked before union; scales are reset first
        /// because stopping the transition partway can leave an icon scaled.
        /// </summary>
        public void CheckMsgRedGot()
        {
            if (newMsgTrans.playing)
            {
                newMsgTrans.Stop();
            }
            worldIcon.SetScale(1, 1);
            unionIcon.SetScale(1, 1);
            if (!LocalCache.Inst.CheckWorldChat)
            {
                newMsgTrans.SetTarget("iconScaleMark", worldIcon);
                newMsgTrans.Play();
            }
            else if (!LocalCache.Inst.CheckUnionChat)
            {
                newMsgTrans.SetTarget("iconScaleMark", unionIcon);
                newMsgTrans.Play();
            }
        }

        public void SetServerTime()
        {
            UIUitls.Set(severTimeLabel, GameUtils.ServerTimeUTC());
        }

        /// <summary>
        /// Resyncs with the saved index, which another view may have changed; nothing happens when
        /// they already agree.
        /// </summary>
        public void ChangeChannelIdx()
        {
            if (channelControl.selectedIndex != LocalData.Inst.ChatChannelIdx)
            {
                channelControl.SetSelectedIndex(LocalData.Inst.ChatChannelIdx);
                OnChannelChange(null);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            if (_scrollTween != null)
            {
                _scrollTween.Kill();
            }
        }
    }
}
