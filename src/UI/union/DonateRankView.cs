/*
 * Shows a union donation ranking in three tabs, where the selected tab index also serves as the
 * rank type sent to the server. Each tab change restyles the tab titles, clears the cached rows
 * and requests that ranking. On success, the rows are sorted by day, week or total points to match
 * the tab, and then the list count is set. Each row is rendered with its 1-based rank and the
 * current tab index.
 */
using System;
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using nornera.proto;
using manager;
using System.Collections.Generic;

namespace UI.union
{
    public class DonateRankView : BaseView<UIDonateRank>
    {
        /// <summary>
        /// Tab buttons found by child name; they are used only to set the title font size.
        /// </summary>
        GButton[] _typeTabs;
        List<DonationRankUserInfo> _tempDonationRankUserInfos;

        public DonateRankView()
        {
        }

        protected override UIDonateRank InitUI()
        {
            return UIDonateRank.CreateInstance();
        }

        protected override void Handle()
        {
            UI.detailButton.onClick.Add(delegate (EventContext context) {
                GButton sender = (GButton)context.sender;
                Popup(PopupKey.DonateRank_tips, sender);
            });

            UI.tabControl.onChanged.Add(OnTabChanged);
        }

        protected override void BeforeData()
        {
            _typeTabs = new GButton[] {
                UI.GetChild("n2").asButton,
                UI.GetChild("n3").asButton,
                UI.GetChild("n4").asButton
            };
            UIUitls.SetList(UI.rankList, RenderRankListItem, delegate { }, false);
        }

        protected override void SetData()
        {
            // The first load goes through the tab handler, so the ranking for the tab selected at
            // open is requested.
            OnTabChanged();
        }

        private void RenderRankListItem(int index, GObject obj)
        {
            UIRankItem item = (UIRankItem)obj;

            DonationRankUserInfo info = _tempDonationRankUserInfos[index];
            // The rank number is the row's position after sorting, plus one.
            item.InitWithRank(index + 1, UI.tabControl.selectedIndex, info);
        }

        private void OnTabChanged()
        {
            SetTypeTabStyle();

            if (_tempDonationRankUserInfos == null)
            {
                _tempDonationRankUserInfos = new List<DonationRankUserInfo>();
            }
            else
            {
                _tempDonationRankUserInfos.Clear();
            }

            int rankType = UI.tabControl.selectedIndex;
            // The index is turned into an enum name and parsed back into the same enum, so it must
            // be a defined RankType value; the three tabs give 0 to 2.
            string dayency = Enum.GetName(typeof(LoadDonationRankReq.RankType), rankType);
            LoadDonationRankReq.RankType gender = (LoadDonationRankReq.RankType)Enum.Parse(typeof(LoadDonationRankReq.RankType), dayency);

            LoadDonationRankReq req = new LoadDonationRankReq { rankType = gender };

            HandleProcess(MsgId.ID_LOAD_DONATION_RANK, req.ToArray(), delegate (byte[] pbByteArray)
            {
                LoadDonationRankResp resp = ProtoUtils.ParseFrom<LoadDonationRankResp>(pbByteArray);
                if (resp.code == 0)
                {
                    // SetRank runs only when a successful reply carries a row list.
                    if (resp.donationRankUserInfos != null)
                    {
                        foreach (DonationRankUserInfo info in resp.donationRankUserInfos)
                        {
                            _tempDonationRankUserInfos.Add(info);
                        }

                        SetRank();
                    }
                }
                else
                {
                    ReportNetError(resp.code);
                }
            });
        }

        private void SetTypeTabStyle()
        {
            for (int i = 0; i < _typeTabs.Length; i++)
            {
                GButton tab = _typeTabs[i];
                // The selected tab gets title size 24 and the others 22.
                tab.titleFontSize = (tab.selected ? 24 : 22);
            }
        }

        private void SetRank()
        {
            int itemCount = _tempDonationRankUserInfos.Count;

            // Sorting happens before numItems is set, so rendering sees the final order.
            SortRank(UI.tabControl.selectedIndex);

            UI.rankList.numItems = itemCount;
            // The empty placeholder shows only when no rows arrived; with rows, the list scrolls
            // back to the top.
            UI.emptyCom.visible = (itemCount == 0);

            if (itemCount > 0)
            {
                UI.rankList.ScrollToView(0);
            }
        }

        private void SortRank(int rankType)
        {
            // A tab index outside 0 to 2 leaves the rows in the order the server sent them.
            if (rankType == 0)
            {
                _tempDonationRankUserInfos.Sort(delegate (DonationRankUserInfo a, DonationRankUserInfo b)
                {
                    // The negated CompareTo sorts in descending order: a with 50 and b with 80
                    // gives 1, so b comes first. List.Sort is not stable, so rows with equal
                    // points can swap.
                    return -a.dayPoint.CompareTo(b.dayPoint);
                });
            }
            else if (rankType == 1)
            {
                _tempDonationRankUserInfos.Sort(delegate (DonationRankUserInfo a, DonationRankUserInfo b)
                {
                    return -a.weekPoint.CompareTo(b.weekPoint);
                });
            }
            else if (rankType == 2)
            {
                _tempDonationRankUserInfos.Sort(delegate (DonationRankUserInfo a, DonationRankUserInfo b)
                {
                    return -a.totalPoint.CompareTo(b.totalPoint);
                });
            }
        }

        public override BackgroundOption Background() { return BackgroundOption.DIAMOND; }
    }
}
