/*
 * Runs the market screen, which has a normal shop tab and an advance shop tab, a row of city
 * resource amounts and refresh controls with cooldowns. BeforeData sets up the lists, the resource
 * ids and the NPC spine. SetData then routes through OnTabChange to SetMarket or SetAdvanceMarket.
 * These copy the market items from Data into sorted local lists that the shared item renderer
 * reads. Each tab ends by updating its cooldown state. TimeProgress and the data-change handlers
 * call the same methods again, so labels, refresh states and red dots follow the timer and server
 * updates.
 */
using data;
using DG.Tweening;
using FairyGUI;
using nornera.proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using UI.components;
using manager;

namespace UI.market
{
    public class MarketView : BaseView<UIMarket>
    {
        /// <summary>
        /// Resource ids in display order; row i of curResList always shows resIdArr[i], both in the
        /// list renderer and in SetResItem.
        /// </summary>
        string[] resIdArr;
        /// <summary>
        /// Snapshots of the market items sorted by seq, so a list index maps to the same item the
        /// renderer and the refresh loop use.
        /// </summary>
        List<Market> _tempMarkets;
        List<AdvanceMarket> _tempAdvanceMarkets;
        /// <summary>
        /// Set after the first non-empty fill of the matching list; after that, refreshes update
        /// the existing children in place instead of resetting numItems.
        /// </summary>
        bool _initMatertFlag;
        bool _initAdvanceFlag;
        /// <summary>
        /// Tab buttons whose title font size follows their selected state; see SetTypeTabStyle.
        /// </summary>
        GButton[] _typeTabs;

        protected override UIMarket InitUI()
        {
            return UIMarket.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.RESOURCE;
        }

        protected override void Handle()
        {
            UI.tabType.onChanged.Add(OnTabChange);
            RegisterButton(UI.freeRefreshBtn, CommandType.REFRESH_MARKET, null);
            // The advance refresh button asks for a diamond refresh only while the cooldown page
            // is shown. On the "advanceFree" page useDiamond is false, on "advanceCd" it is true,
            // and on any other page the key is left out.
            UI.fastRefreshButton.onClick.Set(() =>
            {
                var param = new Params();
                if (UI.stateShow.selectedPage.Equals("advanceFree"))
                {
                    param["useDiamond"] = false;
                }
                else if (UI.stateShow.selectedPage.Equals("advanceCd"))
                {
                    param["useDiamond"] = true;
                }
                SendCommand(CommandType.REFRESH_ADVANCE_MARKET, param);
            });
        }

        protected override void BeforeData()
        {
            SpineManager.Inst.AddSpine2UI(UI.npcHolder, "Spines/Npc/Market",
                new Vector3(98f, 98f, 98f), new Vector3(144f, -628f, 1000f));
            _typeTabs = new GButton[] {
                UI.GetChild("n5").asButton,
                UI.GetChild("n6").asButton,
            };
            _tempMarkets = new List<Market>();
            _tempAdvanceMarkets = new List<AdvanceMarket>();
            // Both shop lists share one renderer, which tells them apart by the item's parent.
            // Their click callbacks are empty.
            UIUitls.SetList(UI.thingsList, RenderThingListItem, (context) =>
            {

            }, false);
            UIUitls.SetList(UI.advThingsList, RenderThingListItem, (context) =>
            {

            }, false);
            // Five ids, so curResList gets five rows when SetMarket sets numItems to
            // resIdArr.Length.
            resIdArr = new string[]{
                    Config.Inst.ResourceIds.FoodId,
                    Config.Inst.ResourceIds.WoodId,
                    Config.Inst.ResourceIds.RockId,
                    Config.Inst.ResourceIds.IronId,
                    Config.Inst.ResourceIds.CrystalId
                };
            // Each resource row gets its icon from the id and its title from the city's current
            // amount of that resource.
            UIUitls.SetList(UI.curResList, (index, item) =>
            {
                var label = item as GLabel;
                var thingId = resIdArr[index];
                var thingIcon = label.GetChild("icon") as UIThingIcon;
                thingIcon.InitWithTid(thingId);
                UIUitls.Set(label.GetChild("title").asLabel, UICommon.Inst.GetCityResById(thingId));
            });
            SetUserDiamond();
            RedDot2Tab();
        }

        /// <summary>
        /// Shared renderer for both shop lists. The list that owns the item decides which cached
        /// list the index is read from.
        /// </summary>
        private void RenderThingListItem(int index, GObject obj)
        {
            UIThingItem item = (UIThingItem)obj;
            if (obj.parent == UI.thingsList)
            {
                var mkt = _tempMarkets[index];
                // A null entry leaves the item as it was last rendered.
                if (mkt != null)
                {
                    item.InitNormalData(mkt);
                }
            }
            else if (obj.parent == UI.advThingsList)
            {
                var mkt = _tempAdvanceMarkets[index];
                if (mkt != null)
                {
                    item.InitAdvanceData(mkt);
                }
            }
        }

        protected override void SetData()
        {
            // A data refresh reloads only the tab that is currently selected.
            OnTabChange();
        }

        private void OnTabChange()
        {
            SetTypeTabStyle();
            var selectTab = UI.tabType.selectedPage;
            if (selectTab.Equals("normal"))
            {
                SetMarket();
            }
            else if (selectTab.Equals("advance"))
            {
                SetAdvanceMarket();
            }
        }

        private void SetTypeTabStyle()
        {
            for (var i = 0; i < _typeTabs.Length; i++)
            {
                var tab = _typeTabs[i];
                // The selected tab uses a 24 font, the others 22.
                tab.titleFontSize = tab.selected ? 24 : 22;
            }
        }

        private void SetUserDiamond()
        {
            var diamond = UI.diamondLabel as UIDiamondLabel;
            diamond.Init();
        }

        /// <summary>
        /// Updates only the amount titles of rows that already exist; icons and row count stay as
        /// BeforeData and SetMarket set them.
        /// </summary>
        private void SetResItem()
        {
            var resGroup = UI.curResList.GetChildren();
            for (var i = 0; i < resGroup.Length; i++)
            {
                var label = resGroup[i] as GLabel;
                var thingId = resIdArr[i];
                UIUitls.Set(label.GetChild("title").asLabel, UICommon.Inst.GetCityResById(thingId));
            }
        }

        private void SetMarket()
        {
            // With no items and a cooldown start of 0, the normal market is taken as never
            // initialised, so the server is asked to create it. The code below still renders
            // whatever Data holds now; the MARKETS change handler redraws once it arrives.
            if (Data.Inst.Markets.Count == 0 && Data.Inst.MarketRefreshLog.coolDownStartTime == 0)
            { //init market
                SendCommand(CommandType.INIT_MARKET, new Params());
            }
            _tempMarkets.Clear();
            foreach (var mkt in Data.Inst.Markets)
            {
                _tempMarkets.Add(mkt);
            }
            _tempMarkets.Sort((a, b) =>
            {
                return a.seq.CompareTo(b.seq);
            });
            if (_tempMarkets.Count > 0)
            {
                // On the first non-empty fill, setting numItems makes the renderer draw every row.
                if (!_initMatertFlag)
                {
                    UI.thingsList.numItems = _tempMarkets.Count;
                    _initMatertFlag = true;
                }
                else if (_tempMarkets.Count == Config.Inst.Constants.MarketThingNumber)
                {
                    // On later fills, and only when the count equals MarketThingNumber, each row
                    // is re-initialised from the matching sorted entry.
                    var items = UI.thingsList.GetChildren();
                    for (var i = 0; i < items.Length; i++)
                    {
                        var item = items[i] as UIThingItem;
                        var mkt = _tempMarkets[i];
                        // A row is skipped only when it shows the same market id, is locked, and
                        // its lock and sold-out flags match the data. Every other row is redrawn.
                        if (item.marketId == mkt.id && item.Locked && item.Locked == mkt.@lock && item.SoldOut == mkt.sold)
                        {
                            continue;
                        }
                        item.InitNormalData(mkt);
                    }
                }
            }
            else
            {
                // An empty market clears the list.
                UI.thingsList.numItems = _tempMarkets.Count;
            }
            UI.curResList.numItems = resIdArr.Length;
            // Sets the normal refresh page and remaining-time label for the current cooldown.
            NormalCdCoolDown();
        }

        private void SetAdvanceMarket()
        {
            var openAdvanceMarketId = Config.Inst.CastleUnlockIds.OpenAdvanceMarketId;
            // The advance tab needs the castle to reach the unlock level of the
            // OpenAdvanceMarketId entry.
            var openCastleLevel = Config.Inst.CastleUnlockHash[openAdvanceMarketId].UnlockLevel;
            var castleMaxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
            if (castleMaxLevel < openCastleLevel)
            {
                // Below that level the tab is set back to normal, and a tip naming the required
                // level is shown instead of loading the advance shop.
                UI.tabType.selectedPage = "normal";
                Tips(MessageKey.Market_unlockAdvance, GameTips.TIPSICON.ALERT, openCastleLevel);
                return;
            }
            // Same first-open rule as the normal market, but using the advance cooldown start.
            if (Data.Inst.AdvanceMarkets.Count == 0 && Data.Inst.MarketRefreshLog.advanceCoolDownStartTime == 0)
            { //init advance market
                SendCommand(CommandType.INIT_ADCANCE_MARKET, new Params());
            }
            _tempAdvanceMarkets.Clear();
            foreach (var mkt in Data.Inst.AdvanceMarkets)
            {
                _tempAdvanceMarkets.Add(mkt);
            }
            _tempAdvanceMarkets.Sort((a, b) =>
            {
                return a.seq.CompareTo(b.seq);
            });
            if (_tempAdvanceMarkets.Count > 0)
            {
                if (!_initAdvanceFlag)
                {
                    UI.advThingsList.numItems = _tempAdvanceMarkets.Count;
                    _initAdvanceFlag = true;
                }
                else if (_tempAdvanceMarkets.Count == Config.Inst.Constants.MarketThingNumber)
                {
                    var items = UI.advThingsList.GetChildren();
                    for (var i = 0; i < items.Length; i++)
                    {
                        var item = items[i] as UIThingItem;
                        var mkt = _tempAdvanceMarkets[i];
                        if (item.marketId == mkt.id && item.Locked && item.Locked == mkt.@lock && item.SoldOut == mkt.sold)
                        {
                            continue;
                        }
                        item.InitAdvanceData(mkt);
                    }
                }
            }
            else
            {
                UI.advThingsList.numItems = _tempAdvanceMarkets.Count;
            }
            // Updates the free/paid refresh page, the cost label and the red dots for the advance
            // tab.
            AdvanceCdCoolDown();
        }

        private void SetRefreshNeedDiamond()
        {
            int diamondVal = Config.Inst.Constants.RefreshAdvanceMarketDiamond;
            // The first AdvMktRefreshInitialDiamondTimes refreshes cost the base price; each later
            // one adds AdvMktRefreshAddDiamond per refresh past that count. For example, with base
            // 50, initial times 3, step 10 and 4 refreshes done, the next one is the 5th: 50 + (5
            // - 3) * 10 = 70.
            if (Data.Inst.MarketRefreshLog.advanceRefreshTimes + 1 > Config.Inst.Constants.AdvMktRefreshInitialDiamondTimes)
            {
                diamondVal += (Data.Inst.MarketRefreshLog.advanceRefreshTimes + 1 - Config.Inst.Constants.AdvMktRefreshInitialDiamondTimes) * Config.Inst.Constants.AdvMktRefreshAddDiamond;
            }
            (UI.fastRefreshButton.GetChild("label").asTextField).text = GameUtils.FormatNumber(diamondVal);
        }

        private void NormalCdCoolDown()
        {
            // The normal refresh is on cooldown until coolDownStartTime plus
            // RefreshMarketCoolDown. While that is still ahead of NowUTC, the "normalCd" page
            // shows the time left; otherwise "normalFree" is shown.
            int nextRefreshTime = Data.Inst.MarketRefreshLog.coolDownStartTime + Config.Inst.Constants.RefreshMarketCoolDown;
            if (nextRefreshTime > GameUtils.NowUTC())
            {
                UI.stateShow.SetSelectedPage("normalCd");
                int surplusTime = nextRefreshTime - GameUtils.NowUTC();
                UIUitls.Set(UI.cdTimeLabel, GameUtils.FormatLeftTime(surplusTime));
            }
            else
            {
                UI.stateShow.SetSelectedPage("normalFree");
            }
        }

        private void AdvanceCdCoolDown()
        {
            // When no free refresh is allowed, the cooldown page shows the time left and the
            // diamond price. Otherwise the button label reads as free.
            var freeRefresh = AdvanceCanFreeRefresh();
            if (!freeRefresh)
            {
                UI.stateShow.SetSelectedPage("advanceCd");
                var nextRefreshTime = Data.Inst.MarketRefreshLog.advanceCoolDownStartTime + Config.Inst.Constants.RefreshAdvanceMarketCoolDown;
                var surplusTime = nextRefreshTime - GameUtils.NowUTC();
                UIUitls.Set(UI.cdAdvTimeLabel, GameUtils.FormatLeftTime(surplusTime));
                SetRefreshNeedDiamond();
            }
            else
            {
                UI.stateShow.SetSelectedPage("advanceFree");
                (UI.fastRefreshButton.GetChild("label").asTextField).text = LocaleText(LocaleKey.Common_free);
            }
            // The lambda keeps the freeRefresh value computed on this tick, so the button's red
            // dot changes only on the next call.
            RedDot(UI.fastRefreshButton, () => { return freeRefresh; });
            RedDot2Tab();
        }

        private bool AdvanceCanFreeRefresh()
        {
            var nextRefreshTime = Data.Inst.MarketRefreshLog.advanceCoolDownStartTime + Config.Inst.Constants.RefreshAdvanceMarketCoolDown;
            // A cooldown start of 0 never counts as free. Otherwise the refresh is free once start
            // plus RefreshAdvanceMarketCoolDown is no longer ahead of NowUTC.
            return Data.Inst.MarketRefreshLog.advanceCoolDownStartTime > 0 && !(nextRefreshTime > GameUtils.NowUTC());
        }

        private void RedDot2Tab()
        {
            // Puts a red dot on tab n5 when a free advance refresh is ready and the castle has
            // unlocked the advance market; an unlock level of 0 or less counts as unlocked.
            RedDot(UI.GetChild("n5").asButton.GetChild("redDotPos"), () =>
            {
                var freeRefresh = AdvanceCanFreeRefresh();
                if (freeRefresh)
                {
                    var openAdvanceMarketId = Config.Inst.CastleUnlockIds.OpenAdvanceMarketId;
                    var openCastleLevel = Config.Inst.CastleUnlockHash[openAdvanceMarketId].UnlockLevel;
                    var castleMaxLevel = BuildingCommon.Inst.GetBuildingMaxLevel(Config.Inst.BuildingIds.CastleId);
                    return openCastleLevel <= 0 || !(castleMaxLevel < openCastleLevel);
                }
                return false;
            }, UIRedDot.RedDotType.NORMAL, false);
        }

        private void SetCoolDown()
        {
            var selectTab = UI.tabType.selectedPage;
            if (selectTab.Equals("normal"))
            {
                NormalCdCoolDown();
            }
            else if (selectTab.Equals("advance"))
            {
                AdvanceCdCoolDown();
            }
        }

        /// <summary>
        /// Called on the view's timer tick to keep the cooldown display of the selected tab
        /// current.
        /// </summary>
        public override void TimeProgress()
        {
            //cool down time
            SetCoolDown();
        }

        protected override DataType[] DataInterests()
        {
            // Data types whose changes reach HandleDataChange.
            return new DataType[] { DataType.USER, DataType.CITY,
                DataType.MARKETS, DataType.ADVANCE_MARKETS, DataType.MARKET_REFRESH_LOG, DataType.BUILDINGS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Each data type re-runs only the refresh it affects; any other type falls back to a
            // full SetData.
            switch (dataType)
            {
                case DataType.USER:
                    RegisterDataHandler(SetUserDiamond);
                    break;
                case DataType.CITY:
                    RegisterDataHandler(SetResItem);
                    break;
                case DataType.MARKETS:
                    RegisterDataHandler(SetMarket);
                    break;
                case DataType.ADVANCE_MARKETS:
                    RegisterDataHandler(SetAdvanceMarket);
                    break;
                case DataType.MARKET_REFRESH_LOG:
                    RegisterDataHandler(SetCoolDown);
                    break;
                case DataType.BUILDINGS:
                    RegisterDataHandler(RedDot2Tab);
                    break;
                default:
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
