/*
 * Shows the relief a player received, as resources (food, wood, rock, iron, crystal) and as
 * one-hour heal and train speed-up goods. BeforeData builds the two lists from
 * data.Data.Inst.ReliefResource and skips zero amounts. SetData picks the layout: the "good" page
 * shows both the goods list and a small resource list, and the "resOnly" page shows a single big
 * resource list. Each rendered icon gets a click handler that opens its info popup.
 */
using nornera;
using nornera.proto;
using System.Collections.Generic;
using FairyGUI;
using UI.components;
using config;

namespace UI.components
{
    public class RescueThingView : BaseView<UIRescueThing>
    {

        /// <summary>
        /// Resource rewards in a fixed display order; the order of the if-blocks below sets it.
        /// </summary>
        private List<ThingInfo> resList;

        /// <summary>
        /// Speed-up goods rewards; whether this list is empty decides which layout page SetData
        /// uses.
        /// </summary>
        private List<ThingInfo> goodList;

        protected override UIRescueThing InitUI()
        {
            return UIRescueThing.CreateInstance();
        }

        protected override void BeforeData()
        {
            ReliefResource reliefRes = data.Data.Inst.ReliefResource;
            resList = new List<ThingInfo>();
            goodList = new List<ThingInfo>();

            // Amounts of 0 or less are skipped, so only resources actually granted get a row.
            if (reliefRes.food > 0)
            {
                resList.Add(CreateRes(config.Config.Inst.ResourceIds.FoodId, reliefRes.food));
            }
            if (reliefRes.wood > 0)
            {
                resList.Add(CreateRes(config.Config.Inst.ResourceIds.WoodId, reliefRes.wood));
            }
            if (reliefRes.rock > 0)
            {
                resList.Add(CreateRes(config.Config.Inst.ResourceIds.RockId, reliefRes.rock));
            }
            if (reliefRes.iron > 0)
            {
                resList.Add(CreateRes(config.Config.Inst.ResourceIds.IronId, reliefRes.iron));
            }
            if (reliefRes.crystal > 0)
            {
                resList.Add(CreateRes(config.Config.Inst.ResourceIds.CrystalId, reliefRes.crystal));
            }


            // Speed-up counts are shown through the one-hour speed-up goods ids from config.
            if (reliefRes.healSpeedupNumber > 0)
            {
                goodList.Add(CreateRes(config.Config.Inst.GoodsIds.OneHourHealSpeedUpGoodsId, reliefRes.healSpeedupNumber));
            }

            if (reliefRes.trainSpeedupNumber > 0)
            {
                goodList.Add(CreateRes(config.Config.Inst.GoodsIds.OneHourTrainSpeedUpGoodsId, reliefRes.trainSpeedupNumber));
            }
        }

        private ThingInfo CreateRes(string rid, long num)
        {
            // The long amount is narrowed to int because ThingInfo stores an int number.
            return new ThingInfo { tid = rid, number = (int)num };
        }

        protected override void SetData()
        {
            if (goodList.Count > 0)
            {
                UI.typeState.SetSelectedPage("good");

                // The renderer reads goodList by index, and setting numItems afterwards makes the
                // list render that many items.
                UI.goodList.itemRenderer = delegate (int index, GObject obj)
                {
                    UICommonReward item = obj as UICommonReward;
                    ThingInfo data = goodList[index];
                    item.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
                    item.SetTitleOffsetY(-16);
                    item.InitWithData(data.tid, data.number, true, new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.NO_BORDER));
                    // OnclickEvent uses onClick.Set, so re-rendering an item replaces its handler
                    // rather than adding another.
                    OnclickEvent(item, data.tid);
                };
                UI.goodList.numItems = goodList.Count;

                UI.resList.itemRenderer = delegate (int index, GObject obj)
                {
                    UIResItem item = obj as UIResItem;
                    ThingInfo data = resList[index];

                    (item.resIcon as UIResourceIcon).InitWithRid(data.tid);
                    UIUitls.Set(item.num, "+" + GameUtils.FormatNumber(data.number));
                    // The "small" size page is used here because the resources share the panel
                    // with the goods list.
                    item.sizeState.SetSelectedPage("small");
                    OnclickEvent(item.resIcon, data.tid);
                };
                UI.resList.numItems = resList.Count;
            }
            else
            {
                // This page is chosen whenever there are no goods, even when resList is also
                // empty, in which case the list shows nothing.
                UI.typeState.SetSelectedPage("resOnly");
                UI.resOnlyList.itemRenderer = delegate (int index, GObject obj)
                {
                    UIResItem item = obj as UIResItem;
                    ThingInfo data = resList[index];

                    (item.resIcon as UIResourceIcon).InitWithRid(data.tid);
                    UIUitls.Set(item.num, "+" + GameUtils.FormatNumber(data.number));
                    item.sizeState.SetSelectedPage("big");
                    OnclickEvent(item.resIcon, data.tid);
                };
                UI.resOnlyList.numItems = resList.Count;

            }
        }

        /// <summary>
        /// Anchors the info popup to the clicked object so it appears next to that icon.
        /// </summary>
        private void OnclickEvent(GObject obj, string tid)
        {
            obj.onClick.Set(delegate
            {
                UIThingInfoPop pop = UIThingInfoPop.CreateInstance();
                pop.InitWithTid(tid, true);
                UIManager.PopupV(pop, obj);
            });
        }

        protected override void Handle()
        {
        }
    }
}
