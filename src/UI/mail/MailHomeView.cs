/*
 * Shows a tabbed mailbox: a virtual list of mail outlines loaded page by page from the server for
 * the current tab, beside a content pane for the selected mail. BeforeData restores the last tab
 * from LocalCache and requests the first page. Each outline reply merges into mailDict, keyed by
 * groupId, and InitListData rebuilds sortedMailList newest first. When nothing is selected yet,
 * the top mail is selected, which requests its content. startIndex and totalNumber track paging; a
 * tab change resets them and removals lower them. Delete, favor and read-all go out as commands,
 * and the public Refresh methods apply their results, with removals running a shrink tween before
 * entries leave mailDict.
 */
using System;
using FairyGUI;
using System.Collections.Generic;
using nornera.proto;
using config;
using manager;
using UnityEngine;
using DG.Tweening;

namespace UI.mail
{
    public class MailHomeView:BaseView<UIMailSystem>
    {
        /// <summary>
        /// -1 means the server total is not known yet, and HasMoreInServer then reports more pages.
        /// </summary>
        private int totalNumber = -1;
        /// <summary>
        /// Upper bound on outlines kept in mailDict; once reached, further outlines in a reply are
        /// dropped.
        /// </summary>
        private const int MAX_MAIL_SIZE = 1000;
        /// <summary>
        /// Offset sent with the next outline request. It is set to mailDict.Count after each reply
        /// and lowered when mails are removed.
        /// </summary>
        private int startIndex ;
        /// <summary>
        /// Tab whose mails are loaded; a tab change also writes it to LocalCache so BeforeData can
        /// restore it.
        /// </summary>
        private nornera.proto.OutlineMail.MailType curMailType;
        /// <summary>
        /// Mail whose content is shown; null before the first list build and after every loaded
        /// mail is removed.
        /// </summary>
        private CustomOutlLineMail selectedMail;
        /// <summary>
        /// Keyed by groupId so overlapping pages add no duplicate entries.
        /// </summary>
        private Dictionary<int ,CustomOutlLineMail> mailDict = new Dictionary<int,CustomOutlLineMail>();
        /// <summary>
        /// Render order rebuilt from mailDict by InitListData; the item renderer indexes it
        /// directly, so its length must match numItems.
        /// </summary>
        private List<CustomOutlLineMail> sortedMailList = new List<CustomOutlLineMail>();
        public bool InOperation= false;
        public bool InOperation_ALL_SELECT = false;
        private Tweener _tweener;

        
        /// <summary>
        /// Stays at 1 at rest and is tweened toward 0.001 during a removal. The renderer scales
        /// marked rows by it, and the delete and favor buttons ignore clicks while it is not 1.
        /// </summary>
        private float deleteEffectValue = 1;
        
        protected override UIMailSystem InitUI()
        {
            return UIMailSystem.CreateInstance();
        }

        protected override void BeforeData()
        {
            MusicUtils.SetButtonSound(this.UI.systemButton, "click_tab");
            MusicUtils.SetButtonSound(this.UI.mailButton, "click_tab");
            MusicUtils.SetButtonSound(this.UI.reportButton, "click_tab");
            MusicUtils.SetButtonSound(this.UI.markButton, "click_tab");
            
            // Any tab value not matched below falls back to the System page.
            curMailType =data.LocalCache.Inst.MailTab;
            switch (curMailType)
            {
                case nornera.proto.OutlineMail.MailType.TYPE_SYSTEM:
                    this.UI.tabState.selectedPage = "System";
                    break;
                case nornera.proto.OutlineMail.MailType.TYPE_PERSON:
                    this.UI.tabState.selectedPage = "Mail";
                    break;
                case nornera.proto.OutlineMail.MailType.TYPE_REPORT:
                    this.UI.tabState.selectedPage = "Report";
                    break;
                case nornera.proto.OutlineMail.MailType.TYPE_FAVORITE:
                    this.UI.tabState.selectedPage = "Mark";
                    break;
                default:
                    this.UI.tabState.selectedPage = "System";
                    break;
            }
            // Needs the selected tab page set above, because font sizes are read from it.
            _tabTitleFontSize();
            this.UI.checkState.SetSelectedPage("notCheck");
            this.UI.emptyState.SetSelectedPage("init");
            // Passing top as true scrolls the list to the top once the first page is built.
            GetOutLineMailFromServer(curMailType,true);

            RedDot4Tab();
        }

        private void _resetItemState()
        {
        }
        
        protected override void SetData()
        {

        }

        /// <summary>
        /// For each unread entry, shows the badge when the count is above 0 and caps the label, so
        /// 150 shows "99+" and 7 shows "7". Types not listed leave their badge unchanged, and the
        /// method returns without change when UnreadMails is null.
        /// </summary>
        public void RedDot4Tab()
        {
             List<nornera.proto.UnreadMail> unreadList = data.LocalCache.Inst.UnreadMails;
             if (unreadList == null)
             {
                 return;
             }
             foreach(nornera.proto.UnreadMail unreadMail in unreadList)
             {
                 switch (unreadMail.type)
                 {
                     case nornera.proto.UnreadMail.MailType.TYPE_SYSTEM:
                         //系统邮件
                         UI.systemButton.redState.selectedPage = unreadMail.number> 0 ? "show":"hide";
                         UI.systemButton.redDot.title = unreadMail.number > 99 ? "99+":unreadMail.number.ToString();
                         break;
                     case nornera.proto.UnreadMail.MailType.TYPE_REPORT:
                         //战报邮件
                         UI.reportButton.redState.selectedPage = unreadMail.number > 0 ? "show":"hide";
                         UI.reportButton.redDot.title = unreadMail.number > 99 ? "99+":unreadMail.number.ToString();
                         break;
                     case nornera.proto.UnreadMail.MailType.TYPE_PERSON:
                         //玩家邮件
                         UI.mailButton.redState.selectedPage = unreadMail.number > 0 ? "show":"hide";
                         UI.mailButton.redDot.title = unreadMail.number > 99 ? "99+":unreadMail.number.ToString();
                         break;
                 }
             }
        }
        
        /// <summary>
        /// Clears list, selection and paging state, then requests the first page for curMailType.
        /// </summary>
        private void FetchNewOutlineData()
        {
            InOperation = false;
            SetSelectAllButton(false);
            this.UI.emptyState.SetSelectedPage("init");
            this.UI.checkState.SetSelectedPage("notCheck");
            mailDict.Clear();
            UI.mailList.scrollPane.ScrollTop();
            // Clears visible rows right away while the new page is still pending.
            UI.mailList.numItems = 0;
            // With no selection, SetDefaultSelectedMail will pick the top mail of the new list.
            selectedMail = null;
            startIndex = 0;
            // Must be reset before the request: if the previous tab ended with totalNumber 0, then
            // startIndex 0 >= 0 would make HasMoreInServer refuse the fetch.
            totalNumber = -1;
            GetOutLineMailFromServer(curMailType);
        }
        
        /// <summary>
        /// Copies mailDict into sortedMailList and sorts it by time descending, then by groupId
        /// descending when times are equal. For example, times 100 and 90 put 100 first, and equal
        /// times with groupIds 7 and 5 put 7 first.
        /// </summary>
        private void InitListData(bool top = false)
        {
            sortedMailList.Clear();
            //排序
            foreach (var item in mailDict.Keys)
            {
                sortedMailList.Add(mailDict[item]);
            }
            sortedMailList.Sort((x,y)=> {
                if (y.outline.time == x.outline.time)
                {
                    return y.outline.groupId - x.outline.groupId;
                } else 
                    return (int)(y.outline.time- x.outline.time);
            });
            
            // With no mails, shows the empty page and returns before the renderer or numItems is
            // touched.
            if (sortedMailList.Count == 0)
            {
                this.UI.emptyState.SetSelectedPage("empty");
                return;
            }
            else
            {
                this.UI.emptyState.SetSelectedPage("notEmpty");
                // Selects only when nothing is selected, so loading later pages keeps the current
                // selection.
                SetDefaultSelectedMail();
            }
            
            // Each render writes the row index back into its entry, which TweenEffectComplete
            // reads to restore the selection. Rows marked for deletion are hidden, and their
            // height is scaled by deleteEffectValue.
            UI.mailList.itemRenderer = (index, obj)  => {
                    var item = obj as UIMailItem;
                    sortedMailList[index].index = index;
                    item.InitData(sortedMailList[index]);
                    if (sortedMailList[index].markDelete)
                    {
                        item.visible = false;
                        item.height = item.height * deleteEffectValue; 
                    }
                    else
                    {
                        item.visible = true;
                    }
            };
            UI.mailList.SetVirtual();
            // Setting numItems makes the virtual list render rows through the renderer above.
            UI.mailList.numItems = sortedMailList.Count;
            if (top)
            {
                UI.mailList.scrollPane.ScrollTop();
            }
        }

        /// <summary>
        /// Returns false only once the total is known and startIndex has reached it. A total of 25
        /// with startIndex 25 gives false, and a total of -1 gives true.
        /// </summary>
        private bool HasMoreInServer()
        {
            if (startIndex >= totalNumber&&totalNumber != -1)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Requests one page from startIndex. On success it adds outlines whose groupId is new
        /// while mailDict holds fewer than MAX_MAIL_SIZE, updates paging and rebuilds the list. On
        /// failure it reports the error and leaves state unchanged.
        /// </summary>
        private void GetOutLineMailFromServer(nornera.proto.OutlineMail.MailType type,bool top = false)
        {
            if (!HasMoreInServer())
            {
                return;
            }
            nornera.proto.GetOutlineMailReq req = new GetOutlineMailReq();
            // This cast between the two MailType enums works through their shared numeric values.
            req.type = (nornera.proto.GetOutlineMailReq.MailType)type;
            req.startIndex = startIndex;
            this.HandleProcess((short)MsgId.ID_GET_OUTLINE_MAIL,
                ProtoUtils.ToArray(req),pbByteArray =>
            {
                GetOutlineMailResp resp = ProtoUtils.ParseFrom<GetOutlineMailResp>(pbByteArray);
                    
                if (resp.code == RetCode.SUCCESS)
                {
                    resp.outlineMails.ForEach(mail =>
                    {
                        if (!mailDict.ContainsKey(mail.groupId) && mailDict.Count < MAX_MAIL_SIZE)
                        {                        
                            var customMail = new CustomOutlLineMail(mail);
                            mailDict.Add(mail.groupId, customMail);
                        }
                        
                    });
                    totalNumber = resp.totalNumber;
                    // Taken from the dictionary count rather than the page size, so duplicates do
                    // not advance the offset. With 20 loaded and a page of 20 that holds 2 known
                    // ids, the offset becomes 38.
                    startIndex = mailDict.Count;
                    InitListData(top);
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        /// <summary>
        /// Picks the top sorted mail only when none is selected. The "empty" content page shows
        /// until the content reply picks a real page.
        /// </summary>
        private void SetDefaultSelectedMail()
        {
            if (selectedMail == null && sortedMailList.Count > 0)
            {
                selectedMail = sortedMailList[0];
                UnSelectAllItem();
                sortedMailList[0].Selected = true;
                this.UI.mailType.SetSelectedPage("empty");
                FetchContentFromServer(selectedMail.outline);
             
            }
           
        }
        
        /// <summary>
        /// Leaves exactly one entry flagged Selected, redraws rows so the highlight moves, and then
        /// loads that mail's content.
        /// </summary>
        private void SetSelectedMail(CustomOutlLineMail com)
        {
            selectedMail = com;
            UnSelectAllItem();
            com.Selected = true;
            UI.mailList.RefreshVirtualList();
            FetchContentFromServer(selectedMail.outline);
        }

        private void UnSelectAllItem()
        {
            foreach (var item in sortedMailList)
            {
                item.Selected = false;
            }
        }
        
        
        /// <summary>
        /// The startIndex parameter hides the field. A value of 0 marks an initial load and is
        /// passed on as the initial flag for merged report views.
        /// </summary>
        public void FetchContentFromServer(nornera.proto.OutlineMail mail,int startIndex = 0)
        {
            nornera.proto.GetMailContentReq req = new GetMailContentReq();
            req.groupId = mail.groupId;
            req.startIndex = startIndex;
            this.HandleProcess((short)MsgId.ID_GET_MAIL_CONTENT,
                ProtoUtils.ToArray(req),pbByteArray =>
                {
                    GetMailContentResp resp = ProtoUtils.ParseFrom<GetMailContentResp>(pbByteArray);
                    
                    if (resp.code == RetCode.SUCCESS)
                    {
                        SetContentByOutline(resp, mail,startIndex ==0);
                        // Redraws list rows once the content has been applied.
                        UI.mailList.RefreshVirtualList();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
        }

        /// <summary>
        /// Counts unread entries in the first non-empty list, checked in the order beScout,
        /// transport, collect. Three beScout entries with two unread give 2, and later lists are
        /// then ignored. If all three lists are null or empty, the result is 0.
        /// </summary>
        private int GetOpenedNewMail(nornera.proto.GetMailContentResp resp)
        {
            int count = 0;
            if (resp.beScoutReport != null && resp.beScoutReport.Count >0)
            {
                resp.beScoutReport.ForEach(x =>
               {
                   if (x.unRead)
                       count = count + 1;
               });
            }else if (resp.transportReport != null && resp.transportReport.Count > 0)
            {
                resp.transportReport.ForEach(x=>
                {
                    if (x.unRead)
                        count = count + 1;
                });
            }
            else if (resp.collectReport!= null && resp.collectReport.Count > 0)
            {
                resp.collectReport.ForEach(x=>
                {
                    if (x.unRead)
                        count = count + 1;
                });
            }
            return count;
        }
        
        
        /// <summary>
        /// Chooses the content page by mailTypeId, checking the system-mail table, then report ids,
        /// then person-mail ids. Anything unmatched shows "empty". The collect, beScout and
        /// transport pages share mergeContent and are the only ones that receive the initial flag.
        /// </summary>
        private void SetContentByOutline(nornera.proto.GetMailContentResp resp,nornera.proto.OutlineMail mail,bool initial)
        {
            if (config.Config.Inst.SystemMailHash.Contains(mail.mailTypeId))
            {
                UI.mailType.SetSelectedPage("system");
                UI.systemContent.InitData(resp, mail);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.CollectReportId)
            {
                UI.mailType.SetSelectedPage("collect");
                UI.mergeContent.InitData(resp, mail,initial);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.ScoutReportId 
                     || mail.mailTypeId == config.Config.Inst.ReportIds.ScoutUserReportId)
            {
                UI.mailType.SetSelectedPage("scout");
                UI.scoutContent.InitData(resp, mail);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.BeScoutReportId
                     || mail.mailTypeId == config.Config.Inst.ReportIds.OccupyBeScoutReportId)
            {
                UI.mailType.SetSelectedPage("beScout");
                UI.mergeContent.InitData(resp, mail,initial);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.HuntReportId)
            {
                UI.mailType.SetSelectedPage("hunt");
                UI.huntContent.InitData(resp, mail);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.BattleAttackerReportId
                     ||mail.mailTypeId == config.Config.Inst.ReportIds.BattleDefenderReportId
                     || mail.mailTypeId == config.Config.Inst.ReportIds.UserBattleAttackerReportId
                     || mail.mailTypeId == config.Config.Inst.ReportIds.BattleDefenderReinforceReportId
                     || mail.mailTypeId == config.Config.Inst.ReportIds.BattleOccupyDefenderReportId)
            {
                UI.mailType.SetSelectedPage("battle");
                UI.battleContent.InitData(resp, mail);
            }
            else if (mail.mailTypeId == config.Config.Inst.ReportIds.TransportReportId
                     || mail.mailTypeId == config.Config.Inst.ReportIds.BeTransportReportId)
            {
                UI.mailType.SetSelectedPage("transport");
                UI.mergeContent.InitData(resp, mail,initial);
            }
            else if (mail.mailTypeId == config.Config.Inst.PersonMailIds.UnionMailId)
            {
                UI.mailType.SetSelectedPage("union");
                UI.mailContent.InitData(resp, mail.groupId);
               
            }else if (mail.mailTypeId == config.Config.Inst.PersonMailIds.UserMailId)
            {
                UI.mailType.SetSelectedPage("person");
                UI.mailContent.InitData(resp, mail.groupId);
            }
            else
            {
                UI.mailType.SetSelectedPage("empty");
            }
            
            // Must come after the page is chosen, because SetContentHead reads
            // UI.mailType.selectedPage.
            SetContentHead(mail);
        }

        public void SetFromName(string name)
        {
            UIUitls.Set(UI.fromInfo, name);
        }
        
        
        /// <summary>
        /// Hides the mark button on person, union, transport, beScout and collect pages and on the
        /// Mark tab. The title comes from a configured system-mail or report template, with its
        /// placeholder filled from MailCommon.GetTitle. When no template is found or the template
        /// is empty, the raw mail title is used.
        /// </summary>
        private void SetContentHead(nornera.proto.OutlineMail mail)
        {
            if (UI.mailType.selectedPage == "person"
                || UI.mailType.selectedPage == "union"
                || UI.mailType.selectedPage == "transport"
                || UI.mailType.selectedPage == "beScout"
                || UI.mailType.selectedPage == "collect"
                || UI.tabState.selectedPage == "Mark")
            {
                UI.markButtonState.SetSelectedPage("hide");
            }
            else
            {
                UI.markButtonState.SetSelectedPage("show");
            }
            
            UI.shareButton.visible = MailCommon.Inst.ReportCanShare(mail.mailTypeId);
                
            
            UIUitls.Set(UI.mailTime, GameUtils.FormatDateTimeLocal(mail.time));
            string title = string.Empty;
            if (config.Config.Inst.SystemMailHash.Contains(mail.mailTypeId))
            {
                title = config.Config.Inst.SystemMailHash[mail.mailTypeId].Title;
                
            }else  if (config.Config.Inst.ReportHash.Contains(mail.mailTypeId))
            {
                title = config.Config.Inst.ReportHash[mail.mailTypeId].Title;
            }
            
            if (!string.IsNullOrEmpty(title))
            {
                UIUitls.Set(UI.mailTitle, GameUtils.ReplacePlaceholder(title,MailCommon.Inst.GetTitle(mail.title)));
            }
            else
            {
                UIUitls.Set(UI.mailTitle, mail.title);
            }
        }

        private void _tabTitleFontSize()
        {
            // The selected tab title uses size 24 and the others use 22.
            UI.systemButton.titleFontSize = UI.tabState.selectedPage.Equals("System") ? 24 : 22;
            UI.mailButton.titleFontSize = UI.tabState.selectedPage.Equals("Mail") ? 24 : 22;
            UI.reportButton.titleFontSize = UI.tabState.selectedPage.Equals("Report") ? 24 : 22;
            UI.markButton.titleFontSize =UI.tabState.selectedPage.Equals("Mark") ? 24 : 22;
        }
        
        protected override void Handle()
        {
            RegisterOpenFull<WriteMailView>(UI.writeMailButton, new Params(){{"name", ""}}, CloseOption.NONE);
            // Loads the next page when the first visible row passes the loaded count minus half a
            // page, or when the index is negative. With 40 loaded and FindMailPageNumber 20, the
            // threshold is 30, so row 31 triggers a request. HasMoreInServer stops requests once
            // the total is reached.
            UI.mailList.scrollPane.onScroll.Set(delegate
            {
                if (UI.mailList.GetFirstChildInView() > sortedMailList.Count - config.Config.Inst.Constants.FindMailPageNumber/2
                    || UI.mailList.GetFirstChildInView() < 0)
                {
                    GetOutLineMailFromServer(curMailType);
                }
            });
            // An unknown page keeps the current type, and a reload happens only when the type
            // actually changes.
            UI.tabState.onChanged.Set(delegate
                {
                    _tabTitleFontSize();
                    nornera.proto.OutlineMail.MailType mtype = curMailType;
                    switch (UI.tabState.selectedPage)
                    {
                        case "System":
                            mtype = nornera.proto.OutlineMail.MailType.TYPE_SYSTEM;
                            break;
                        case "Mail":
                            mtype = nornera.proto.OutlineMail.MailType.TYPE_PERSON;
                            break;
                        case "Report":
                            mtype = nornera.proto.OutlineMail.MailType.TYPE_REPORT;
                            break;
                        case "Mark":
                            mtype = nornera.proto.OutlineMail.MailType.TYPE_FAVORITE;
                            break;
                        default:
                            break;
                    }
                    
                    if (mtype != curMailType)
                    {
                        curMailType = mtype;
                        data.LocalCache.Inst.MailTab = mtype;
                        FetchNewOutlineData();
                    }
                }
                
            );
            
            // Compares outline references, so clicking the mail already shown sends no new content
            // request.
            UI.mailList.onClickItem.Set(context =>
                {
                    UIMailItem item = context.data as UIMailItem;
                    if (item.customOutline.outline != selectedMail.outline)
                    {
                        SetSelectedMail(item.customOutline);
                    }
                }
            );
            
            // Toggles manage mode. Leaving it clears every per-mail check and the select-all
            // state.
            UI.managerButton.onClick.Set(delegate
           {
               if (UI.checkState.selectedPage == "check")
               {
                   UI.checkState.SetSelectedPage("notCheck");
                   sortedMailList.ForEach(x => x.operationSelected = false);
                   InOperation = false;
                   SetSelectAllButton(false);
                   UI.mailList.RefreshVirtualList();
               }
               else
               {
                   UI.checkState.SetSelectedPage("check");
                   InOperation = true;
                   UI.mailList.RefreshVirtualList();
               }
           });
            // Sets or clears the check on every loaded mail, and SetSelectAllButton keeps the
            // button title in step.
            UI.selectAllButton.onClick.Set(delegate
                {
                    if(!InOperation_ALL_SELECT)
                    {
                        SetSelectAllButton(true);
                        sortedMailList.ForEach(x => x.operationSelected = true);
                        UI.mailList.RefreshVirtualList();
                    }
                    else
                    {
                        SetSelectAllButton(false);
                        sortedMailList.ForEach(x => x.operationSelected = false);
                        UI.mailList.RefreshVirtualList();
                    }
                }

            );
            // Deletes only the selected mail. Clicks are ignored during a removal tween, and a
            // mail with an unclaimed reward is blocked with a tip.
            UI.deleteButton.onClick.Set(delegate
           {
               if (deleteEffectValue != 1)
               {
                   return;
               }
               if (selectedMail.outline.hasUnGetAward)
               {
                   UIManager.Tips(MessageKey.Mail_getReward, GameTips.TIPSICON.ALERT);
                   return;
               }
               //删除
               Params parmas = new Params();
               parmas["list"] = new List<int>(){selectedMail.outline.groupId};
               parmas["type"] = (int)selectedMail.outline.type;
               SendCommand(CommandType.DELETE_MAIL,parmas);
           });
            // Sends every loaded mail that is unread or has an unclaimed reward, not just the
            // visible ones, and only when the list has rows.
            UI.readAllButton.onClick.Set(delegate
            {
                if (UI.mailList.numItems > 0)
                {
                    List<int> gidList = new List<int>();
                    
                    foreach(int groupId in mailDict.Keys)
                    {                                              
                        if (mailDict[groupId].outline.unRead > 0 || mailDict[groupId].outline.hasUnGetAward)
                        {
                            gidList.Add(groupId);
                        }
                    }
                    
                    Params parmas = new Params();
                    parmas["list"] = gidList;
                    SendCommand(CommandType.READ_MAIL_AND_GET_REWARD,parmas);
                }
            });
            
            // Favors the selected mail; clicks are ignored during a removal tween.
            UI.markLittleButton.onClick.Set(delegate
            {

                if (deleteEffectValue != 1)
                {
                    return;
                }
                //只用于邮件收藏=>标记-收藏
                Params parmas = new Params();
                parmas["id"] = selectedMail.outline.groupId;
                    
                SendCommand(CommandType.FAVOR_MAIL,parmas);
            });
            
            // Counts the checked mails and skips those with unclaimed rewards. No checks shows the
            // choose tip, and checks that all carry rewards show the reward tip. Otherwise the
            // deletion is sent after confirmation: 3 checked mails with 1 holding a reward send 2
            // ids.
            UI.deleteAllButton.onClick.Set(delegate
           {
               List<int> groupIds = new List<int>();
               int operateSize = 0;
               for (int i = 0; i < sortedMailList.Count; i++)
               {
                   if (sortedMailList[i].operationSelected)
                   {
                       operateSize = operateSize+1;
                       if (sortedMailList[i].outline.hasUnGetAward)
                       {
                           continue;
                       }
                       groupIds.Add(sortedMailList[i].outline.groupId);
                   }
               }
               if (operateSize == 0)
               {
                   UIManager.Tips(MessageKey.Mail_chooseMail, GameTips.TIPSICON.ALERT);
                   return;
               }

               if (groupIds.Count == 0)
               {
                   UIManager.Tips(MessageKey.Mail_getReward, GameTips.TIPSICON.ALERT);
                   return;
               }
               var _parmas = new Params(){{"list",groupIds},{"type",(int)curMailType}};
               
               UIManager.Confirm(MessageKey.Mail_deleteAll, () =>
                {
                    SendCommand(CommandType.DELETE_MAIL,_parmas);
                }, null);
           });
            UI.shareButton.onClick.Set(delegate
            {
                if (selectedMail != null)
                {
                    var parmas = new Params();
                    parmas["shareType"] = nornera.proto.ChatType.REPORT;
                    var mailTypeId = selectedMail.outline.mailTypeId;
                    parmas["mailTypeId"] = mailTypeId;
                    parmas["groupId"] = selectedMail.outline.groupId;
                    // Scout reports share the scout pane's location, and every other type shares
                    // the battle pane's location.
                    if (mailTypeId.Equals(config.Config.Inst.ReportIds.ScoutReportId) ||
                        mailTypeId.Equals(config.Config.Inst.ReportIds.ScoutUserReportId))
                    {
                        parmas["locationMessage"] = UI.scoutContent.Location;
                    }
                    else
                    {
                        parmas["locationMessage"] = UI.battleContent.Location;
                    }
                        
                    UIManager.OpenWindow<UI.components.CommonShareView>(parmas);
                }
            });
            
        }


        /// <summary>
        /// Keeps the select-all flag and the button title in step: the title offers unselect while
        /// the flag is set.
        /// </summary>
        private void SetSelectAllButton(bool allSet)
        {
            InOperation_ALL_SELECT = allSet;
            if (!allSet)
            {
                UI.selectAllButton.title = LocaleText(LocaleKey.Mail_selectAll);
            }
            else
            {
                UI.selectAllButton.title = LocaleText(LocaleKey.Mail_unselectAll);
            }
        }
        
        /// <summary>
        /// Clears unread and reward flags on loaded mails, marks the system pane rewards as
        /// claimed, and redraws. When rewards were received and the one mail read is the selected
        /// one, cards fly from the reward icons shown in the content pane. When several mails were
        /// read, or another single mail, ids come from thingsList with no start positions.
        /// </summary>
        public void RefreshAfterReadAll(List<int> groupIds,List<nornera.proto.ThingInfo> thingsList)
        {
            foreach (var groupId in groupIds)
            {
                if (mailDict.ContainsKey(groupId))
                {
                    mailDict[groupId].outline.unRead = 0;
                    mailDict[groupId].outline.hasUnGetAward = false;
                    
                }
            }
            
            UI.systemContent.AwardState.SetSelectedPage("BeClaimed");
            UI.mailList.RefreshVirtualList();
            if (thingsList.Count == 0)
            {
                return;
            }

            List<string> ids = new List<string>();
            if (groupIds.Count == 1 && selectedMail != null && selectedMail.outline.groupId == groupIds[0])
            {
                //设置飞牌 start
                List<Vector2> cardStartPosList = new List<Vector2>();
                FairyGUI.GObject[] items = UI.systemContent.rewardList.GetChildren();
                float itemWidth = 0;
                float itemHeight = 0;
                foreach (var item in items)
                {
                    UISysRewardItem mailItems = item as UISysRewardItem;
                    ids.Add(mailItems.thingId);
                    Vector2 startLoacalPos = mailItems.rewardIcon.LocalToRoot(Vector2.zero, GRoot.inst);
                    // Moves the start point from the icon's corner to its centre; for a 100x80
                    // icon at (10,20) that gives (60,60).
                    startLoacalPos.x += mailItems.rewardIcon.width / 2;
                    startLoacalPos.y += mailItems.rewardIcon.height / 2;
                    // The size of the last icon is used for every card.
                    itemWidth = mailItems.rewardIcon.width;
                    itemHeight = mailItems.rewardIcon.height;
                    cardStartPosList.Add(startLoacalPos);
                }
                GetThing.Inst.GetRewards(ids, cardStartPosList, itemWidth, itemHeight);
                //设置飞牌 end
            }else if (groupIds.Count > 1 || (groupIds.Count == 1 && selectedMail!= null && selectedMail.outline.groupId != groupIds[0]))
            {
                thingsList.ForEach(x=>ids.Add(x.tid));
                GetThing.Inst.GetRewards(ids);
            }
        }

        /// <summary>
        /// The indexer throws if gid is not in mailDict, so the mail must already be loaded.
        /// </summary>
        public void RefreshAfterMark(int gid)
        {
            List<int> groupIds = new List<int>();
            groupIds.Add(gid);
            mailDict[gid].markDelete = true;
            TweenEffect(groupIds);
        }
        
        
        /// <summary>
        /// Ids not in mailDict are not marked, but TweenEffect still subtracts the full list count.
        /// </summary>
        public void RefreshAfterDelete(List<int> groupIds)
        {
            foreach (var groupId in groupIds)
            {
                if (mailDict.ContainsKey(groupId))
                {
                    mailDict[groupId].markDelete = true;
                }
            }
            TweenEffect(groupIds);
            SetSelectAllButton(false);
        }

        /// <summary>
        /// Starts the removal animation: it shrinks rows marked for deletion over 0.5 seconds and
        /// then removes them in TweenEffectComplete.
        /// </summary>
        private void TweenEffect(List<int> groupIds)
        {
            if (_tweener != null)
            {
                // Killing with complete set to true finishes the previous removal first, so its
                // entries are dropped before this one starts.
                TweenExtensions.Kill(_tweener, true);
            }
            
            // Shifts paging down by the removed count so the next page does not skip mails;
            // startIndex 40 with 3 removed becomes 37.
            startIndex = startIndex - groupIds.Count;
            totalNumber = totalNumber - groupIds.Count;
            deleteEffectValue = 1;
            // Tweens deleteEffectValue from 1 to 0.001 with OutCubic easing. Each update resets
            // numItems so rows re-render at the new scale.
            _tweener = DOTween.To(delegate
            {
                return deleteEffectValue;
            }, delegate(float x)
            {
                deleteEffectValue = x;
            }, 0.001f, 0.5f).SetEase(Ease.OutCubic).OnUpdate(delegate()
            {
                UI.mailList.numItems = sortedMailList.Count;
            }).OnComplete(delegate()
            {
                TweenEffectComplete(groupIds);
            });
        }
        
        /// <summary>
        /// Resets the scale, drops the removed entries, rebuilds the list at the previous scroll
        /// position and reselects a mail. When mailDict ends up empty, the list is rebuilt only if
        /// the server has nothing more, and otherwise the refill below rebuilds it.
        /// </summary>
        private void TweenEffectComplete(List<int> groupIds)
        {
            deleteEffectValue = 1;
            // Read before the rebuild, because InitListData rewrites every index.
            int oldSelectedMailIndex = selectedMail.index;
            foreach (var groupId in groupIds)
            {
                if (mailDict.ContainsKey(groupId))
                {
                    mailDict.Remove(groupId);
                }
            }
            var oldScrollPanePos = UI.mailList.scrollPane.posY;
            if (mailDict.Count == 0)
            {
                UI.mailList.numItems = 0;
                selectedMail = null;
                if (!HasMoreInServer())
                {
                    InitListData(false);
                }
            }
            else
            {
                InitListData(false);
                UI.mailList.scrollPane.SetPosY(oldScrollPanePos, false);
                int firstInViewItemIndex = UI.mailList.GetFirstChildInView();
                ReCheckSelectedMail(firstInViewItemIndex,oldSelectedMailIndex);
            }

            // Refills when less than a page remains and more exist, scrolling to the top when the
            // list was emptied.
            if (mailDict.Count < config.Config.Inst.Constants.FindMailPageNumber && HasMoreInServer())
            {
                GetOutLineMailFromServer(curMailType,mailDict.Count == 0);
            }
        }

        /// <summary>
        /// If the old row was within the first visible row and the five after it, the same index is
        /// reselected, and now holds the next mail. If the old row was last, the new last row is
        /// selected. Otherwise the first visible row is selected. With the first visible row at 10,
        /// an old row of 12 selects 12 and an old row of 20 selects 10. Selecting invokes the row's
        /// click, so onClickItem loads the content.
        /// </summary>
        private void ReCheckSelectedMail(int firstInViewItemIndex,int lastItemIndex)
        {
            if (lastItemIndex >= firstInViewItemIndex && lastItemIndex <= firstInViewItemIndex+5)//可视
            {
                if (lastItemIndex < sortedMailList.Count)
                {
                    UI.mailList.selectedIndex = lastItemIndex;
                    UI.mailList.GetChildAt(UI.mailList.ItemIndexToChildIndex(lastItemIndex)).onClick.Call();
                }else if (lastItemIndex == sortedMailList.Count && lastItemIndex >= 1)
                {
                    UI.mailList.selectedIndex = lastItemIndex -1;
                    UI.mailList.GetChildAt(UI.mailList.ItemIndexToChildIndex(lastItemIndex-1)).onClick.Call();
                }
                else
                {
                    UI.mailList.selectedIndex = firstInViewItemIndex;
                    UI.mailList.GetChildAt(UI.mailList.ItemIndexToChildIndex(firstInViewItemIndex)).onClick.Call();
                }
            }
            else
            {
                UI.mailList.selectedIndex = firstInViewItemIndex;
                UI.mailList.GetChildAt(UI.mailList.ItemIndexToChildIndex(firstInViewItemIndex)).onClick.Call();
            }
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        /// <summary>
        /// Kills the removal tween with completion so its OnComplete callback does not run on a
        /// later frame.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_tweener != null)
            {
                TweenExtensions.Kill(_tweener, true);
            }
        }
    }
}
