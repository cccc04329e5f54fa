/*
 * Composes and sends a mail either to one player or to the whole union. BeforeData reads the
 * recipient name and union flag from the view parameters and locks the recipient field when either
 * is preset. Handle trims an over-long title when the field loses focus, and wires the send button
 * to a chain of checks that stops at the first failure before building a Params payload and
 * sending the matching command.
 */
using System;
using UI;
using UI.mail;
using UnityEngine;

namespace UI.mail {
    public class WriteMailView : BaseView<UIWriteMail> {

        //私信
        private string name;

        /// <summary>
        /// When true, the recipient field shows the localized union label and the send path leaves
        /// the user name out of the payload.
        /// </summary>
        private bool isUnion;

        public WriteMailView() {

        }

        protected override UIWriteMail InitUI() {
            return UIWriteMail.CreateInstance();
        }

        protected override void BeforeData() {
            name = ViewParam.GetString("name");
            isUnion = ViewParam.GetBool("isUnion");
            // The union flag takes precedence over a supplied name; with no name and no union
            // flag, the recipient field stays editable.
            if (isUnion) {
                UIUitls.Set(UI.toTxt, Locale.Text(LocaleKey.Mail_union));
                UI.toTxt.touchable = false;
            }
            else {
                if (!string.IsNullOrEmpty(name)) {
                    UIUitls.Set(UI.toTxt, name);
                    UI.toTxt.touchable = false;
                }
            }
        }

        protected override void SetData() {

        }

        protected override void Handle() {
            UI.titleTxt.onFocusOut.Set(() => {
                // Title length is counted in characters, so an over-long title is cut back to
                // exactly the configured maximum after the alert.
                if (UI.titleTxt.text.Length > config.Config.Inst.Constants.MaxMailTitleLength) {
                    UIManager.Tips(MessageKey.Mail_titleLength, GameTips.TIPSICON.ALERT, config.Config.Inst.Constants.MaxMailTitleLength);
                    UIUitls.Set(UI.titleTxt, UI.titleTxt.text.Substring(0, config.Config.Inst.Constants.MaxMailTitleLength));
                }
            });
            UI.sendButton.onClick.Add(() => {
                if (string.IsNullOrEmpty(UI.toTxt.text.Trim())) {
                    UIManager.Tips(MessageKey.Mail_nameEmpty, GameTips.TIPSICON.ALERT);
                    return;
                }
                if (string.IsNullOrEmpty(UI.titleTxt.text.Trim())) {
                    UIManager.Tips(MessageKey.Mail_titleEmpty, GameTips.TIPSICON.ALERT);
                    return;
                }
                if (string.IsNullOrEmpty(UI.contentTxt.text.Trim())) {
                    UIManager.Tips(MessageKey.Mail_contentEmpty, GameTips.TIPSICON.ALERT);
                    return;
                }
                // Content is limited by its UTF-8 byte count rather than its character count, so
                // multi-byte text reaches the limit sooner.
                byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(UI.contentTxt.text);
                if (strBytes.Length > config.Config.Inst.Constants.MaxMailContentLength) {
                    Tips(MessageKey.Mail_contentLength, GameTips.TIPSICON.ALERT);
                    return;
                }
                // The recipient text must lie within the configured user name length range,
                // inclusive at both ends; otherwise NAME_INVALID is reported and nothing is sent.
                if (UI.toTxt.text.Length >= config.Config.Inst.Constants.MinUserNameLength &&
                    UI.toTxt.text.Length <= config.Config.Inst.Constants.MaxUserNameLength) {
                    Params data = new Params();
                    if (isUnion) {
                        data["title"] = UI.titleTxt.text;
                        data["content"] = UI.contentTxt.text;
                        SendCommand(CommandType.SEND_UNION_MAIL, data);
                    }
                    else {
                        data["userName"] = UI.toTxt.text;
                        data["title"] = UI.titleTxt.text;
                        data["content"] = UI.contentTxt.text;
                        SendCommand(CommandType.SEND_PERSON_MAIL, data);
                    }
                }
                else {
                    ReportNetError(nornera.proto.RetCode.NAME_INVALID);
                }
            });
        }
    }
}
