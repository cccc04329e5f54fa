/*
 * Shows a list of rewards, built either from a treasure pack id in config or from a passed-in
 * ThingInfo list. Entries are split into resources and other things. Resources are sorted into a
 * fixed order and placed at the front, and the list renders the combined result. Tapping an item
 * pops up its details. If the item is only partly in view, the popup is held in popDelegate with
 * aniDelay set, and it runs when the list's scroll ends.
 */
using config;
using UI.components;
using nornera.proto;
using data;
using System.Collections.Generic;
using System;
using System.Text;
using FairyGUI;
using DG.Tweening;
using manager;

namespace UI.components
{
    public class CommonRewardView : BaseView<UICommonRewardUI>
    {
        /// <summary>
        /// Popup queued by ViewAll and run once when scrolling ends.
        /// </summary>
        Action popDelegate;
        bool aniDelay = false;

        List<ThingInfo> resList_data;
        List<ThingInfo> thingList_data;
        /// <summary>
        /// Fixed display order of the five base resources; Sort looks up each resource id here.
        /// </summary>
        Dictionary<string, int> resSort;

        public CommonRewardView()
        {
            resList_data = new List<ThingInfo>();
            thingList_data = new List<ThingInfo>();
            resSort = new Dictionary<string, int> {
                {Config.Inst.ResourceIds.FoodId,0},
                {Config.Inst.ResourceIds.WoodId,1},
                {Config.Inst.ResourceIds.RockId,2},
                {Config.Inst.ResourceIds.IronId,3},
                {Config.Inst.ResourceIds.CrystalId,4},
            };
        }

        protected override UICommonRewardUI InitUI()
        {
            return UICommonRewardUI.CreateInstance();
        }

        protected override void Handle()
        {
            this.UI.thingList.onClickItem.AddCapture(delegate (EventContext context)
            {
                var item = context.data as UICommonReward;

                // For an item outside the visible area ViewAll returns false and queues the popup,
                // so nothing is shown here.
                if (!ViewAll(item, Config.Inst.ResourceHash.Contains(item.CommonId)))
                {
                    return;
                }
                
                var icon = UIThingInfoPop.CreateInstance();
                icon.InitWithTid(item.CommonId, true);
                UIManager.PopupV(icon, item);
            });

            this.UI.thingList.scrollPane.onScrollEnd.Set(delegate
            {
                // aniDelay is cleared before the call so each queued popup runs only once.
                if (aniDelay && popDelegate != null)
                {
                    aniDelay = false;
                    popDelegate();
                }
            });
        }



        bool ViewAll(GObject obj, bool res)
        {
            float acY = this.UI.thingList.scrollPane.scrollingPosY;
            // Worked example: scrolled to 100 with a view 400 high, an item at y 90, or one whose
            // bottom is past 502, counts as clipped. The margin of 2 tolerates small offsets.
            if (acY - 2 > obj.y || (acY + 2 + this.UI.thingList.scrollPane.viewHeight < obj.y + obj.height))
            {
                aniDelay = true;
                popDelegate = () =>
                {
                    var item = obj as UICommonReward;
                    var icon = UIThingInfoPop.CreateInstance();
                    icon.InitWithTid(item.CommonId, true);

                    if (res)
                    {
                        // A deferred resource popup is anchored on the resource icon; any other
                        // item is anchored on its child named icon.
                        UIManager.PopupV(icon, item.resIcon);
                    }
                    else
                    {
                        UIManager.PopupV(icon, item.GetChild("icon"));
                    }
                    
                };
                return false;
            }
            return true;
        }

        protected override void SetData()
        {

        }

        protected override void BeforeData()
        {
            string title = ViewParam.GetString("title");
            object objInfo = ViewParam.GetObject("things");
            string type = ViewParam.GetString("type");
            string boxId = ViewParam.GetString("treasurePackId");

            if (!string.IsNullOrEmpty(title))
            {
                UIUitls.Set(this.UI.titleTxt, title);
            }
            else
            {
                UIUitls.Set(this.UI.titleTxt, Locale.Text(LocaleKey.CommonReward_titleBox));
            }

            if (type == "nobility")
            {
                UI.iconState.SetSelectedPage("nobility");
                (UI.nobilityIcon as UINobilityIcon).InitWithNobility(Data.Inst.User.nobility);
            }
            else
            {
                UI.iconState.SetSelectedPage("other");
            }

            // A treasure pack id takes priority over a passed-in list.
            if (!string.IsNullOrEmpty(boxId))
            {
                InitData(boxId);
            }
            else if (objInfo != null && objInfo is List<ThingInfo>)
            {
                InitData((List<ThingInfo>)objInfo);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void InitData(string boxId)
        {
            // An unknown pack id gives an empty list, and entries with no thing id are skipped.
            if (Config.Inst.TreasurePackHashList.Contains(boxId))
            {
                var itemList = Config.Inst.TreasurePackHashList[boxId].Array;

                foreach (var item in itemList)
                {
                    if (string.IsNullOrEmpty(item.ThingId))
                    {
                        continue;
                    }

                    ThingInfo info = new ThingInfo();
                    info.tid = item.ThingId;
                    info.number = item.Number;

                    if (Config.Inst.ResourceHash.Contains(item.ThingId))
                    {
                        resList_data.Add(info);
                    }
                    else
                    {
                        thingList_data.Add(info);
                    }
                }
            }

            InitList();
        }

        public void InitData(List<ThingInfo> list)
        {
            foreach (var item in list)
            {
                if (Config.Inst.ResourceHash.Contains(item.tid))
                {
                    resList_data.Add(item);
                }
                else
                {
                    thingList_data.Add(item);
                }
            }

            InitList();
        }

        void InitList()
        {
            Sort();

            // The renderer reads only thingList_data, which after Sort already holds the resources
            // at the front.
            this.UI.thingList.itemRenderer = (int index, GObject obj) =>
            {
                var item = obj as UICommonReward;
                item.SetTitleStyle(TITLE_STYLE.STYLE_WHITE, 22);
                item.SetTitleOffsetY(-16);
                item.InitWithData(thingList_data[index].tid, thingList_data[index].number, true, new ThingStyle(STYLE.BORDER_BOTTOM, STYLE.NO_BORDER));
            };

            this.UI.thingList.numItems = thingList_data.Count;
        }

        void Sort()
        {
            resList_data.Sort(delegate (ThingInfo x, ThingInfo y)
            {
                // Every id in resList_data must be one of the five keys in resSort, or the
                // dictionary indexer throws KeyNotFoundException.
                return resSort[x.tid] - resSort[y.tid];
            });

            // Resources are put first; for example, wood, food and one other item come out as
            // food, wood, item.
            thingList_data.InsertRange(0,resList_data);
        }

    }
}
