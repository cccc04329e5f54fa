/*
 * Shows a three-tab window: the bag of owned goods, a diamond shop and a union shop. Each tab is
 * filtered by a goods-type tab and drawn as a grid of rows, with five entries per row in the bag
 * and three in each shop. BeforeData restores the remembered tab, type and selection (or takes a
 * requested tab) and binds the list renderers. SetData then goes through OnTabChange to
 * OnTypeChange, which rebuilds the filtered, sorted list for the active tab and sets its row
 * count; each rendered row gets a slice of that list. UpdateSelectInfo fills the detail panel and
 * the shared number input, and records what the use and buy buttons will send; Dispose saves the
 * active tab's selection and scroll position back to the local cache.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UI.components;
using UI.shop;
using UI.union;
using UI.main;
using UnityEngine;
using UnityEngine.UI;
using nornera.proto;
using config;
using data;
using UI.role;

namespace UI.bag
{
    public class BagStoreView : BaseView<UIBagStore>
    {
        /// <summary>
        /// Filtered and sorted entries for the bag, diamond shop and union shop tabs. OnTypeChange
        /// rebuilds them, and the row renderers read five-entry or three-entry slices from them by
        /// row index.
        /// </summary>
        private List<Shop> _tempShopGoods;
        private List<nornera.proto.Goods> _tempDataGoods;
        private List<UnionShop> _tempUnionShopGoods;
        /// <summary>
        /// The goods-type tab buttons. SetTypeTabStyle gives the selected one a larger font.
        /// </summary>
        private GButton[] _typeTabs;

        /// <summary>
        /// One number input shared by the use and buy paths; every new selection reinitialises it
        /// with its own limits and change callback.
        /// </summary>
        UINumberInputLabel numberInputLabel;

        /// <summary>
        /// Whether TimeProgress should refresh the countdown for the selected diamond shop or union
        /// shop entry. Each is set when a limited-time entry is selected and cleared when its
        /// countdown reaches zero.
        /// </summary>
        private bool isTimeTickD, isTimeTickU;
        /// <summary>
        /// Id of the selected shop or union shop entry; the buy command and the countdown lookups
        /// use it.
        /// </summary>
        private string selectSid;
        /// <summary>
        /// Goods config id of the selection, used for config lookups and for matching special goods
        /// in the use handler.
        /// </summary>
        private string selectGid;
        /// <summary>
        /// Id of the selected owned slot, sent with DIRECT_USE_GOODS.
        /// </summary>
        private int selectGoodsId;

        /// <summary>
        /// Per-tab selection positions. startIndex is the list index of the first entry of the
        /// selected row (row × 5 or row × 3), and subIndex is the column within it; -1,-1 means
        /// nothing is selected.
        /// </summary>
        private SelectPosition bagSelectPos;
        private SelectPosition shopSelectPos;
        private SelectPosition uShopSelectPos;

        protected override UIBagStore InitUI()
        {
            return UIBagStore.CreateInstance();
        }

        protected override void Handle()
        {
            UI.tabControl.onChanged.Add(OnTabChange);
            UI.typeControl.onChanged.Add(OnTypeChange);
            // The reduce and add buttons step the shared number input by one.
            UI.reduceButton.onClick.Set(() =>
            {
                numberInputLabel.ChangeValue(-1);
            });
            UI.addButton.onClick.Set(() =>
            {
                numberInputLabel.ChangeValue(1);
            });
            UI.useButton.onClick.Set(() =>
            {
                // The rename item does not send a use command. It opens the rename window with the
                // current name and the configured length limits, with the check flag set.
                if (selectGid.Equals(config.Config.Inst.GoodsIds.ChangeNameGoodsId))
                {
                    Params cmd = new Params();
                    cmd["name"] = Data.Inst.User.name;
                    cmd["type"] = 159;
                    cmd["minLength"] = config.Config.Inst.Constants.MinUserNameLength;
                    cmd["maxLength"] = config.Config.Inst.Constants.MaxUserNameLength;
                    Params checkParams = new Params();
                    cmd["sendParams"] = checkParams;
                    cmd["check"] = true;
                    UIManager.OpenWindow<UI.components.ChangeNameView>(cmd);
                }
                else if (selectGid.Equals(config.Config.Inst.GoodsIds.RandomTeleportId))
                {
                    // Random teleport is refused if any troop is not staying or is on a rally or
                    // reinforce task. The error is reported and no command is sent.
                    foreach (Troops var in Data.Inst.Troopss)
                    {
                        if (var.state != Troops.TroopState.STATE_STAY || var.task == Troops.TroopTask.TASK_RALLY || var.task == Troops.TroopTask.TASK_REINFORCE)
                        {
                            manager.UIManager.Inst.ReportNetError(RetCode.TRANSFER_TROOPS_NOT);
                            return;
                        }
                    }
                    CommandType cmdType = CommandType.TRANSFER;
                    Params cmd = new Params();
                    cmd.Add("gid", selectGid);
                    SendCommand(cmdType, cmd);
                }
                else
                {
                    // The quantity comes from the input only when the batch-use group is shown;
                    // otherwise exactly one item is used.
                    int num = UI.useNumGroup.visible ? this.numberInputLabel.number : 1;
                    CommandType cmdType = CommandType.DIRECT_USE_GOODS;
                    Params cmd = new Params();
                    cmd.Add("goodsId", selectGoodsId);
                    cmd.Add("number", num);
                    SendCommand(cmdType, cmd);
                }
            });
            // Buys the chosen quantity from the active shop tab. A quantity of zero does nothing.
            UI.buyButton.onClick.Set(() =>
            {
                int num = this.numberInputLabel.number;
                if (num == 0)
                {
                    return;
                }
                CommandType cmdType;
                Params cmd = new Params();
                cmd.Add("sid", selectSid);
                cmd.Add("number", num);
                // The selected tab decides the command type and the currency that is checked; from
                // the bag tab the click sends nothing.
                string name = UI.tabControl.selectedPage;
                if (name.Equals("diamondShop"))
                {
                    cmdType = CommandType.BUY_GOODS;
                    Shop cfgShop = config.Config.Inst.ShopHash[selectSid];
                    // Client-side funds check. For example, price 50 × 3 = 150 against 120
                    // diamonds reports DIAMOND_SHORTAGE and sends nothing.
                    if (Data.Inst.User.diamond < cfgShop.Price * num)
                    {
                        manager.UIManager.Inst.ReportNetError(RetCode.DIAMOND_SHORTAGE);
                        return;
                    }
                }
                else if (name.Equals("unionShop"))
                {
                    cmdType = CommandType.BUY_GOODS_FROM_UNION;
                    UnionShop cfgUnionShop = config.Config.Inst.UnionShopHash[selectSid];
                    if (Data.Inst.UserResource.unionCoins < cfgUnionShop.Price * num)
                    {
                        manager.UIManager.Inst.ReportNetError(RetCode.UNIONCOINS_SHORTAGE);
                        return;
                    }
                }
                else
                {
                    return;
                }
                SendCommand(cmdType, cmd);
            });
            // The goods icon opens the chest preview only when _setCfgGoods showed the view flag
            // and the gid is listed in TreasurePackHashList.
            UI.goodsIcon.onClick.Set(() =>
            {
                if (UI.viewFlag.visible && config.Config.Inst.TreasurePackHashList.Contains(selectGid))
                {
                    Params param = new Params();
                    param.Add("gid", selectGid);
                    UIManager.OpenWindow<CheckChestView>(param);
                }
            });
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        /// <summary>
        /// A non-empty "type" view parameter that differs from the remembered tab wins: the view
        /// switches to that tab with the "special" type and no selection. Otherwise the remembered
        /// tab, type and position are restored.
        /// </summary>
        protected override void BeforeData()
        {
            string tabType = ViewParam.GetString("type");
            data.BagSelectMemory mem = data.LocalCache.Inst.BagSelectMemory();
            if (!string.IsNullOrEmpty(tabType) && !tabType.Equals(mem.tabType))
            {
                UI.tabControl.SetSelectedPage(tabType);
                UI.typeControl.SetSelectedPage("special");
                InitSelectPosition(tabType, -1, -1);
            }
            else
            {
                UI.tabControl.SetSelectedPage(mem.tabType);
                UI.typeControl.SetSelectedPage(mem.goodsType);
                InitSelectPosition(mem.tabType, mem.startIndex, mem.subIndex);
            }

            // The lists are created before the renderers are bound, because each renderer reads
            // them when a row is drawn.
            _tempShopGoods = new List<Shop>();
            _tempDataGoods = new List<nornera.proto.Goods>();
            _tempUnionShopGoods = new List<UnionShop>();

            UIUitls.SetList(UI.goodsOwnList, RenderGoodsOwnListItem, null, true);
            UIUitls.SetList(UI.goodsList, RenderShopListItem, null, true);
            // Both shop lists share RenderShopListItem, which picks its data by the selected tab
            // at render time.
            UIUitls.SetList(UI.unionGoodsList, RenderShopListItem, null, true);

            _typeTabs = new GButton[] { UI.type0, UI.type1, UI.type2, UI.type3, UI.type4 };
            numberInputLabel = UI.numberLabel as UINumberInputLabel;
        }

        /// <summary>
        /// Resets all three positions to -1,-1, then applies the remembered indices only to the
        /// named tab. The shared diamond label is shown for the bag and diamond shop and hidden for
        /// the union shop, where the union coin label is initialised instead. With both indices at
        /// -1 the labels are left untouched.
        /// </summary>
        private void InitSelectPosition(string tabType, int startIndex, int subIndex)
        {
            bagSelectPos = new SelectPosition(-1, -1);
            shopSelectPos = new SelectPosition(-1, -1);
            uShopSelectPos = new SelectPosition(-1, -1);
            if (startIndex != -1 || subIndex != -1)
            {
                if (tabType.Equals("bag"))
                {
                    bagSelectPos.SetIndex(startIndex, subIndex);
                    _checkDiamondLabel(true);
                }
                else if (tabType.Equals("diamondShop"))
                {
                    shopSelectPos.SetIndex(startIndex, subIndex);
                    _checkDiamondLabel(true);
                }
                else if (tabType.Equals("unionShop"))
                {
                    uShopSelectPos.SetIndex(startIndex, subIndex);
                    (UI.unionCoinLabel as UIUnionCoinLabel).Init();
                    _checkDiamondLabel(false);
                }
            }
        }

        /// <summary>
        /// Turns a row index into a slice of at most five entries. For example, with 12 goods, row
        /// 2 starts at index 10 and gets min(5, 12 - 10) = 2 entries.
        /// </summary>
        private void RenderGoodsOwnListItem(int index, GObject obj)
        {
            UIBagItem listItem = (UIBagItem)obj;
            int startIndex = index * 5;
            int len = Mathf.Min(5, _tempDataGoods.Count - index * 5);
            listItem.InitWithBag(_tempDataGoods, startIndex, len, bagSelectPos);
        }

        /// <summary>
        /// Same slicing with three entries per row. The selected tab decides which list and which
        /// selection position the row receives.
        /// </summary>
        private void RenderShopListItem(int index, GObject obj)
        {
            UIStoreItem listItem = (UIStoreItem)obj;
            string tabType = UI.tabControl.selectedPage;
            int startIndex = index * 3;
            if (tabType.Equals("unionShop"))
            {
                int len = Mathf.Min(3, _tempUnionShopGoods.Count - index * 3);
                listItem.InitWithUnionShop(_tempUnionShopGoods, startIndex, len, uShopSelectPos);
            }
            else
            {
                int len = Mathf.Min(3, _tempShopGoods.Count - index * 3);
                listItem.InitWithDiamondShop(_tempShopGoods, startIndex, len, shopSelectPos);
            }
        }

        protected override void SetData()
        {
            // A null context tells OnTypeChange that this is a data refresh, so it does not scroll
            // back to the top or reselect the first row.
            OnTabChange(null);
        }

        private void OnTabChange(EventContext context)
        {
            OnTypeChange(context);
        }

        /// <summary>
        /// Rebuilds the list for the active tab and goods type, then pulls a stored selection that
        /// now lies past the end back onto the last entry, and sets the row count. Only a
        /// user-triggered change (non-null context) on a non-empty list scrolls to the first row
        /// and initialises it. The detail group and the empty placeholder switch with whether any
        /// entries exist.
        /// </summary>
        private void OnTypeChange(EventContext context)
        {
            SetTypeTabStyle();
            string tabType = UI.tabControl.selectedPage;
            string goodsType = UI.typeControl.selectedPage;
            if (tabType.Equals("bag"))
            {
                _getOwnGoodsData(goodsType);
                int num = _tempDataGoods.Count;
                int lineNum = Mathf.CeilToInt(num / 5f);
                // 1-based position of the selected entry. With no selection it is -1 + 1 - 1 = -1,
                // so the clamp below never fires.
                int realIndex = bagSelectPos.startIndex + 1 + bagSelectPos.subIndex;

                // Example: the selection was startIndex 10, subIndex 3 (realIndex 14) and the new
                // count is 12. lineNum is 3 and 12 % 5 = 2, so the selection moves to startIndex
                // 10, subIndex 1, which is index 11. With a count of 10 it becomes startIndex 5,
                // subIndex 4. An empty list keeps the old position.
                if (num > 0 && realIndex > num)
                {
                    int subIndex = num % 5 == 0 ? 4 : num % 5 - 1;
                    bagSelectPos.SetIndex((lineNum - 1) * 5, subIndex);
                }
                UI.goodsOwnList.numItems = lineNum;

                bool flag = num > 0;
                if (context != null && flag)
                {
                    UI.goodsOwnList.ScrollToView(0);
                    (UI.goodsOwnList.GetChildAt(0) as UIBagItem).ItemInitCall();
                }
                UI.selectGroup.visible = flag;
                UI.emptyCom.visible = !flag;
                _checkDiamondLabel(true);
            }
            else if (tabType.Equals("diamondShop"))
            {
                _getShopGoodsData(goodsType);
                int num = _tempShopGoods.Count;
                int lineNum = Mathf.CeilToInt(num / 3f);
                int realIndex = shopSelectPos.startIndex + 1 + shopSelectPos.subIndex;
                if (num > 0 && realIndex > num)
                {
                    // The same clamp with three per row. A count of 6 gives subIndex 2 on the row
                    // starting at 3; a count of 7 gives subIndex 0 on the row starting at 6.
                    int subIndex = num % 3 == 0 ? 2 : num % 3 - 1;
                    shopSelectPos.SetIndex((lineNum - 1) * 3, subIndex);
                }
                UI.goodsList.numItems = lineNum;
                bool flag = num > 0;
                if (context != null && flag)
                {
                    UI.goodsList.ScrollToView(0);
                    (UI.goodsList.GetChildAt(0) as UIStoreItem).ItemInitCall();
                }
                UI.selectGroup.visible = flag;
                UI.emptyCom.visible = !flag;
                _checkDiamondLabel(true);
            }
            else if (tabType.Equals("unionShop"))
            {
                // Cleared here rather than in _getUnionShopGoodsData, so the list is empty even
                // when the player has no union.
                _tempUnionShopGoods.Clear();
                // Without a union, the guide view opens and the tab control goes back to its
                // previous page instead of showing the union shop.
                if (Data.Inst.User.unionId > 0)
                {
                    _getUnionShopGoodsData(goodsType);
                    int num = _tempUnionShopGoods.Count;
                    int lineNum = Mathf.CeilToInt(num / 3f);
                    int realIndex = uShopSelectPos.startIndex + 1 + uShopSelectPos.subIndex;
                    if (num > 0 && realIndex > num)
                    {
                        int subIndex = num % 3 == 0 ? 2 : num % 3 - 1;
                        uShopSelectPos.SetIndex((lineNum - 1) * 3, subIndex);
                    }
                    UI.unionGoodsList.numItems = lineNum;
                    bool flag = num > 0;
                    if (context != null && flag)
                    {
                        UI.unionGoodsList.ScrollToView(0);
                        (UI.unionGoodsList.GetChildAt(0) as UIStoreItem).ItemInitCall();
                    }
                    UI.selectGroup.visible = flag;
                    UI.emptyCom.visible = !flag;
                    (UI.unionCoinLabel as UIUnionCoinLabel).Init();

                    _checkDiamondLabel(false);
                }
                else
                {
                    UIManager.OpenFull<UnionGuideView>();
                    UI.tabControl.selectedPage = UI.tabControl.previousPage;
                }
            }
        }

        /// <summary>
        /// Keeps owned goods with a positive count whose config type matches the tab. The novice
        /// teleport is skipped while the role cannot use it. The result is sorted by descending
        /// OrderNum; List.Sort is not stable, so equal OrderNum values have no fixed order.
        /// </summary>
        private void _getOwnGoodsData(string goodsType)
        {
            _tempDataGoods.Clear();
            foreach (nornera.proto.Goods var in Data.Inst.Goodss)
            {
                if (var.gid.Equals(Config.Inst.GoodsIds.NoviceTeleportId) && !RoleCommon.Inst.CanUseNoviceTeleport()) continue;
                if (var.number > 0)
                {
                    config.Goods sheet = Config.Inst.GoodsHash[var.gid];
                    if (sheet.Type.Equals(goodsType))
                    {
                        _tempDataGoods.Add(var);
                    }
                }
            }

            _tempDataGoods.Sort((nornera.proto.Goods a, nornera.proto.Goods b) =>
            {
                int orderA = Config.Inst.GoodsHash[a.gid].OrderNum;
                int orderB = Config.Inst.GoodsHash[b.gid].OrderNum;
                // Negating the comparison sorts in descending order, so OrderNum 9 comes before 3.
                return -orderA.CompareTo(orderB);
            });
        }

        /// <summary>
        /// Collects the shop entries whose goods config exists and matches the type; entries with
        /// an unknown goods id are dropped by the TryGetValue and null check. They are ordered
        /// discounted first, then limited-time, then limited-buy, then by descending OrderNum.
        /// </summary>
        private void _getShopGoodsData(string goodsType)
        {
            _tempShopGoods.Clear();

            List<Shop> shopGoods = BagCommon.Inst.GetShopGoods();
            foreach (Shop cfgShop in shopGoods)
            {
                config.Goods cfgGoods;
                Config.Inst.GoodsHash.Dict.TryGetValue(cfgShop.GoodsId, out cfgGoods);
                if (cfgGoods != null && cfgGoods.Type.Equals(goodsType))
                {
                    _tempShopGoods.Add(cfgShop);
                }
            }

            _tempShopGoods.Sort((Shop a, Shop b) =>
            {
                var isDiscountA = BagCommon.Inst.GoodsShopIsDiscount(a.Id);
                var isDiscountB = BagCommon.Inst.GoodsShopIsDiscount(b.Id);
                // bool.CompareTo ranks false below true, so the negated result puts true
                // (discounted) entries first. The same pattern applies to each later key.
                int res = -isDiscountA.CompareTo(isDiscountB);

                if (res == 0)
                {
                    bool isLimitTimeA = BagCommon.Inst.GoodsShopIsLimitTime(a.Id);
                    bool isLimitTimeB = BagCommon.Inst.GoodsShopIsLimitTime(b.Id);
                    res = -isLimitTimeA.CompareTo(isLimitTimeB);
                    if (res == 0)
                    {
                        bool isLimitBuyA = BagCommon.Inst.GoodsShopIsLimitBuy(a.Id);
                        bool isLimitBuyB = BagCommon.Inst.GoodsShopIsLimitBuy(b.Id);
                        res = -isLimitBuyA.CompareTo(isLimitBuyB);
                        if (res == 0)
                        {
                            res = -a.OrderNum.CompareTo(b.OrderNum);
                        }
                    }
                }

                return res;
            });
        }

        /// <summary>
        /// Appends only, so it relies on OnTypeChange clearing the list first. Limited-time entries
        /// come first, then higher OrderNum.
        /// </summary>
        private void _getUnionShopGoodsData(string goodsType)
        {
            List<UnionShop> shopGoods = BagCommon.Inst.GetUnionShopGoods();
            foreach (UnionShop cfgShop in shopGoods)
            {
                config.Goods cfgGoods;
                Config.Inst.GoodsHash.Dict.TryGetValue(cfgShop.GoodsId, out cfgGoods);
                if (cfgGoods != null && cfgGoods.Type.Equals(goodsType))
                {
                    _tempUnionShopGoods.Add(cfgShop);
                }
            }

            _tempUnionShopGoods.Sort((UnionShop a, UnionShop b) =>
            {
                bool isLimitTimeA = BagCommon.Inst.GoodsUnionShopIsLimitTime(a.Id);
                bool isLimitTimeB = BagCommon.Inst.GoodsUnionShopIsLimitTime(b.Id);
                int res = -isLimitTimeA.CompareTo(isLimitTimeB);

                if (res == 0)
                {
                    res = -a.OrderNum.CompareTo(b.OrderNum);
                }

                return res;
            });
        }

        /// <summary>
        /// The selected type tab gets font size 24 and the others 22. OnTypeChange calls this on
        /// every tab or type change.
        /// </summary>
        private void SetTypeTabStyle()
        {
            foreach (GButton tab in _typeTabs)
            {
                if (tab.selected)
                {
                    tab.titleFontSize = 24;
                }
                else
                {
                    tab.titleFontSize = 22;
                }
            }
        }

        /// <summary>
        /// Records the selected position for the tab named by hashType and stores the ids the use
        /// or buy handlers will send. It then fills the detail panel and reinitialises the shared
        /// number input with limits and a callback for that tab.
        /// </summary>
        public void UpdateSelectInfo(object selectData, int index, int subIndex, HASH_TYPE hashType)
        {
            switch (hashType)
            {
                case HASH_TYPE.BAG:
                    {
                        bagSelectPos.SetIndex(index, subIndex);

                        nornera.proto.Goods slot = selectData as nornera.proto.Goods;
                        selectGoodsId = slot.id;
                        selectGid = slot.gid;
                        config.Goods cfgGoods = config.Config.Inst.GoodsHash[selectGid];
                        _setCfgGoods(cfgGoods);
                        // Use controls start hidden. The use button appears only for direct-use
                        // goods, and the quantity group only when more than one is owned and the
                        // goods allow batch use.
                        UI.useNumGroup.visible = false;
                        UI.useButton.visible = false;
                        UI.totalEffectLabel.visible = false;

                        if (BagCommon.Inst.GoodsIsDirectUse(slot.gid))
                        {
                            UI.useButton.visible = true;

                            if (slot.number > 1 && BagCommon.Inst.GoodsIsBatchUse(slot.gid))
                            {
                                UI.useNumGroup.visible = true;

                                // Chooses what the quantity callback shows: "thing" shows the
                                // total effect value, "lockedPack" shows how many key goods are
                                // needed, and an empty value shows nothing.
                                string totalLabelShowType = string.Empty;
                                if (cfgGoods.DirectUseType == "thing")
                                {
                                    totalLabelShowType = "thing";
                                }
                                else if (config.Config.Inst.lockedPackGoodsDict.ContainsKey(cfgGoods.Id))
                                {
                                    totalLabelShowType = "lockedPack";
                                }

                                int max = slot.number;
                                int min = 1;
                                // For chests the maximum is capped at 100 and the minimum is
                                // raised to that maximum, so the quantity is fixed. Owning 250
                                // gives 100 for both; owning 7 gives 7 for both.
                                if (config.Config.Inst.GoodsHash[selectGid].Type == "chest")
                                {
                                    max = Mathf.Min(100, max);
                                    min = max;
                                }
                                numberInputLabel.Init(max, min, 1, () =>
                                {
                                    if (totalLabelShowType.Equals("thing"))
                                    {
                                        if (numberInputLabel.number > 1)
                                        {
                                            this.UI.totalEffectLabel.visible = true;
                                            // A missing EffectValue counts as 0. For example, 3
                                            // items with an effect value of 500 give a total of
                                            // 1500; a single item hides the label.
                                            int val = numberInputLabel.number * (cfgGoods.EffectValue ?? 0);
                                            UIUitls.Set(this.UI.totalEffectLabel, LocaleText(LocaleKey.Common_totalValue, GameUtils.FormatThousandNumber(val)));
                                        }
                                        else
                                        {
                                            this.UI.totalEffectLabel.visible = false;
                                        }
                                    }
                                    else if (totalLabelShowType.Equals("lockedPack"))
                                    {
                                        this.UI.totalEffectLabel.visible = true;
                                        // lockedPackGoodsDict maps this pack's goods id to the
                                        // goods id of its key; the key's name and the chosen count
                                        // go into the label.
                                        string lockedId = Config.Inst.lockedPackGoodsDict[cfgGoods.Id];
                                        UIUitls.Set(this.UI.totalEffectLabel, LocaleText(LocaleKey.BagStore_needPackKey, Config.Inst.GoodsHash[lockedId].Name, numberInputLabel.number));
                                    }
                                }, -1);
                            }
                        }
                    }
                    break;

                case HASH_TYPE.DIAMOND:
                    {
                        shopSelectPos.SetIndex(index, subIndex);

                        Shop cfgShop = selectData as Shop;
                        selectSid = cfgShop.Id;
                        selectGid = cfgShop.GoodsId;
                        _setCfgGoods();
                        // Integer division gives how many can be afforded: 120 diamonds at price
                        // 50 gives 2.
                        int maxBuyNum = Data.Inst.User.diamond / cfgShop.Price;
                        (UI.buyButton.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.DiamondId);
                        // The original-price group appears only when OriPrice is higher than
                        // Price. EnsureBoundsCorrect recomputes the group's bounds after its text
                        // changes.
                        if (cfgShop.OriPrice > cfgShop.Price)
                        {
                            UI.buyButton.GetChild("oriGp").visible = true;
                            UI.buyButton.GetChild("oriLabel").text = GameUtils.FormatNumber(cfgShop.OriPrice);
                            UI.buyButton.GetChild("oriGp").asGroup.EnsureBoundsCorrect();
                        }
                        else
                        {
                            UI.buyButton.GetChild("oriGp").visible = false;
                        }

                        bool limitTime = BagCommon.Inst.GoodsShopIsLimitTime(cfgShop.Id);
                        if (limitTime)
                        {
                            UI.limitTimeLabel.visible = true;
                            isTimeTickD = true;
                            // Called at once so the countdown label is filled before the next
                            // tick.
                            TimeProgress();
                        }
                        else
                        {
                            UI.limitTimeLabel.visible = false;
                            isTimeTickD = false;
                        }

                        bool limitBuy = BagCommon.Inst.GoodsShopIsLimitBuy(cfgShop.Id);
                        int limitTimes = BagCommon.Inst.GoodsShopLimitTimes(cfgShop.Id);
                        if (limitBuy && limitTimes > 0)
                        {
                            UI.limitBuyLabel.visible = true;
                            UIUitls.Set(UI.limitBuyLabel, LocaleText(LocaleKey.BagStore_limitBuy, limitTimes));
                            // A remaining purchase limit also caps the quantity: with 2 affordable
                            // and 1 purchase left, the maximum is 1.
                            maxBuyNum = Mathf.Min(maxBuyNum, limitTimes);
                        }
                        else
                        {
                            UI.limitBuyLabel.visible = false;
                        }
                        UI.useNumGroup.visible = true;

                        // The maximum never drops below 1, even when nothing is affordable. Such a
                        // purchase is then stopped by the funds check in the buy handler.
                        maxBuyNum = Mathf.Max(maxBuyNum, 1);
                        numberInputLabel.Init(maxBuyNum, 1, 1, () =>
                        {
                            // As the quantity changes, the buy button shows the total price (Price
                            // × quantity).
                            UI.buyButton.title = GameUtils.FormatNumber(cfgShop.Price * numberInputLabel.number);
                        }, -1);
                    }
                    break;

                case HASH_TYPE.UNION:
                    {
                        uShopSelectPos.SetIndex(index, subIndex);

                        UnionShop cfgUnionShop = selectData as UnionShop;
                        selectSid = cfgUnionShop.Id;
                        selectGid = cfgUnionShop.GoodsId;
                        _setCfgGoods();
                        // Union shop entries have no original-price display. The button starts by
                        // showing the unit price until the input callback updates it.
                        UI.buyButton.GetChild("oriGp").visible = false;
                        (UI.buyButton.GetChild("icon") as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.UnionCoinsId);
                        UI.buyButton.title = GameUtils.FormatNumber(cfgUnionShop.Price);

                        bool limitTime = BagCommon.Inst.GoodsUnionShopIsLimitTime(cfgUnionShop.Id);
                        if (limitTime)
                        {
                            UI.limitTimeLabel.visible = true;
                            isTimeTickU = true;
                            TimeProgress();
                        }
                        else
                        {
                            UI.limitTimeLabel.visible = false;
                            isTimeTickU = false;
                        }

                        UI.useNumGroup.visible = true;
                        // The affordable count in union coins, raised to at least 1 as in the
                        // diamond case.
                        int maxBuyNum = Mathf.Max(1, Data.Inst.UserResource.unionCoins / cfgUnionShop.Price);
                        numberInputLabel.Init(maxBuyNum, 1, 1, () =>
                        {

                            UI.buyButton.title = GameUtils.FormatNumber(cfgUnionShop.Price * numberInputLabel.number);
                        }, -1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Callers that already hold the config pass it in to avoid a second lookup; otherwise it
        /// is looked up from selectGid.
        /// </summary>
        private void _setCfgGoods(config.Goods cfgGoods = null)
        {
            if (cfgGoods == null)
            {
                cfgGoods = config.Config.Inst.GoodsHash[selectGid];
            }

            UIUitls.Set(this.UI.nameLabel, cfgGoods.Name);
            (UI.goodsIcon as UIGoodsIcon).InitWithGid(this.selectGid);
            UIUitls.Set(this.UI.descLabel, cfgGoods.Description);
            // The view flag appears only for chests with a non-empty DirectUseType, and it gates
            // the chest preview opened from the goods icon.
            UI.viewFlag.visible = cfgGoods.Type.Equals("chest") && !string.IsNullOrEmpty(cfgGoods.DirectUseType);

            int ownCount = UICommon.Inst.GetGoodsOwnCount(selectGid);
            // The owned count is drawn in one color when the player owns any and in another at
            // zero.
            string markColor = ownCount > 0 ? "#10aa00" : "#64503a";
            UIUitls.Set(this.UI.ownLabel, LocaleText(LocaleKey.Common_have, GameUtils.FormatStr("[color={1}]{0}[/color]", GameUtils.FormatNumber(ownCount), markColor)));
        }

        /// <summary>
        /// Clears the selection highlight on every child currently in the active tab's list.
        /// </summary>
        public void ClearSelection()
        {
            string tabType = UI.tabControl.selectedPage;
            if (tabType.Equals("bag"))
            {
                for (int j = 0; j < UI.goodsOwnList.numChildren; j++)
                {
                    GObject obj = UI.goodsOwnList.GetChildAt(j);
                    (obj as UIBagItem).ClearSelection();
                }
            }
            else if (tabType.Equals("diamondShop"))
            {
                for (int j = 0; j < UI.goodsList.numChildren; j++)
                {
                    GObject obj = UI.goodsList.GetChildAt(j);
                    (obj as UIStoreItem).ClearSelection();
                }
            }
            else if (tabType.Equals("unionShop"))
            {
                for (int j = 0; j < UI.unionGoodsList.numChildren; j++)
                {
                    GObject obj = UI.unionGoodsList.GetChildAt(j);
                    (obj as UIStoreItem).ClearSelection();
                }
            }
        }

        /// <summary>
        /// Restores the remembered selection when the window opens. It scrolls the stored row into
        /// view, initialises it at the stored column and reapplies the saved scroll Y. With no
        /// stored selection, the first child is initialised with the default.
        /// </summary>
        public override void BeforeOpen()
        {
            base.BeforeOpen();
            string tabType = UI.tabControl.selectedPage;
            if (tabType.Equals("bag"))
            {
                if (_tempDataGoods.Count > 0)
                {
                    if (bagSelectPos.startIndex > -1)
                    {
                        // The stored startIndex is converted back to a row: startIndex 10 in the
                        // bag is row 2.
                        int lineIdx = bagSelectPos.startIndex / 5;
                        UI.goodsOwnList.ScrollToView(lineIdx, false);
                        // ItemIndexToChildIndex finds the child that currently shows that row,
                        // because the child at position lineIdx need not be that row.
                        int childIdx = UI.goodsOwnList.ItemIndexToChildIndex(lineIdx);
                        (UI.goodsOwnList.GetChildAt(childIdx) as UIBagItem).ItemInitCall(bagSelectPos.subIndex);
                        UI.goodsOwnList.scrollPane.SetPosY(data.LocalCache.Inst.BagSelectMemory().scrollPos, false);
                    }
                    else
                    {
                        (UI.goodsOwnList.GetChildAt(0) as UIBagItem).ItemInitCall();
                    }
                }
            }
            else if (tabType.Equals("diamondShop"))
            {
                if (_tempShopGoods.Count > 0)
                {
                    if (shopSelectPos.startIndex > -1)
                    {
                        int lineIdx = shopSelectPos.startIndex / 3;
                        UI.goodsList.ScrollToView(lineIdx, false);
                        int childIdx = UI.goodsList.ItemIndexToChildIndex(lineIdx);
                        (UI.goodsList.GetChildAt(childIdx) as UIStoreItem).ItemInitCall(shopSelectPos.subIndex);
                        UI.goodsList.scrollPane.SetPosY(data.LocalCache.Inst.BagSelectMemory().scrollPos, false);
                    }
                    else
                    {
                        (UI.goodsList.GetChildAt(0) as UIStoreItem).ItemInitCall();
                    }
                }
            }
            else if (tabType.Equals("unionShop"))
            {
                if (_tempUnionShopGoods.Count > 0)
                {
                    if (uShopSelectPos.startIndex > -1)
                    {
                        int lineIdx = uShopSelectPos.startIndex / 3;
                        UI.unionGoodsList.ScrollToView(lineIdx, false);
                        int childIdx = UI.unionGoodsList.ItemIndexToChildIndex(lineIdx);
                        (UI.unionGoodsList.GetChildAt(childIdx) as UIStoreItem).ItemInitCall(uShopSelectPos.subIndex);
                        UI.unionGoodsList.scrollPane.SetPosY(data.LocalCache.Inst.BagSelectMemory().scrollPos, false);
                    }
                    else
                    {
                        (UI.unionGoodsList.GetChildAt(0) as UIStoreItem).ItemInitCall();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the countdown only for the active tab, using the selected entry's EndTime.
        /// When it reaches zero the label is hidden, ticking stops and the text is set once with 0.
        /// </summary>
        public override void TimeProgress()
        {
            if (UI.tabControl.selectedPage.Equals("diamondShop"))
            {
                if (isTimeTickD)
                {
                    Shop cfgShop = config.Config.Inst.ShopHash[selectSid];
                    int leftTime = cfgShop.EndTime - GameUtils.NowUTC();
                    if (leftTime <= 0)
                    {
                        leftTime = 0;
                        isTimeTickD = false;
                        UI.limitTimeLabel.visible = false;
                    }
                    UIUitls.Set(UI.limitTimeLabel, LocaleText(LocaleKey.BagStore_limitTime, GameUtils.FormatLeftTime(leftTime)));
                }
            }
            else if (UI.tabControl.selectedPage.Equals("unionShop"))
            {
                if (isTimeTickU)
                {
                    UnionShop cfgUnionShop = config.Config.Inst.UnionShopHash[selectSid];
                    int leftTime = cfgUnionShop.EndTime - GameUtils.NowUTC();
                    if (leftTime <= 0)
                    {
                        leftTime = 0;
                        isTimeTickU = false;
                        UI.limitTimeLabel.visible = false;
                    }
                    UIUitls.Set(UI.limitTimeLabel, LocaleText(LocaleKey.BagStore_limitTime, GameUtils.FormatLeftTime(leftTime)));
                }
            }
        }

        /// <summary>
        /// Saves the active tab, its goods type, its selection and its list's scroll position to
        /// the local cache; BeforeData and BeforeOpen read them next time.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            string tabType = UI.tabControl.selectedPage;
            SelectPosition selectPos = null;
            float scrollPosY = 0;
            if (tabType.Equals("bag"))
            {
                selectPos = bagSelectPos;
                scrollPosY = UI.goodsOwnList.scrollPane.posY;
            }
            else if (tabType.Equals("diamondShop"))
            {
                selectPos = shopSelectPos;
                scrollPosY = UI.goodsList.scrollPane.posY;
            }
            else if (tabType.Equals("unionShop"))
            {
                selectPos = uShopSelectPos;
                scrollPosY = UI.unionGoodsList.scrollPane.posY;
            }
            if (selectPos != null)
            {
                string goodsType = UI.typeControl.selectedPage;
                data.LocalCache.Inst.BagSelectMemory().Save(tabType, goodsType, selectPos.startIndex, selectPos.subIndex, scrollPosY);
            }
        }

        /// <summary>
        /// A change to any of these data types causes HandleDataChange to be called.
        /// </summary>
        protected override DataType[] DataInterests()
        {
            return new[]{DataType.USER, DataType.USER_RESOURCE, DataType.GOODSS, DataType.GOODS_SHOP_LOGS};
        }

        protected override void HandleDataChange(DataType dataType)
        {
            // Registers SetData instead of calling it. SetData reruns OnTypeChange with a null
            // context, so a data refresh keeps the scroll position and selection.
            RegisterDataHandler(this.SetData);
        }

        public override void OnClose()
        {
            base.OnClose();
            // Shows the diamond label again in case the union shop tab had hidden it.
            _checkDiamondLabel(true);
        }

        /// <summary>
        /// Shows or hides the diamond label on whichever main views exist and moves the union coin
        /// label to that label's position. If both views exist, the world view's position is
        /// applied last and wins.
        /// </summary>
        private void _checkDiamondLabel(bool visible)
        {
            MainView mainView = manager.UIManager.Inst.MainView;
            if (mainView != null)
            {
                mainView.ShowDiamondLabel(visible);
                UI.unionCoinLabel.position = mainView.UI.diamondLabel.xy;
            }

            WorldMainView worldMainView = manager.UIManager.Inst.WorldMainView;
            if (worldMainView != null)
            {
                worldMainView.ShowDiamondLabel(visible);
                UI.unionCoinLabel.position = worldMainView.UI.diamondLabel.xy;
            }
        }
    }
}
