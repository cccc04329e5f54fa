/*
 * Month card screen. It takes its title from the month card purchase group. While the player has
 * card days left, it shows the daily award, hides the buy button and allows one claim per UTC day.
 * BeforeData splits the stored daily award string and passes its parts to InitRewardContent, which
 * fills the reward list, shows the days left and wires the buttons through SetEventHandle. A claim
 * sends a request and, on success, disables the claim button. With no days left, none of the
 * reward or button setup runs.
 */
using FairyGUI;
using nornera.proto;
using UnityEngine;
using data;
using System.Collections.Generic;
using System;
using config;
using manager;

namespace UI.shop
{
    public class MonthCardView : BaseView<UIMonthCard>
    {

        private Purchase _item;

        public MonthCardView()
        {
        }

        protected override UIMonthCard InitUI()
        {
            return UIMonthCard.CreateInstance();
        }

        protected override void BeforeData()
        {
            PurchaseGroup monthCardPG = Config.Inst.PurchaseGroupHash[Config.Inst.PurchaseGroupIds.MonthCardId];
            UIUitls.Set(UI.title, monthCardPG.Title);
            if (data.Data.Inst.UserPersonalData.monthCardLeftDays > 0)
            {
                // The stored award string must have exactly three ';'-separated parts: diamonds,
                // comma-separated thing ids and comma-separated amounts. For example,
                // "100;a,b;2,3" gives 100 diamonds plus a x2 and b x3. Any other number of parts
                // skips both the reward list and the button handlers.
                string[] _monthDailyAwardsArray = data.Data.Inst.UserPersonalData.monthDailyAwards.Split(';');
                if (_monthDailyAwardsArray.Length == 3)
                {
                    string diamond = _monthDailyAwardsArray[0];
                    string things = _monthDailyAwardsArray[1];
                    string thingNums = _monthDailyAwardsArray[2];
                    InitRewardContent(diamond, things, thingNums);
                }
                UI.buyButton.visible = false;
                // The claimed state depends on exact value equality between today's UTC day and
                // monthCardDay, so both must be in the same form.
                if (GameUtils.TodayUTC().Equals(data.Data.Inst.UserPersonalData.monthCardDay))
                {
                    UI.claimButton.enabled = false;
                    UI.claimButton.title = LocaleText(LocaleKey.Monthcard_claimed);
                }
                else
                {
                    UI.claimButton.enabled = true;
                }
            }
        }

        protected override void SetData()
        {
        }

        private void InitRewardContent(string diamond, string things, string thingNums)
        {
            UIUitls.Set(UI.diamondCount, diamond);
            List<IDAndValue> thingList = new List<IDAndValue>();
            if (!string.IsNullOrEmpty(things) && !string.IsNullOrEmpty(thingNums))
            {
                string[] thingArray = things.Split(',');
                string[] thingNumArray = thingNums.Split(',');
                // Each thing id is paired with the amount at the same index, so thingNums needs at
                // least as many entries as things. Extra amounts are ignored.
                for (int i = 0; i < thingArray.Length; i++)
                {
                    thingList.Add(new IDAndValue(thingArray[i], int.Parse(thingNumArray[i])));
                }
            }

            UI.rewardList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
            {
                UIRewardItem uiItem = obj as UIRewardItem;
                uiItem.SetData(thingList[index].tid, thingList[index].count, true);
            };
            UI.rewardList.numItems = thingList.Count;

            UI.leftTimes.text = data.Data.Inst.UserPersonalData.monthCardLeftDays.ToString();
            SetEventHandle();
        }

        private void InitRewardContent(Purchase purchaseItem)
        {
            UIUitls.Set(UI.diamondCount, purchaseItem.Diamond);
            UIUitls.Set(UI.buyButton.GetChild("label").asTextField, GameUtils.FormatPriceNumber(purchaseItem.Price));
            List<IDAndValue> things = new List<IDAndValue>();
            if (!string.IsNullOrEmpty(purchaseItem.ThingIds) && !string.IsNullOrEmpty(purchaseItem.Numbers))
            {
                string[] thingArray = purchaseItem.ThingIds.Split(',');
                string[] thingNumArray = purchaseItem.Numbers.Split(',');
                for (int i = 0; i < thingArray.Length; i++)
                {
                    things.Add(new IDAndValue(thingArray[i], int.Parse(thingNumArray[i])));
                }
            }

            UI.rewardList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
            {
                UIRewardItem uiItem = obj as UIRewardItem;
                uiItem.SetData(things[index].tid, things[index].count, true);
            };
            UI.rewardList.numItems = things.Count;

            UI.leftTimes.text = data.Data.Inst.UserPersonalData.monthCardLeftDays.ToString();
            SetEventHandle();
        }

        private void SetEventHandle()
        {
            UI.buyButton.onClick.Set(delegate ()
            {
                // The window closes before the purchase flow starts with _item.
                UIManager.CloseCurrent();
                ShopView.PurchaseItem(_item);
            });

            UI.claimButton.onClick.Set(delegate ()
            {
                GetMonthCardAwardReq req = new GetMonthCardAwardReq();
                // The claim request has no fields. After success, the days-left label is read
                // again from UserPersonalData instead of being lowered here.
                HandleProcess((short)MsgId.ID_GET_MONTH_CARD_AWARD, req.ToArray(), delegate (byte[] pbByteArray) {
                    CommonResp resp = pbByteArray.ParseFrom<CommonResp>();
                    if (resp.code == RetCode.SUCCESS)
                    {
                        UIManager.PlainTips(LocaleText(LocaleKey.Monthcard_claimSuccess), GameTips.TIPSICON.REWARD);
                        UI.claimButton.enabled = false;
                        UI.claimButton.title = LocaleText(LocaleKey.Monthcard_claimed);
                        UI.leftTimes.text = data.Data.Inst.UserPersonalData.monthCardLeftDays.ToString();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            });
        }

    }
}
