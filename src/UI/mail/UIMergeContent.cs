/*
 * Shows a merged mail whose body is a paged set of gather, be-scouted or transport reports.
 * InitData resets reportSet when Initial is true, merges the response's reports by id, re-binds
 * the virtual list in descending id order and sets the header image for the mail type. While the
 * list scrolls near the loaded end, it asks MailHomeView to fetch more starting after the loaded
 * count, until totalNum is reached or more than 500 reports are held.
 */
using UnityEngine;
using FairyGUI;
using config;
using FairyGUI.Utils;
using nornera.proto;
using manager;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using System;

namespace UI.mail
{
    public class UIMergeContent : FairyGUI.GComponent
    {
        public UIImageInfoItem result;
        public GList mergeList;
        public const string URL = "ui://8r791umbxuab2x";

        /// <summary>
        /// Its mail type picks which report array is read and which item layout is used.
        /// </summary>
        private OutlineMail outLineMail;

        /// <summary>
        /// Keyed by report id, so repeats across pages are dropped and ids stay in ascending order.
        /// </summary>
        private SortedDictionary<int, object> reportSet; // 报告集合

        /// <summary>
        /// Number of reports loaded so far; the next fetch starts one past it.
        /// </summary>
        private int startIndex;

        private int totalNum;

        public static UIMergeContent CreateInstance()
        {
            UIManager.Inst.AddPackage(typeof(UIMergeContent).Namespace);
            return (UIMergeContent)FairyGUI.UIPackage.CreateObject("mail", "MergeContent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            result = (UIImageInfoItem)this.GetChildAt(0);
            mergeList = (FairyGUI.GList)this.GetChildAt(1);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData(GetMailContentResp resp, OutlineMail outLineMail, bool Initial)
        {
            this.outLineMail = outLineMail;

            // True starts over with an empty set at the top of the list; false keeps earlier pages
            // and adds to them.
            if (Initial)  // 重新开始
            {
                reportSet = new SortedDictionary<int, object>();

                mergeList.scrollPane.ScrollTop();
            }

            processRespData(resp);

            RefreshListData();

            HandleEvent();

            if (this.outLineMail.mailTypeId == Config.Inst.ReportIds.CollectReportId)
            {
                this.result.SetType(MailTitleJpg.GATHER, false);
            }
            else if (this.outLineMail.mailTypeId == Config.Inst.ReportIds.BeScoutReportId || this.outLineMail.mailTypeId == Config.Inst.ReportIds.OccupyBeScoutReportId)
            {
                this.result.SetType(MailTitleJpg.SCOUT, false);
            }
            else if (this.outLineMail.mailTypeId == Config.Inst.ReportIds.TransportReportId || outLineMail.mailTypeId == Config.Inst.ReportIds.BeTransportReportId)
            {
                this.result.SetType(MailTitleJpg.TRANSPORT, false);
            }
        }

        private void processRespData(GetMailContentResp resp)
        {
            if (outLineMail.mailTypeId == Config.Inst.ReportIds.CollectReportId)
            {
                resp.collectReport.ForEach(report =>
                {
                    // A duplicate id keeps the first copy received.
                    if (!reportSet.ContainsKey(report.id))
                    {
                        reportSet.Add(report.id, report);
                    }
                });
            }
            else if (outLineMail.mailTypeId == Config.Inst.ReportIds.BeScoutReportId || outLineMail.mailTypeId == Config.Inst.ReportIds.OccupyBeScoutReportId)
            {
                resp.beScoutReport.ForEach(report =>
                {
                    if (!reportSet.ContainsKey(report.id))
                    {
                        reportSet.Add(report.id, report);
                    }
                });
            }
            else if (outLineMail.mailTypeId == Config.Inst.ReportIds.TransportReportId || outLineMail.mailTypeId == Config.Inst.ReportIds.BeTransportReportId)
            {
                resp.transportReport.ForEach(report =>
                {
                    if (!reportSet.ContainsKey(report.id))
                    {
                        reportSet.Add(report.id, report);
                    }
                });
            }

            totalNum = resp.totalNumber;

            // E.g. 20 reports loaded make the next fetch start at 21.
            startIndex = reportSet.Count;
        }

        private void RefreshListData()
        {
            List<object> reportList = new List<object>();

            reportList.AddRange(reportSet.Values);

            // Ascending ids become descending, e.g. 3, 7, 9 becomes 9, 7, 3, so the highest id
            // renders first.
            reportList.Reverse();

            // The renderer uses this snapshot list until the next refresh replaces it.
            mergeList.itemRenderer = (index, obj) =>
            {
                UIMergeReportItem item = obj as UIMergeReportItem;

                if (outLineMail.mailTypeId == Config.Inst.ReportIds.CollectReportId)
                {
                    item.InitData("gather", reportList[index]);
                }
                else if (outLineMail.mailTypeId == Config.Inst.ReportIds.BeScoutReportId || outLineMail.mailTypeId == Config.Inst.ReportIds.OccupyBeScoutReportId)
                {
                    item.InitData("beScout", reportList[index]);
                }
                else if (outLineMail.mailTypeId == Config.Inst.ReportIds.TransportReportId || outLineMail.mailTypeId == Config.Inst.ReportIds.BeTransportReportId)
                {
                    item.InitData("transport", reportList[index]);
                }
            };

            mergeList.SetVirtual();

            mergeList.numItems = reportList.Count;
        }

        protected void HandleEvent()
        {
            mergeList.scrollPane.onScroll.Add(() =>
            {
                // With 500 reports held one more fetch is still allowed; above 500 fetching stops.
                if (reportSet.Count < totalNum && reportSet.Count <= 500)
                {
                    MailHomeView mailHomeView = UIManager.Inst.GetCurrentView<MailHomeView>();

                    if (mailHomeView != null)
                    {
                        // Integer division: with 20 loaded and a page number of 10 the threshold
                        // is 15, so a first visible index of 16 triggers a fetch; a negative index
                        // also does.
                        if ((mergeList.GetFirstChildInView() > (reportSet.Count - Config.Inst.Constants.FindMailPageNumber / 2)) || (mergeList.GetFirstChildInView() < 0))
                        {
                            mailHomeView.FetchContentFromServer(outLineMail, startIndex + 1);
                        }
                    }
                }
            });
        }
    }
}
