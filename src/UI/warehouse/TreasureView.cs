/*
 * Warehouse screen with two tabs: a "fragment" tab listing every configured treasure sorted by id,
 * and a "location" tab listing the player's found treasures with a queue count against the
 * warehouse's queue limit. Location rows add their treasure ids to a pending set as they render;
 * GetTreasureDetails sends all pending ids in one request and stores each returned detail by
 * treasure id, then pushes details to the visible rows. Ticks and troop updates are forwarded to
 * each row, and a log popup can be opened from the log button and is refreshed on log changes and
 * disposed on close.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using nornera.proto;
using config;
using data;
using manager;

namespace UI.warehouse
{
    public class TreasureView : BaseView<UITreasure>
    {
        /// <summary>
        /// Created anew on every log button click; refreshed by SetTreasureLogs and disposed in
        /// OnClose.
        /// </summary>
        private UILogPopup popupObj;

        private List<config.Treasure> _tempTreasures;

        /// <summary>
        /// Ids of rendered location rows not yet requested; drained and cleared by
        /// GetTreasureDetails.
        /// </summary>
        private HashSet<int> _treasureIdRequests;
        /// <summary>
        /// Latest detail per treasure id, each reply overwriting older entries for the same id.
        /// </summary>
        private Dictionary<int, TreasureDetail> _treasureDetailDict;

        public TreasureView()
        {
            
        }

        protected override UITreasure InitUI()
        {
            return UITreasure.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }

        protected override void Handle()
        {
            this.UI.tabType.onChanged.Add(OnTabChange);

            // 操作日志
            this.UI.logButton.onClick.Set((context) =>
            {
                GObject btn = (GObject)context.sender;
                popupObj = UILogPopup.CreateInstance();
                popupObj.Init();
                PopupV(popupObj, btn);
            });
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("img_warehouse");

            // Both collections are created before the lists are set up, since location rendering
            // adds to the request set.
            _treasureIdRequests = new HashSet<int>();
            _treasureDetailDict = new Dictionary<int, TreasureDetail>();

            // 碎片
            UIUitls.SetList(UI.fragmentList, RenderFragmentListItem, (context) =>
            {

            }, false);

            // 坐标
            UIUitls.SetList(UI.locationList, RenderLocationListItem, (context) =>
            {

            }, false);
        }

        // 碎片列表
        private void RenderFragmentListItem(int index, GObject obj)
        {
            UIFragmentItem item = (UIFragmentItem)obj;
            string tid = _tempTreasures[index].Id;
            item.InItWithData(tid);
        }

        // 坐标列表
        private void RenderLocationListItem(int index, GObject obj)
        {
            UILocationItem item = (UILocationItem)obj;
            // Row index maps directly into Data.Inst.Treasures, so the list count must match that
            // collection.
            int id = Data.Inst.Treasures[index].id;
            item.InitWithData(id);
            // Queued for the next detail request rather than requested row by row.
            _treasureIdRequests.Add(id);
        }

        protected override void SetData()
        {
            OnTabChange();

            // The badge on the location page button shows how many treasures the player currently
            // has.
            Badge(UI.goPageButton.GetChild("redDotPos"), () =>
            {
                return Data.Inst.Treasures.Count;
            });
        }

        private void OnTabChange()
        {
            string tabType = UI.tabType.selectedPage;

            // 还原提示
            UI.noFragmentTip.visible = false;
            UI.notFindTip.visible = false;

            // 碎片
            if (tabType.Equals("fragment"))
            {
                // The list is reused across tab switches, and cleared first so treasures are not
                // added twice.
                if (_tempTreasures == null)
                {
                    _tempTreasures = new List<config.Treasure>();
                }
                else
                {
                    _tempTreasures.Clear();
                }

                // 拿到所有的宝藏
                foreach (config.Treasure temp in Config.Inst.TreasureHash.Dict.Values)
                {
                    _tempTreasures.Add(temp);
                }

                // 按id顺序排列
                _tempTreasures.Sort((a, b) =>
                {
                    // Sorting by id keeps fragment rows in a stable order.
                    return string.Compare(a.Id, b.Id);
                });

                int count = _tempTreasures.Count;
                UI.fragmentList.numItems = count;
                UI.noFragmentTip.visible = count == 0;
            }
            // 坐标
            else if (tabType.Equals("location"))
            {
                int count = Data.Inst.Treasures.Count;
                UI.locationList.numItems = count;
                UI.notFindTip.visible = count == 0;

                int totalTreasureQueues = WarehouseCommon.Inst.TotalTreasureQueues();
                // Shows current treasures against the queue limit, e.g. 2 treasures with 3 queues
                // reads as 2 of 3.
                UIUitls.Set(UI.queueCount, LocaleText(LocaleKey.Treasure_queue, GameUtils.FormatNumber(count), GameUtils.FormatNumber(totalTreasureQueues))); 

                // Runs after numItems is set, sending any ids that rendered rows have queued.
                GetTreasureDetails();
            }
        }

        private void GetTreasureDetails()
        {
            if (_treasureIdRequests.Count > 0)
            {
                GetTreasureDetailReq req = new GetTreasureDetailReq();
                foreach(int treasureId in _treasureIdRequests)
                {
                    req.treasureId.Add(treasureId);
                }
                // Cleared before the request is sent, so ids rendered later go into the next
                // batch.
                _treasureIdRequests.Clear();
                
                HandleProcess(MsgId.ID_GET_TREASURE_DETAIL, ProtoUtils.ToArray(req), (pbByteArray) =>
                {
                    GetTreasureDetailResp resp = ProtoUtils.ParseFrom<GetTreasureDetailResp>(pbByteArray);

                    if (resp.code == RetCode.SUCCESS)
                    {
                        foreach (TreasureDetail treasureDetail in resp.treasureDetails)
                        {
                            _treasureDetailDict[treasureDetail.treasureId] = treasureDetail;
                        }
                        SetTreasureDetails();
                    }
                    else
                    {
                        ReportNetError(resp.code);
                    }
                });
            }
        }

        public void SetTreasureDetails()
        {
            GObject[] children = UI.locationList.GetChildren();
            foreach (GObject child in children)
            {
                UILocationItem item = (UILocationItem)child;
                TreasureDetail treasureDetail;
                // Rows with no stored detail are skipped and keep what they had.
                _treasureDetailDict.TryGetValue(item.treasureId, out treasureDetail);
                if(treasureDetail != null)
                {
                    item.SetTreasureDetail(treasureDetail);
                }
            }
        }

        private void SetTreasureLogs()
        {
            if (popupObj != null)
            {
                popupObj.Init();
            }
        }

        public override void TimeProgress()
        {
            GObject[] children = UI.locationList.GetChildren();
            foreach (GObject child in children)
            {
                UILocationItem item = (UILocationItem)child;
                item.TimeProgress();
            }
        }

        /// <summary>
        /// Troop updates only refresh each row's own digging troops, without a new detail request.
        /// </summary>
        private void SetMyDiggingTroops()
        {
            GObject[] children = UI.locationList.GetChildren();
            foreach (GObject child in children)
            {
                UILocationItem item = (UILocationItem)child;
                item.SetMyDigTroops();
            }
        }

        public void ShowFinger()
        {
            Finger(UI, UI.goPageButton, Direct.UP);
            // Every call adds another click handler that clears the finger.
            UI.goPageButton.onClick.Add(() =>
            {
                ClearFinger();
            });
        }

        public override void OnClose()
        {
            // The popup is disposed after the base close and the field cleared so it cannot be
            // refreshed later.
            base.OnClose();

            if (popupObj != null)
            {
                popupObj.Dispose();
                popupObj = null;
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.BUILDINGS, DataType.TREASURE_FRAGMENTS, DataType.TREASURES, DataType.TREASURE_LOGS, DataType.TROOPSS };
        }

        protected override void HandleDataChange(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.TREASURE_LOGS:
                    RegisterDataHandler(SetTreasureLogs);
                    break;
                case DataType.TROOPSS:
                    RegisterDataHandler(SetMyDiggingTroops);
                    break;
                default:
                    // Buildings, fragments and treasures redraw through SetData, which re-runs the
                    // active tab.
                    RegisterDataHandler(SetData);
                    break;
            }
        }
    }
}
