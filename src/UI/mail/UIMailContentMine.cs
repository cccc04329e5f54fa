/*
 * Renders one message row of a mail conversation and toggles its translation. InitData stores the
 * TranslateMail, picks the layout side by comparing the sender with the current user, fills text,
 * time, icon, tag and name, sizes the row and wires clicks. The translate button flips
 * showTranslation on the TranslateMail and either sends a TRANSLATE command or asks the
 * conversation list in MailHomeView to re-render. On re-render, InitData reads translating,
 * translation and showTranslation to choose the text and to start or stop the button's "turn"
 * transition.
 */
using UnityEngine;
using FairyGUI;
using config;
using FairyGUI.Utils;
using nornera.proto;
using manager;
using System;
using UI.components;
using DG.Tweening;

namespace UI.mail
{
    public class UIMailContentMine : FairyGUI.GComponent
    {
        public Controller sideState;
        public Controller tagState;
        public Controller translateState;
        public GTextField myTimeTxt;
        public GRichTextField contentTxt;
        public GTextField otherTimeTxt;
        public GLabel playerIcon;
        public GTextField nameTxt;
        public GTextField tagTxt;
        public GTextField translateTipTxt;
        public GButton translateButton;
        public GGroup newTip;
        public const string URL = "ui://8r791umbc4lpk";

        /// <summary>
        /// The same TranslateMail object held in the conversation's list, so flags changed here are
        /// seen when the list re-renders.
        /// </summary>
        private TranslateMail traMail;

        private Transition tra;

        public static UIMailContentMine CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMailContentMine).Namespace);
            return (UIMailContentMine)FairyGUI.UIPackage.CreateObject("mail", "MailContentMine");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are bound by position; unbound indices are children with no
            // field.
            sideState = this.GetControllerAt(0);
            tagState = this.GetControllerAt(1);
            translateState = this.GetControllerAt(2);
            myTimeTxt = (FairyGUI.GTextField)this.GetChildAt(0);
            contentTxt = (FairyGUI.GRichTextField)this.GetChildAt(1);
            otherTimeTxt = (FairyGUI.GTextField)this.GetChildAt(3);
            playerIcon = (FairyGUI.GLabel)this.GetChildAt(4);
            nameTxt = (FairyGUI.GTextField)this.GetChildAt(5);
            tagTxt = (FairyGUI.GTextField)this.GetChildAt(6);
            translateTipTxt = (FairyGUI.GTextField)this.GetChildAt(9);
            translateButton = (FairyGUI.GButton)this.GetChildAt(10);
            newTip = (FairyGUI.GGroup)this.GetChildAt(14);
        }

        public void InitData(TranslateMail traMail)
        {
            this.traMail = traMail;

            PersonMail mail = traMail.mail;

            if (mail.fromUid == global::data.Data.Inst.User.uid)
            {
                sideState.SetSelectedPage("me");
            }
            else
            {
                sideState.SetSelectedPage("other");
            }

            newTip.visible = mail.unRead;

            // Translated text is shown only when it is toggled on and already present; otherwise
            // the original content is used.
            if (traMail.showTranslation && traMail.translation != string.Empty)
            {
                this.contentTxt.Set(traMail.translation);
            }
            else
            {
                this.contentTxt.Set(mail.content);
            }


            // Emoji parsing runs on whichever text was chosen above.
            this.contentTxt.Set(EmojiUtils.inst.Parse(this.contentTxt.text));

            this.tra = this.translateButton.GetTransition("turn");

            if (traMail.translating)
            {
                if (!this.tra.playing)
                {
                    // A times value of -1 keeps the transition looping until Stop is called when
                    // the translation arrives.
                    this.tra.Play(-1, 0, () =>
                    {
                    });
                }
            }
            else
            {
                if (this.tra.playing)
                {
                    this.tra.Stop();
                }

                // The page name comes from the bool, e.g. true gives "True", lowered to "true".
                this.translateState.selectedPage = traMail.showTranslation.ToString().ToLower();
            }

            this.myTimeTxt.Set(GameUtils.FormatPastTime(mail.time));
            this.otherTimeTxt.Set(GameUtils.FormatPastTime(mail.time));
            (this.playerIcon as UIPlayerIcon).InitWithLeader(mail.fromFace, mail.fromLockedFigure);

            if (string.IsNullOrEmpty(mail.fromTag))
            {
                tagState.SetSelectedPage("noTag");
            }
            else
            {
                tagState.SetSelectedPage("tag");
                tagTxt.Set(GameUtils.FormatStr("[{0}]", mail.fromTag));
            }

            nameTxt.Set(mail.fromName);

            // The row height follows whichever of name or content reaches lower: e.g. a name
            // bottom of 80 against a content bottom of 60 gives 80 + 25 = 105.
            if (nameTxt.y + nameTxt.height > contentTxt.y + contentTxt.height)
            {
                this.height = nameTxt.y + nameTxt.height + 25;
            }
            else
            {
                this.height = contentTxt.y + contentTxt.height + 46;
            }

            // Handlers use onClick.Set, so re-rendering a row replaces them instead of adding
            // more.
            Handle();
        }

        private void Handle()
        {
            playerIcon.onClick.Set(x =>
            {
                // Stops the click from also reaching the enclosing list item.
                x.StopPropagation();
                MailCommon.Inst.GoPerson(traMail.mail.fromUid);
            });

            translateButton.onClick.Set(x=>
            {
                x.StopPropagation();

                // 设置本地缓存
                traMail.showTranslation = !traMail.showTranslation;

                MailHomeView mailHomeView = UIManager.Inst.GetCurrentView<MailHomeView>();
                
                if (traMail.showTranslation)
                {
                    //显示翻译
                    if (traMail.translation == string.Empty)
                    {
                        // With no cached translation a request is sent; the result is stored later
                        // through the conversation's CheckTranslation.
                        ControllerManager.Inst.SendCommand(CommandType.TRANSLATE, new Params {
                            {"mail", traMail}
                        });
                    }
                    else
                    {
                        // A cached translation only needs the rows re-rendered, since InitData
                        // picks the text.
                        mailHomeView.UI.mailContent.contentList.RefreshVirtualList();
                    }
                }
                else
                {
                    mailHomeView.UI.mailContent.contentList.RefreshVirtualList();
                }
            });
        }
    }
}
