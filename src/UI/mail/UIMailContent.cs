/*
 * Shows a personal mail conversation as a scrolling list of messages and sends replies. InitData
 * wraps each PersonMail from the server response in a TranslateMail, sorts them by time, binds the
 * virtual list to RenderList, scrolls to the newest entry, wires the buttons, then sets the
 * MailHomeView header from the earliest mail. RefreshPersonMailList appends a sent reply and
 * CheckTranslation stores a translation result; both work on the mailList that InitData built.
 * Replies from the send button and the emoji popup go out as REPLY_MAIL commands carrying mailId.
 */
using System;
using System.Collections.Generic;
using manager;
using nornera.proto;
using UI.components;

namespace UI.mail
{
    public class UIMailContent : FairyGUI.GComponent
    {
        public FairyGUI.GTextInput inputField;
        public FairyGUI.GButton emojiButton;
        public FairyGUI.GButton sendButton;
        public FairyGUI.GList contentList;
        public const string URL = "ui://8r791umbdzqr2w";

        private int mailId;
        /// <summary>
        /// Row i of contentList renders mailList[i]; rows hold references to these TranslateMail
        /// objects, so translation state set on them shows up on the next re-render.
        /// </summary>
        private List<TranslateMail> mailList;

        public static UIMailContent CreateInstance()
        {
            // The mail package is registered before CreateObject, which looks the component up in
            // it.
            UIManager.Inst.AddPackage(typeof(UIMailContent).Namespace);
            return (UIMailContent)FairyGUI.UIPackage.CreateObject("mail", "MailContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by position, so reordering them in the layout changes which
            // object each index returns and the cast then fails.
            inputField = (FairyGUI.GTextInput)this.GetChildAt(1);
            emojiButton = (FairyGUI.GButton)this.GetChildAt(2);
            sendButton = (FairyGUI.GButton)this.GetChildAt(3);
            contentList = (FairyGUI.GList)this.GetChildAt(4);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData(GetMailContentResp resp, int mailId)
        {
            this.mailId = mailId;

            contentList.numItems = 0;

            mailList = new List<TranslateMail>();

            resp.personMail.ForEach(x =>
            {
                mailList.Add(new TranslateMail(x));
            });

            mailList.Sort((x, y) =>
            {
                // Ascending by time, so the newest message sits at the last index, which
                // InitListData scrolls to; for example, times 300, 100, 200 become 100, 200, 300.
                return x.mail.time - y.mail.time;
            });

            UIUitls.SetList(contentList, RenderList, context => { }, true);

            contentList.scrollItemToViewOnClick = false;

            InitListData();

            Handle();

            MailHomeView mailHomeView = UIManager.Inst.GetCurrentView<MailHomeView>();

            // After sorting, index 0 is the earliest message, so the header names the other side
            // of whoever started the conversation.
            PersonMail mail = mailList[0].mail;

            if (mail.fromUid == global::data.Data.Inst.User.uid)
            {
                //该邮件是你先发出去的
                string name = JointStr(mail.toTag, mail.toName);

                mailHomeView.SetFromName(Locale.Text(LocaleKey.PersonalMail_sendTo, name));
            }
            else
            {
                //该邮件是你收到的
                string name = JointStr(mail.fromTag, mail.fromName);

                mailHomeView.SetFromName(Locale.Text(LocaleKey.PersonalMail_sendFrom, name));
            }
        }

        private string JointStr(string tag, string name)
        {
            if (string.IsNullOrEmpty(tag) && string.IsNullOrEmpty(name))
            {
                return Locale.Text(LocaleKey.Mail_union);
            }

            // Example: tag "AB" and name "Kai" give "[AB]Kai"; an empty tag gives just the name.
            string info = (tag == string.Empty) ? name : GameUtils.FormatStr("[{0}]{1}", tag, name);

            return info;
        }

        private void RenderList(int index, FairyGUI.GObject obj)
        {
            UIMailContentMine item = obj as UIMailContentMine;

            item.InitData(mailList[index]);
        }

        private void InitListData()
        {
            // Setting numItems re-renders the rows before the scroll to the last one.
            contentList.numItems = mailList.Count;

            contentList.ScrollToView(mailList.Count - 1, true);
        }

        public void RefreshPersonMailList(PersonMail mail)
        {
            mailList.Add(new TranslateMail(mail));

            InitListData();

            // 清空输入框
            inputField.text = string.Empty;
        }

        public void CheckTranslation(TranslateResp response)
        {
            int tmp = 0;

            // The response id is a string; it is parsed and matched against mail ids, the first
            // match stops the search, and a non-numeric id skips the lookup but still re-renders.
            if (int.TryParse(response.id, out tmp))
            {
                foreach (TranslateMail translate in mailList)
                {
                    if (tmp == translate.mail.id)
                    {
                        translate.translating = false;

                        translate.translation = response.text;

                        break;
                    }
                }
            }

            contentList.RefreshVirtualList();
        }

        protected void Handle()
        {
            // onClick.Set replaces any earlier handler, so calling InitData again does not stack
            // send handlers.
            sendButton.onClick.Set(() =>
            {
                // Whitespace-only input is ignored, but the text that is sent is the untrimmed
                // original.
                if (string.IsNullOrEmpty(inputField.text.Trim()))
                {
                    return;
                }

                byte[] content = System.Text.Encoding.UTF8.GetBytes(inputField.text);

                // The limit is measured in UTF-8 bytes, so 100 characters that take 3 bytes each
                // count as 300.
                if (content.Length > config.Config.Inst.Constants.MaxMailContentLength)
                {
                    UIManager.Inst.Tips(MessageKey.Mail_contentLength, GameTips.TIPSICON.ALERT);

                    return;
                }

                if ((inputField.text.Length > 0) && (inputField.text.Length <= config.Config.Inst.Constants.MaxMailContentLength))
                {
                    Params args = new Params();

                    args["mailId"] = mailId;
                    args["content"] = inputField.text;

                    ControllerManager controllerManager = GameSystem.Inst.GetManager<ControllerManager>();

                    controllerManager.SendCommand(CommandType.REPLY_MAIL, args);
                }
            });

            emojiButton.onClick.Set(() =>
            {
                var emojiPop = UIEmojiPop.CreateInstance();

                // The popup gets the input field and a callback that sends the picked content as
                // its own reply.
                emojiPop.InitData(inputField, x =>
                {
                    Params args = new Params();

                    args["mailId"] = mailId;
                    args["content"] = x;

                    ControllerManager controllerManager = GameSystem.Inst.GetManager<ControllerManager>();

                    controllerManager.SendCommand(CommandType.REPLY_MAIL, args);
                });

                UIManager.Inst.PopupV(emojiPop, emojiButton);
            });
        }
    }
}
