/*
 * Renders one entry of the mailbox list from a CustomOutlLineMail. InitData restores selection
 * states, shows the check box only while MailHomeView is in operation mode, builds the title and
 * sender line through FromInfo, grows the row for tall titles, adds a badge for unread counts,
 * formats the time and sets read and attachment states. The check button writes its state back to
 * the wrapper's operationSelected, so the selection lives on the data object rather than on the
 * row.
 */
using FairyGUI;
using FairyGUI.Utils;
using config;
using nornera.proto;
using manager;

namespace UI.mail
{
    public class UIMailItem : FairyGUI.GButton
    {
        public Controller readState;
        public Controller checkState;
        public Controller attachmentState;
        public GTextField timeTxt;
        public GTextField mailTitleTxt;
        public GTextField fromInfoTxt;
        public GLoader mailIcon;
        public GLabel mailTypeIcon;
        public GButton checkButton;
        public GLoader attachmentIcon;
        public const string URL = "ui://8r791umbj0vd2";

        /// <summary>
        /// Wrapper that carries the outline plus the Selected and operationSelected flags this row
        /// reads and writes.
        /// </summary>
        public CustomOutlLineMail customOutline;

        public static UIMailItem CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMailItem).Namespace);
            return (UIMailItem)FairyGUI.UIPackage.CreateObject("mail", "MailItem");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller index 1 has no field, and unbound child indices are children with no
            // field.
            readState = this.GetControllerAt(0);
            checkState = this.GetControllerAt(2);
            attachmentState = this.GetControllerAt(3);
            timeTxt = (FairyGUI.GTextField)this.GetChildAt(3);
            mailTitleTxt = (FairyGUI.GTextField)this.GetChildAt(4);
            fromInfoTxt = (FairyGUI.GTextField)this.GetChildAt(5);
            mailIcon = (FairyGUI.GLoader)this.GetChildAt(6);
            mailTypeIcon = (FairyGUI.GLabel)this.GetChildAt(7);
            checkButton = (FairyGUI.GButton)this.GetChildAt(10);
            attachmentIcon = (FairyGUI.GLoader)this.GetChildAt(12);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData(CustomOutlLineMail customMail)
        {
            // Height is reset before measuring the title so growth from earlier data does not
            // carry over.
            this.height = initHeight;
            this.selected = customMail.Selected;

            customOutline = customMail;

            OutlineMail mail = customMail.outline;

            checkState.SetSelectedPage("noCheck");
            checkButton.selected = customOutline.operationSelected;

            MailHomeView mailHomeView = UIManager.Inst.GetCurrentView<MailHomeView>();

            // Operation mode decides whether the check box page is shown for every row.
            if (mailHomeView.InOperation)
            {
                checkState.SetSelectedPage("check");
            }
            else
            {
                checkState.SetSelectedPage("notCheck");
            }

            (mailTypeIcon as UIMailTypeIcon).InitWithMailTypeId(mail.mailTypeId);

            string title = string.Empty;

            string info = FromInfo(ref title, mail);

            // Union and user mails pass their sender text through CutoutTitleLength; other types
            // show it as returned.
            if (mail.mailTypeId == Config.Inst.PersonMailIds.UnionMailId || mail.mailTypeId == Config.Inst.PersonMailIds.UserMailId)
            {
                this.fromInfoTxt.Set(GameUtils.CutoutTitleLength(info, 18, 150, true));
            }
            else
            {
                this.fromInfoTxt.Set(info);
            }

            this.mailTitleTxt.Set(title);
            this.mailTitleTxt.y = 0;

            // The row grows by how much the title exceeds its designed height: e.g. initHeight 120
            // with a title of 60 against an initial 30 gives 150.
            this.height = (this.initHeight + (mailTitleTxt.height - mailTitleTxt.initHeight));

            UIManager uiManager = GameSystem.Inst.GetManager<UIManager>();

            // The badge is added only when the manager lookup returns one.
            if (uiManager != null)
            {
                uiManager.Badge(mailIcon, () =>
                {
                    // Counts of 0 or 1 give 0, so a badge number appears from 2 unread upward,
                    // e.g. 3 shows 3.
                    if (mail.unRead > 1)
                    {
                        return mail.unRead;
                    }

                    return 0;
                });
            }

            this.timeTxt.Set(GameUtils.FormatPastTime((int)mail.time));

            MailIconStatus();

            EventHandle();
        }

        private void EventHandle()
        {
            // Stops the click from also toggling the row, which is itself a button.
            this.checkButton.onClick.Set(x =>
            {
                x.StopPropagation();

                customOutline.operationSelected = this.checkButton.selected;
            });
        }

        private void MailIconStatus()
        {
            // Any unread count above 0 marks the mail unread, unlike the badge, which starts at 2.
            if (customOutline.outline.unRead > 0)
            {
                readState.SetSelectedPage("unread");
            }
            else
            {
                readState.SetSelectedPage("read");
            }

            if (customOutline.outline.hasUnGetAward)
            {
                attachmentState.SetSelectedPage("yes");
            }
            else
            {
                attachmentState.SetSelectedPage("no");
            }
        }

        /// <summary>
        /// Sets the title through ref and returns the sender line. A configured system or report
        /// title is used as a template whose placeholders are filled from MailCommon.GetTitle of
        /// the mail's own title; without a template the raw title is used.
        /// </summary>
        private string FromInfo(ref string title, OutlineMail outlineMail)
        {
            if (Config.Inst.SystemMailHash.Contains(outlineMail.mailTypeId))
            {
                title = Config.Inst.SystemMailHash[outlineMail.mailTypeId].Title;
            }
            else if (Config.Inst.ReportHash.Contains(outlineMail.mailTypeId))
            {
                title = Config.Inst.ReportHash[outlineMail.mailTypeId].Title;
            }

            if (!string.IsNullOrEmpty(title))
            {
                string[] value = MailCommon.Inst.GetTitle(outlineMail.title);

                title = GameUtils.ReplacePlaceholder(title, value);
            }
            else
            {
                title = outlineMail.title;
            }

            // System mails show fixed system text and ignore fromWhere; report and personal types
            // below use fromWhere, some inside localized text.
            if (Config.Inst.SystemMailHash.Contains(outlineMail.mailTypeId))
            {
                return Locale.Text(LocaleKey.Mail_systemInfo);
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.CollectReportId)
            {
                return Locale.Text(LocaleKey.Mail_collectInfo, outlineMail.fromWhere);
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.ScoutReportId || outlineMail.mailTypeId == Config.Inst.ReportIds.ScoutUserReportId)
            {
                return outlineMail.fromWhere;
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.BeScoutReportId || outlineMail.mailTypeId == Config.Inst.ReportIds.OccupyBeScoutReportId)
            {
                return Locale.Text(LocaleKey.Mail_bescoutedInfo, outlineMail.fromWhere);
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.HuntReportId)
            {
                return outlineMail.fromWhere;
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.BattleAttackerReportId || outlineMail.mailTypeId == Config.Inst.ReportIds.BattleDefenderReportId
                || outlineMail.mailTypeId == Config.Inst.ReportIds.UserBattleAttackerReportId || outlineMail.mailTypeId == Config.Inst.ReportIds.BattleDefenderReinforceReportId
                || outlineMail.mailTypeId == Config.Inst.ReportIds.BattleOccupyDefenderReportId)
            {
                return outlineMail.fromWhere;
            }
            else if (outlineMail.mailTypeId == Config.Inst.ReportIds.TransportReportId || outlineMail.mailTypeId == Config.Inst.ReportIds.BeTransportReportId)
            {
                return Locale.Text(LocaleKey.Mail_transportInfo, outlineMail.fromWhere);
            }
            else if (outlineMail.mailTypeId == Config.Inst.PersonMailIds.UnionMailId)
            {
                return outlineMail.fromWhere;
            }
            else if (outlineMail.mailTypeId == Config.Inst.PersonMailIds.UserMailId)
            {
                return outlineMail.fromWhere;
            }

            // A type id matching none of the cases above gets an empty sender line.
            return string.Empty;
        }

    }
}
