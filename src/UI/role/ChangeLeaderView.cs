/*
 * Lets the player pick a new leader hero from a horizontal list and sends the change to the
 * server. BeforeData builds heroList with the current leader first, and SetData binds the list to
 * it and measures one pooled item to decide whether arrow buttons are needed. Clicking a list item
 * checks expedition states and, if allowed, fills the candidate slot and switches the state
 * controller to "selected". The change button then sends SET_USER_ROLE_HERO for that candidate,
 * and the scroll-end event keeps the arrows in step with the scroll position.
 */
using System.Collections.Generic;
using data;
using FairyGUI;
using manager;
using UnityEngine;

namespace UI.role
{
    /// 领袖选择(头像更换)
    public class ChangeLeaderView : BaseView<UIChangeLeader>
    {
        List<nornera.proto.Hero> heroList;
        bool canShowButton;
        /// <summary>
        /// Item taken from the list's pool only to read item size; it is never added to the list,
        /// so Dispose releases it.
        /// </summary>
        GObject tempObj;

        public ChangeLeaderView()
        { }

        protected override UIChangeLeader InitUI()
        {
            return UIChangeLeader.CreateInstance();
        }

        protected override void BeforeData()
        {
            heroList = new List<nornera.proto.Hero>();
            // Keeps the order of Data.Inst.Heros, except that the hero whose hid matches the
            // current leader goes to index 0 and is rendered first.
            Data.Inst.Heros.ForEach(x =>
            {
                if (x.hid == Data.Inst.UserRole.leader)
                {
                    heroList.Insert(0, x);
                }
                else
                {
                    heroList.Add(x);
                }
            });

            UI.leaderItem.InitData(Data.Inst.UserRole.leader);
        }

        protected override void SetData()
        {
            InitHeroListData();
            tempObj = UI.leaderList.GetFromPool(UI.leaderList.defaultItem);
            // Counts how many items fit side by side, rounded down; e.g. viewWidth 600, item width
            // 110 and gap 10 give 600 / 120 = 5, so six or more heroes turn the arrows on.
            int maxCount = Mathf.FloorToInt(UI.leaderList.viewWidth / (tempObj.width + UI.leaderList.columnGap));
            canShowButton = heroList.Count > maxCount;
            // The list starts at the left edge, so only the right arrow can be needed at first.
            UI.leftButton.visible = false;
            UI.rightButton.visible = canShowButton;
            UI.leaderList.scrollPane.decelerationRate = 0.9f;
            // Each arrow click scrolls by one item width.
            UI.leaderList.scrollPane.scrollStep = tempObj.sourceWidth;
        }

        //滑动UI的表现
        private void SetButtonShow()
        {
            if (canShowButton)
            {
                // percX runs from 0 at the left edge to 1 at the right; the right arrow hides past
                // 95 percent, and the left arrow hides only at exactly 0.
                UI.rightButton.visible = !(UI.leaderList.scrollPane.percX > 0.95f);
                UI.leftButton.visible = !(UI.leaderList.scrollPane.percX == 0);
            }
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            UI.changeButton.onClick.Set(() =>
            {
                if (UI.state.selectedPage == "selected")
                {
                    // Sends only when a candidate is selected, differs from the leader and
                    // leaderState is 0, both heroes exist and neither is on expedition. A missing
                    // hero or an expedition drops the click silently, and the other failures
                    // report HERO_NOT_SELECT.
                    if (UI.candidateItem.hid != Data.Inst.UserRole.leader && (int)Data.Inst.UserRole.leaderState == 0)
                    {
                        var lastLeader = Data.Inst.HeroByHid(Data.Inst.UserRole.leader);
                        var newLeader = Data.Inst.HeroByHid(UI.candidateItem.hid);
                        if (lastLeader != null && newLeader != null)
                        {
                            if (lastLeader.state != nornera.proto.Hero.HeroState.STATE_EXPEDITION &&
                                newLeader.state != nornera.proto.Hero.HeroState.STATE_EXPEDITION)
                            {
                                Params param = new Params();
                                param["heroId"] = UI.candidateItem.heroId;
                                SendCommand(CommandType.SET_USER_ROLE_HERO, param);
                            }
                        }
                    }
                    else
                        ReportNetError(nornera.proto.RetCode.HERO_NOT_SELECT);
                }
                else
                    ReportNetError(nornera.proto.RetCode.HERO_NOT_SELECT);
            });

            UI.leaderList.onClickItem.Set(context =>
            {
                var item = context.data as UISelectHeroItem;
                var onSelectHero = Data.Inst.HeroById(item.heroId);
                GButton lastSelectItem = null;
                if (onSelectHero != null)
                {
                    if (onSelectHero.hid != Data.Inst.UserRole.leader)
                    {
                        var lastLeader = Data.Inst.HeroByHid(Data.Inst.UserRole.leader);
                        // A leader on expedition blocks any change, and the item is deselected so
                        // no pending choice shows.
                        if (lastLeader != null && lastLeader.state == nornera.proto.Hero.HeroState.STATE_EXPEDITION)
                        {
                            Tips(MessageKey.ChangeLeader_outSide, GameTips.TIPSICON.ALERT);
                            item.selected = false;
                            return;
                        }

                        if (onSelectHero.state == nornera.proto.Hero.HeroState.STATE_EXPEDITION)
                        {
                            Tips(MessageKey.ChangeLeader_heroOutSide, GameTips.TIPSICON.ALERT);
                            item.selected = false;
                            return;
                        }

                        // The change button acts only while this "selected" page is set.
                        InitCandidateData(item.heroId);
                        UI.state.SetSelectedPage("selected");

                        lastSelectItem = item;
                    }
                    else
                    {
                        if (lastSelectItem != null)
                            lastSelectItem.selected = true;
                        // Picking the current leader again deselects the item, shows a tip and
                        // leaves the candidate unchanged.
                        item.selected = false;
                        Tips(MessageKey.ChangeLeader_already, GameTips.TIPSICON.ALERT);
                    }
                }
            });

            UI.leftButton.onClick.Set(() =>
            {
                UI.leaderList.scrollPane.ScrollLeft(1, true);
            });
            UI.rightButton.onClick.Set(() =>
            {
                UI.leaderList.scrollPane.ScrollRight(1, true);
            });
            UI.leaderList.scrollPane.onScrollEnd.Set(() =>
            {
                SetButtonShow();
            });
        }

        private void InitHeroListData()
        {
            UI.leaderList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UISelectHeroItem;
                var heroInfo = heroList[index];
                item.InitData(heroInfo);
            };
            UI.leaderList.numItems = heroList.Count;
        }

        private void InitCandidateData(int id)
        {
            // An id of 0 leaves the candidate slot as it was.
            if (id == 0)
            {
                return;
            }
            string hid = Data.Inst.HeroById(id).hid;
            UI.candidateItem.InitData(hid);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (tempObj != null)
            {
                tempObj.Dispose();
            }
        }
    }

}
