/*
 * Collapsible list of the player's troop queues. InitTroops stores the troop list, sets up the
 * list renderer and the expand and shrink buttons once, then expands the list and refreshes the
 * timers. In the render pass started by InitTroops, each row looks up a map element by its other
 * coordinate in mapElementDict. Reinforcing troops with no element found have that coordinate
 * added to xyRequests. AfterElementRequest later refills the dictionary from a map elements
 * response and pushes the elements into the rows, and TimeProgress advances rows that tick.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using manager;
using nornera.proto;
using UnityEngine;

namespace UI.main {
    public class UITroopsQueueExtend : GComponent {
        public Controller isExtend;
        public GList troopsQueueList;
        public GButton shrinkButton;
        public GButton extendButton;
        public const string URL = "ui://cw6b9otjj0si9a";

        public static UITroopsQueueExtend CreateInstance() {
            UIManager.Inst.AddPackage(typeof(UITroopsQueueExtend).Namespace);
            return (UITroopsQueueExtend)UIPackage.CreateObject("main", "TroopsQueueExtend");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);

            isExtend = GetControllerAt(0);
            troopsQueueList = (GList)GetChildAt(1);
            shrinkButton = (GButton)GetChildAt(2);
            extendButton = (GButton)GetChildAt(3);
        }

        /// <summary>
        /// Selects controller page "true" or "false". Expanding sizes the list at 40 per row plus
        /// gaps: 3 rows with a lineGap of 4 give 128, and zero rows would give -lineGap, which is
        /// clamped to 0. Collapsing removes all rows.
        /// </summary>
        bool Extend {
            set {
                isExtend.selectedPage = value.ToString().ToLower();
                if (value) {
                    int num = troopsDataList.Count;
                    troopsQueueList.numItems = num;
                    troopsQueueList.height = Mathf.Max(0, num * 40 + (num - 1) * troopsQueueList.lineGap);
                } else {
                    troopsQueueList.numItems = 0;
                }
            }
        }

        List<Troops> troopsDataList;
        public HashSet<int> xyRequests;
        Dictionary<int, object> mapElementDict;
        bool _inited = false;
        /// <summary>
        /// False only during the render pass started by InitTroops, so rows rebuilt by the expand
        /// or shrink buttons skip the element lookup.
        /// </summary>
        bool _isClickTrigger = false;

        public void InitTroops(List<Troops> troopsDataList) {
            this.troopsDataList = troopsDataList;
            _isClickTrigger = false;
            // Handlers and collections are created only once; later calls just swap the data and
            // re-expand.
            if (!_inited) {
                xyRequests = new HashSet<int>();
                mapElementDict = new Dictionary<int, object>();
                UIUitls.SetList(troopsQueueList, delegate(int index, GObject item) {
                    UITroopQueueItem uiItem = (UITroopQueueItem)item;
                    Troops troopsData = this.troopsDataList[index];
                    uiItem.InitWithTroops(troopsData);
                    //第一次加载，从initWorldElements中查询，不存在,则发请求
                    if (!_isClickTrigger) {
                        int xy = TroopsCommon.Inst.FindMyTroopsOtherXy(troopsData);
                        object element;
                        mapElementDict.TryGetValue(xy, out element);
                        if (element != null) {
                            uiItem.SetElementInfo(element);
                        } else {
                            //创建据点没有noElement
                            if (!uiItem.taskIconKeepInit && troopsData.task == Troops.TroopTask.TASK_REINFORCE) {
                                xyRequests.Add(xy);
                            }
                        }
                    }
                });
                extendButton.onClick.Set(delegate(EventContext context) {
                    if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) {
                        return;
                    }
                    _isClickTrigger = true;
                    Extend = true;
                });
                shrinkButton.onClick.Set(delegate(EventContext context) {
                    if (UICommon.Inst.MultiTouchCheck(context.inputEvent)) {
                        return;
                    }
                    _isClickTrigger = true;
                    Extend = false;
                });
            }
            // Setting Extend rebuilds the rows while _isClickTrigger is still false.
            Extend = true;
            _isClickTrigger = true;
            TimeProgress();
            _inited = true;
        }

        public void AfterElementRequest(GetPureMapElementsResp resp) {
            // Both caches are cleared before filling. A response without union castles leaves the
            // rows untouched.
            mapElementDict.Clear();
            xyRequests.Clear();
            if (resp.worldUnionCastles != null && resp.worldUnionCastles.Count > 0) {
                foreach (var castle in resp.worldUnionCastles) {
                    mapElementDict[castle.xy] = (object)castle;
                }
                SetTroopsElementInfo();
            }
        }

        public void SetTroopsElementInfo() {
            // Only rows whose coordinate has a cached element are updated.
            GObject[] items = troopsQueueList.GetChildren();
            foreach (GObject item in items) {
                UITroopQueueItem uiItem = (UITroopQueueItem)item;
                int xy = TroopsCommon.Inst.FindMyTroopsOtherXy(uiItem.troopsQueue);
                object element;
                mapElementDict.TryGetValue(xy, out element);
                if (element != null) {
                    uiItem.SetElementInfo(element);
                }
            }
        }

        public void TimeProgress() {
            GObject[] items = troopsQueueList.GetChildren();
            foreach (GObject item in items) {
                UITroopQueueItem uiItem = (UITroopQueueItem)item;
                if (uiItem != null && uiItem.isTimeTick) {
                    uiItem.QueueProgress();
                }
            }
        }
    }
}
