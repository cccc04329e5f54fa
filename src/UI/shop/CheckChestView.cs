/*
 * Shows what a goods item can contain. It reads the goods id from the view parameters, sets the
 * title and icon, and lists the item's treasure pack entries as reward items. Entries are
 * deduplicated by thing id and amount. A description page is then chosen from how many
 * zero-probability entries and distinct thing groups the pack has. All the work happens in
 * BeforeData; SetData does nothing.
 */
using FairyGUI;
using nornera.proto;
using data;
using config;
using manager;
using System.Collections.Generic;
using UI.components;

namespace UI.shop
{
    public class CheckChestView : BaseView<UICheckChest>
    {
        public CheckChestView()
        {
        }

        protected override UICheckChest InitUI()
        {
            return UICheckChest.CreateInstance();
        }

        protected override void BeforeData()
        {
            string gid = ViewParam.GetString("gid");
            // GoodsHash is indexed directly, so the gid parameter must exist in the config.
            config.Goods goItem = Config.Inst.GoodsHash[gid];
            PurchaseGroup monthCardPG = Config.Inst.PurchaseGroupHash[Config.Inst.PurchaseGroupIds.MonthCardId];
            UIUitls.Set(UI.title, goItem.Name);
            (UI.goodsIcon as UIGoodsIcon).InitWithGid(gid);
            int ungiftsCount = 0;
            HashSet<int> thingGroupSet = new HashSet<int>();
            if (Config.Inst.TreasurePackHashList.ListDict.TryGetValue(gid, out ConfigList<TreasurePack> treasurePackList))
            {
                List<TreasurePack> items = new List<TreasurePack>();
                Dictionary<string, int> itemsDict = new Dictionary<string, int>();
                for (int i = 0; i < treasurePackList.Array.Count; i++)
                {
                    TreasurePack item = treasurePackList.Array[i];
                    if (!string.IsNullOrEmpty(item.ThingId))
                    {
                        // An id shows again only if its amount differs from the first amount
                        // recorded for it. Amounts 5, 5, 10 for one id show 5 and 10. Amounts 5,
                        // 10, 10 show three rows, because each later 10 is compared only with the
                        // first 5.
                        if (itemsDict.ContainsKey(item.ThingId))
                        {
                            if (itemsDict[item.ThingId] != item.Number)
                            {
                                items.Add(item);
                            }
                        }
                        else
                        {
                            itemsDict[item.ThingId] = item.Number;
                            items.Add(item);
                        }
                        // Group and zero-probability counts include every entry with a thing id,
                        // even ones skipped as duplicates.
                        thingGroupSet.Add(item.ThingGroup);
                        if (item.Probability == 0)
                        {
                            ungiftsCount++;
                        }
                    }
                }

                UI.rewardList.itemRenderer = delegate (int index, FairyGUI.GObject obj)
                {
                    UIRewardItem uiItem = obj as UIRewardItem;
                    TreasurePack pItem = items[index];
                    uiItem.SetData(pItem.ThingId, pItem.Number, true);
                };
                UI.rewardList.numItems = items.Count;
            }

            // More than one zero-probability entry, or more than one thing group, selects the
            // "more" description. A gid with no treasure pack entries gets "one".
            if (ungiftsCount > 1 || thingGroupSet.Count > 1)
            {
                UI.descState.SetSelectedPage("more");
            }
            else
            {
                UI.descState.SetSelectedPage("one");
            }
        }

        protected override void SetData()
        {
        }
    }
}
