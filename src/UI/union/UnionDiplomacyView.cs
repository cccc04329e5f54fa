/*
 * Shows one union's diplomacy message board, either the union given by the view parameter or the
 * user's own. BeforeData sets up the virtual list and input limit, then requests the messages and
 * keeps them in communicationList, which backs the list by index. Posting sends a write command
 * from the input box. The results of writes and deletions come back through the public callbacks,
 * which change the same list and call SetUnionDiplomacy to resize and scroll the list.
 * TranslatedContent asks the server to translate one entry and stores the result on the matching
 * entry.
 */
using config;
using data;
using nornera.proto;
using System.Collections.Generic;
using UnityEngine;

namespace UI.union
{
    public class UnionDiplomacyView : BaseView<UIUnionDiplomacy>
    {
        /// <summary>
        /// Union whose board is shown; a view parameter of 0 falls back to the user's own union.
        /// </summary>
        private int _unionId;
        /// <summary>
        /// Backs the virtual list: row i renders communicationList[i], so numItems must be reset
        /// from Count after each add.
        /// </summary>
        private List<Communication> communicationList;

        public UnionDiplomacyView()
        {
        }

        protected override UIUnionDiplomacy InitUI()
        {
            return UIUnionDiplomacy.CreateInstance();
        }

        protected override void Handle()
        {
            UI.sendButton.onClick.Set(() =>
            {
                // Whitespace-only input is rejected, but the untrimmed text is what gets sent.
                if (string.IsNullOrEmpty(UI.messageInput.text.Trim()))
                    return;
                Params param = new Params();
                param.Add("unionId", _unionId);
                param.Add("message", UI.messageInput.text);
                SendCommand(CommandType.WRITE_UNION_DIPLOMACY, param);
            });

            UI.messageInput.onChanged.Set(() =>
            {
                // For example, a maxLength of 200 with 35 typed characters shows 165 left.
                int leftNum = UI.messageInput.maxLength - UI.messageInput.text.Length;
                UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, leftNum));
            });
        }

        protected override void BeforeData()
        {
            _unionId = ViewParam.GetInt("unionId");
            if (_unionId == 0)
                _unionId = Data.Inst.User.unionId;

            // Rows are drawn by RenderDiplomacyListItem, and clicking a row does nothing.
            UIUitls.SetList(UI.diplomacyList, RenderDiplomacyListItem,
            (context) =>
            {
            }, true);
            UI.diplomacyList.scrollItemToViewOnClick = false;

            UI.messageInput.maxLength = Config.Inst.Constants.MaxUnionDiplomacyLength;
            // The input starts empty, so the label shows the full limit as remaining.
            UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, Config.Inst.Constants.MaxUnionDiplomacyLength));

            // A fresh list means a new load starts from no entries before the server results are
            // appended.
            communicationList = new List<Communication>();
            LoadInitUnionDiplomacies();
        }

        protected override void SetData()
        {
        }

        private void LoadInitUnionDiplomacies()
        {
            var req = new LoadUnionDiplomacyReq()
            {
                unionId = _unionId
            };

            HandleProcess(MsgId.ID_LOAD_UNION_DIPLOMACY, req.ToArray(), (protoData) =>
            {
                var resp = protoData.ParseFrom<LoadUnionDiplomacyResp>();

                if (resp.code == RetCode.SUCCESS)
                {
                    if (resp.unionDiplomacys != null)
                    {
                        foreach (var diplomacy in resp.unionDiplomacys)
                            communicationList.Add(new Communication(diplomacy));

                        // Ascending time puts the oldest message at index 0 and the newest at the
                        // bottom, which matches the scroll to the bottom; times 300 and 100 become
                        // the order 100, 300.
                        communicationList.Sort((Communication x, Communication y) => { return x.diplomacy.time - y.diplomacy.time; });
                        SetUnionDiplomacy(true, false);
                    }
                }
                else
                    ReportNetError(resp.code);
            });
        }

        private void SetUnionDiplomacy(bool bottom = true, bool ani = false)
        {
            int count = communicationList.Count;
            // Changing numItems makes the virtual list redraw its visible rows through
            // RenderDiplomacyListItem.
            UI.diplomacyList.numItems = count;
            UI.emptyCom.visible = count == 0;
            if (bottom)
                UI.diplomacyList.scrollPane.ScrollBottom(ani);
        }

        private void RenderDiplomacyListItem(int index, FairyGUI.GObject obj)
        {
            var communication = communicationList[index];
            UIDiplomacyItem item = (UIDiplomacyItem)obj;
            // A deleted entry keeps its row as a placeholder, showing the delete text and how long
            // ago the message was posted.
            if (communication.diplomacy.deleteFlag)
            {
                item.contentState.SetSelectedPage("delete");
                item.messageLabel.text = string.Empty;
                item.deleteItem.title = LocaleText(LocaleKey.UnionDiplomacy_delete);
                var deleteItemLabel = item.deleteItem.GetChild("label").asTextField;
                deleteItemLabel.text = GameUtils.FormatPastTime(communication.diplomacy.time);
            }
            else
            {
                item.contentState.SetSelectedPage("normal");
                // The second argument tells the item whether the viewer belongs to the union being
                // shown.
                item.InitWithDiplomacy(communication, _unionId == Data.Inst.User.unionId);
            }
        }

        /// <summary>
        /// Runs after a successful write: it resets the input and counter, then appends the entry
        /// unsorted so that it lands at the bottom, and scrolls there with animation.
        /// </summary>
        public void WriteDiplomacyCallBack(UnionDiplomacy unionDiplomacy)
        {
            UI.messageInput.text = string.Empty;
            int leftNum = UI.messageInput.maxLength - UI.messageInput.text.Length;
            UIUitls.Set(UI.textLeftLabel, LocaleText(LocaleKey.Common_leftChar, leftNum));
            communicationList.Add(new Communication(unionDiplomacy));
            SetUnionDiplomacy(true, true);
        }

        public void TranslatedContent(Communication com)
        {
            // The translating flag drops repeat requests while one is pending; the refresh lets
            // the row show that it is in progress.
            if (com.translating)
                return;
            com.translating = true;
            UI.diplomacyList.RefreshVirtualList();

            var req = new nornera.proto.TranslateReq();
            req.text = com.diplomacy.message;
            req.id = com.diplomacy.id.ToString();
            LogUtils.D("id====>send" + req.id);
            HandleProcess(MsgId.ID_TRANSLATE, req.ToArray(), (protoData) 
            =>
            {
                var resp = protoData.ParseFrom<TranslateResp>();
                LogUtils.D("id====>receive" + resp.id);
                if (resp.code == RetCode.SUCCESS)
                {
                    // The reply is matched by its id string, so the translation lands on whichever
                    // current entry carries that id.
                    foreach (var c in communicationList)
                    {
                        if (c.diplomacy.id.ToString() == resp.id)
                        {
                            c.translation = resp.text;
                            c.translating = false;
                            break;
                        }
                    }
                }
                else
                {
                    com.translating = false;
                    ReportNetError(resp.code);
                }
                // The list is refreshed on failure too; translating is cleared, so the entry can
                // be translated again.
                UI.diplomacyList.RefreshVirtualList();
            });
        }

        /// <summary>
        /// Flags the entry rather than removing it, so the list indices and count stay the same and
        /// the view keeps its scroll position.
        /// </summary>
        public void DeleteDiplomacyCallBack(int diplomacyId)
        {
            foreach (var c in communicationList)
            {
                if (c.diplomacy.id == diplomacyId)
                {
                    c.diplomacy.deleteFlag = true;
                    break;
                }
            }

            SetUnionDiplomacy(false, false);
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
    }
}
