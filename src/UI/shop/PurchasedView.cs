/*
 * Result screen shown after a purchase. SetData takes the purchased item and an extra-diamond flag
 * from the view parameters. It lists the diamonds, the configured things, any union gift and, if
 * granted, the extra diamonds. Closing the view reopens either the month card view or the shop at
 * the same purchase key, and the diamond icon opens an info popup.
 */
using FairyGUI;
using nornera.proto;
using UnityEngine;
using config;
using data;
using manager;
using System.Collections.Generic;
using System;

namespace UI.shop
{
    public class PurchasedView : BaseView<UIPurchased>
    {
        private Purchase purchasedItem;
        public PurchasedView()
        {
        }

        protected override UIPurchased InitUI()
        {
            return UIPurchased.CreateInstance();
        }

        protected override void SetData()
        {
            purchasedItem = ViewParam.GetObject("purchaseItem") as Purchase;
            bool giveExtraDiamond = ViewParam.GetBool("giveExtraDiamond");
            if (purchasedItem != null)
            {
                InitPurchaseItem(purchasedItem, giveExtraDiamond);
            }
        }

        public override void OnClose()
        {
            base.OnClose();
            //购买月卡不刷新商店界面
            if (purchasedItem.PurchaseKey.Equals(Config.Inst.PurchaseGroupIds.MonthCardId))
            {
                UIManager.OpenFull<MonthCardView>(null);
            }
            else
            {
                Params param = new Params();
                param.Add("purchaseKey", purchasedItem.PurchaseKey);
                UIManager.OpenFull<ShopView>(param);
            }
        }

        /// <summary>
        /// Rewards are ordered extra diamonds first, then configured things, then the union gift.
        /// For example, things "x,y" with amounts "1,2", a union gift and 50 extra diamonds give
        /// [diamond 50, x 1, y 2, gift 1].
        /// </summary>
        private void InitPurchaseItem(Purchase purchaseItem, bool hasExtraDiamond)
        {
            UIUitls.Set(UI.diamondCount, purchaseItem.Diamond);
            List<IDAndValue> things = new List<IDAndValue>();
            if (!string.IsNullOrEmpty(purchaseItem.ThingIds) && !string.IsNullOrEmpty(purchaseItem.Numbers))
            {
                string[] thingArray = purchaseItem.ThingIds.Split(',');
                string[] thingNumArray = purchaseItem.Numbers.Split(',');
                // Ids and amounts are paired by index, so Numbers needs at least as many entries
                // as ThingIds.
                for (int i = 0; i < thingArray.Length; i++)
                {
                    things.Add(new IDAndValue(thingArray[i], int.Parse(thingNumArray[i])));
                }
            }
            //联盟礼包
            if (!string.IsNullOrEmpty(purchaseItem.UnionGift))
            {
                things.Add(new IDAndValue(purchaseItem.UnionGift, 1));
            }

            if (hasExtraDiamond && purchaseItem.ExtraDiamond > 0)
            {
                things.Insert(0, new IDAndValue(Config.Inst.ResourceIds.DiamondId, purchaseItem.ExtraDiamond));
            }

            UI.rewardList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
            {
                UIRewardItem uiItem = obj as UIRewardItem;
                uiItem.SetData(things[index].tid, things[index].count, true);
            };
            // SetVirtual is called before numItems so the list only creates rows for the entries
            // in view.
            UI.rewardList.SetVirtual();
            UI.rewardList.numItems = things.Count;

            SetEventHandle();
        }

        private void SetEventHandle()
        {
            UI.diamond.onClick.Set(delegate ()
            {
                components.UIThingInfoPop uiThingInfo = components.UIThingInfoPop.CreateInstance();
                uiThingInfo.InitWithTid(Config.Inst.ResourceIds.DiamondId, true);
                UIManager.PopupV(uiThingInfo, UI.diamond);
            });

        }
    }

}
