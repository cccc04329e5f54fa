/*
 * Detail window for one shop offer. BeforeData takes a ShopData from the view parameters, finds
 * its purchase in the config by group id and purchase key, and builds the price, tag, reward list
 * and buttons. TimeProgress counts down a local copy of the time left and closes the window when
 * it runs out. Buying closes this window and passes the stored purchase to ShopView.PurchaseItem.
 */
using FairyGUI;
using nornera.proto;
using UnityEngine;
using config;
using data;
using manager;
using System.Collections.Generic;
using System;
using UI.role;

namespace UI.shop
{
    public class ShopMoreView : BaseView<UIShopMore>
    {

        private Purchase _item;
        private bool _giveExtraDiamond;
        private ShopData _shopData;
        /// <summary>
        /// Copy of ShopData.LeftTime taken in BeforeData. TimeProgress lowers it by 1 per call and
        /// never reads ShopData again.
        /// </summary>
        private int _leftTime;
        public ShopMoreView()
        {
        }

        protected override UIShopMore InitUI()
        {
            return UIShopMore.CreateInstance();
        }

        protected override void BeforeData()
        {
            // shopData must be passed as a view parameter. A missing value, or one of another
            // type, leaves _shopData null.
            _shopData = ViewParam.GetObject("shopData") as ShopData;

            _leftTime = _shopData.LeftTime();

            InitShopWindowData(_shopData);
        }

        protected override void SetData()
        {
        }

        private void InitShopWindowData(ShopData shopData)
        {
            // If the group or the key is missing from the config, only the time page is set and
            // the buy and diamond handlers are not wired.
            if (Config.Inst.PurchaseGroupHash.Dict.TryGetValue(shopData.GroupId, out PurchaseGroup pg))
            {
                UIUitls.Set(UI.title, pg.Title);
                if (Config.Inst.PurchaseHashList.ListDict.TryGetValue(pg.Id, out ConfigList<Purchase> purchaseList))
                {
                    foreach (Purchase purchase in purchaseList.Array)
                    {
                        // Only the first purchase with a matching key is used.
                        if (purchase.PurchaseKey.Equals(shopData.PurchaseKey))
                        {
                            // NoExtraDiamond is inverted to give the extra-diamond flag.
                            InitPurchaseItem(purchase, !shopData.NoExtraDiamond);
                            break;
                        }
                    }
                }
            }
            
            if (shopData.ShowLeftTime)
            {
                UI.timeState.selectedPage = "show";
            }
            else
            {
                UI.timeState.selectedPage = "hide";
            }
        }
        
        private void InitPurchaseItem(Purchase purchaseItem, bool hasExtraDiamond)
        {
            // Kept for the buy handler, which runs later.
            _item = purchaseItem;
            _giveExtraDiamond = hasExtraDiamond;
            UIUitls.Set(UI.diamondCount, purchaseItem.Diamond);
            if (string.IsNullOrEmpty(purchaseItem.Tag))
            {
                UI.limitTip.visible = false;
            }
            else
            {
                UI.limitTip.visible = true;
                UIUitls.Set(UI.limitTxt, purchaseItem.Tag);
            }
            UIUitls.Set(UI.buyButton.GetChild("label").asTextField, GameUtils.FormatPriceNumber(purchaseItem.Price));
            List<IDAndValue> things = new List<IDAndValue>();
            if (!string.IsNullOrEmpty(purchaseItem.ThingIds) && !string.IsNullOrEmpty(purchaseItem.Numbers))
            {
                string[] thingArray = purchaseItem.ThingIds.Split(',');
                string[] thingNumArray = purchaseItem.Numbers.Split(',');
                for (int i = 0; i < thingArray.Length; i++)
                {
                    things.Add(new IDAndValue(thingArray[i],int.Parse(thingNumArray[i])));
                }
            }
            //联盟礼包
            if (!string.IsNullOrEmpty(purchaseItem.UnionGift))
            {
                things.Add(new IDAndValue(purchaseItem.UnionGift, 1));
            }

            if (hasExtraDiamond && purchaseItem.ExtraDiamond > 0)
            {
                // Extra diamonds go to the front, after the union gift has been added at the end.
                things.Insert(0, new IDAndValue(Config.Inst.ResourceIds.DiamondId, purchaseItem.ExtraDiamond));
            }

            UI.rewardList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
            {
                UIRewardItem uiItem = obj as UIRewardItem;
                uiItem.SetData(things[index].tid, things[index].count, true);
            };
            UI.rewardList.SetVirtual();
            UI.rewardList.numItems = things.Count;

            SetEventHandle();
        }

        private void SetEventHandle()
        {
            UI.buyButton.onClick.Set(delegate ()
            {
                UIManager.CloseCurrent();
                ShopView.PurchaseItem(_item);
            });

            UI.diamond.onClick.Set(delegate ()
            {
                components.UIThingInfoPop uiThingInfo = components.UIThingInfoPop.CreateInstance();
                uiThingInfo.InitWithTid(Config.Inst.ResourceIds.DiamondId, true);
                UIManager.PopupV(uiThingInfo, UI.diamond);
            });
        }

        public override void TimeProgress()
        {
            if (!_shopData.ShowLeftTime)
            {
                return;
            }
            // The time shows while _leftTime > 0 and the window closes once it reaches 0. Starting
            // from 3, calls show 3, 2 and 1, and the fourth call closes the window.
            if (_leftTime > 0)
            {
                UI.timeTxt.text = GameUtils.FormatLeftTime(_leftTime);
            }
            else
            {
                UIManager.CloseCurrent();
            }

            _leftTime--;
        }
    }
}
