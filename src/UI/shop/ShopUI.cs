/*
 * Shows a scrollable shop list built from the role's cached shop data and brings it in line with
 * the stores the server returns. BeforeData sets up the list, may pick a group to scroll to from a
 * purchase key, builds rows from the cached data, then requests the stores. When the reply has
 * code 0, it merges that reply into the cache and rebuilds the rows if any entry was added or
 * removed. _dataList is shared by row building, ItemProvider and the item renderer: a ShopData
 * becomes a single item row, and a List<ShopData> becomes a CommonShop tile holding up to six
 * normal-group entries. TimeProgress ticks the shop items and drives a finger hint that is shown
 * once and hidden by scrolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI.guide;
using UI.role;
using UnityEngine;
using manager;
using config;
using nornera.proto;
using FairyGUI;

namespace UI.shop
{
    public class ShopView : BaseView<UIShop>
    {
        /// <summary>
        /// Holds ShopData and List&lt;ShopData&gt; entries, and each index is one list row, so
        /// ItemProvider and the renderer must read the same type at the same index.
        /// </summary>
        private ArrayList _dataList = new ArrayList();

        public ShopView() { }

        protected override UIShop InitUI()
        {
            return UIShop.CreateInstance();
        }

        protected override void BeforeData()
        {
            UI.finger.x = 1100f;
            UI.shopList.scrollItemToViewOnClick = false;
            UI.shopList.itemProvider = ItemProvider;
            // scrollToGroup is set before _initData, so the first build can already scroll to the
            // group.
            if (ViewParam.GetString("purchaseKey") != null)
            {
                _setScrollToGroup(ViewParam.GetString("purchaseKey"));
            }
            // Rows are built from cached data at once, so the list is filled before the reply
            // arrives.
            _initData();
            LoadStoresReq req = new LoadStoresReq();

            HandleProcess(MsgId.ID_LOAD_STORES, ProtoUtils.ToArray(req), delegate (byte[] pbByteArray)
            {
                LoadStoresResp resp = ProtoUtils.ParseFrom<LoadStoresResp>(pbByteArray);
                // Any nonzero code leaves the cached data and the rows as they are.
                if ((int)resp.code == 0)
                {
                    if (_compareStorelistAndSet(resp.stores))
                    {
                        _initData();
                    }
                }
            });

        }

        /// <summary>
        /// Takes the first config group, in key order, that has a purchase with this key; if none
        /// matches, scrollToGroup is left unchanged.
        /// </summary>
        private void _setScrollToGroup(String purchaseKey)
        {
            foreach (String groupId in config.Config.Inst.PurchaseHashList.Keys())
            {
                List<Purchase> purchaseConList = config.Config.Inst.PurchaseHashList[groupId].Array;
                foreach (Purchase one in purchaseConList)
                {
                    if (one.PurchaseKey.Equals(purchaseKey))
                    {
                        scrollToGroup = groupId;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Group id that each rebuild scrolls to; null or empty means no scrolling.
        /// </summary>
        private string scrollToGroup;

        protected override void SetData()
        {

        }

        protected override void Handle()
        {
            UI.shopList.scrollPane.onScroll.Add(() =>
            {
                if (!UI.finger.visible)
                {
                    return;
                }
                // The hint hides once the list scrolls past a tenth of the screen height, for
                // example past 108 pixels on a 1080-pixel screen.
                if (UI.shopList.scrollPane.scrollingPosY > Screen.height * 0.1f)
                {
                    UI.fingerTra.Stop();
                    UI.finger.visible = false;
                }
            });
        }
        /// <summary>
        /// Static, so the hint shows at most once for all ShopView instances, while fingerTimePass
        /// counts per instance.
        /// </summary>
        static bool tiped = false;
        private const int TIP_TIME = 4;
        int fingerTimePass = 0;
        /// <summary>
        /// Counts one tick each time it runs while the finger is hidden, and shows the hint on the
        /// fifth tick, once the count passes 4.
        /// </summary>
        private void _checkFingerTip()
        {
            if (!tiped)
            {
                if (!UI.finger.visible)
                {
                    fingerTimePass += 1;
                    if (fingerTimePass > TIP_TIME)
                    {
                        tiped = true;
                        UI.finger.visible = true;
                        UI.fingerTra.Play();
                    }
                }
            }
        }

        public override void TimeProgress()
        {
            _checkFingerTip();
            // Only UIShopItem children get ticked; CommonShop tiles are skipped.
            foreach (var item in UI.shopList.GetChildren())
            {
                if (item is UIShopItem)
                {
                    ((UIShopItem)item).TimeProgress();
                }
            }
        }


        /// <summary>
        /// Matches cached entries to server stores by purchase key: matches are updated in place,
        /// keys missing from the reply are removed, and new keys are inserted. It returns true only
        /// when something was added or removed, so an update alone causes no rebuild.
        /// </summary>
        private bool _compareStorelistAndSet(List<Store> respList)
        {
            List<Store> addList = new List<Store>();
            List<ShopData> removeList = new List<ShopData>();
            Dictionary<String, Store> respDic = new Dictionary<string, Store>();
            Dictionary<String, bool> mineHas = new Dictionary<string, bool>();
            foreach (Store one in respList)
            {
                // If the reply has a key more than once, the first store with that key is the one
                // used for updates.
                if (!respDic.ContainsKey(one.purchaseKey))
                {
                    respDic.Add(one.purchaseKey, one);
                }
            }
            foreach (ShopData one in RoleCommon.Inst.ShopDataList)
            {
                if (!mineHas.ContainsKey(one.PurchaseKey))
                {
                    mineHas.Add(one.PurchaseKey, true);
                }
            }
            foreach (ShopData one in RoleCommon.Inst.ShopDataList)
            {
                if (respDic.ContainsKey(one.PurchaseKey))
                {
                    one.UpdateValue(respDic[one.PurchaseKey]);
                }
                else
                {
                    removeList.Add(one);
                }
            }
            foreach (Store one in respList)
            {
                if (!mineHas.ContainsKey(one.purchaseKey))
                {
                    addList.Add(one);
                }
            }
            // Entries are removed after the loop, because changing a List during foreach throws.
            foreach (var one in removeList)
            {
                RoleCommon.Inst.ShopDataList.Remove(one);
            }

            foreach (var one in addList)
            {
                // Each new store goes to index 0, so new stores A then B end up as B, A at the
                // front.
                RoleCommon.Inst.ShopDataList.Insert(0, new ShopData(one));
            }
            RoleCommon.Inst.ShopDataList = RoleCommon.Inst.ShopDataList;
            return addList.Count > 0 || removeList.Count > 0;
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.NONE;
        }

        /// <summary>
        /// Static, so a shop item can start a purchase without a reference to the view.
        /// </summary>
        public static void PurchaseItem(Purchase item)
        {
            PurchaseManager.Inst.Purchase(item);
        }
        /// <summary>
        /// Runs only if the item's row is visible, and then drops each top-level ShopData flagged
        /// NeedRemove. Entries inside grouped rows are not checked. Resetting numItems makes the
        /// virtual list render again.
        /// </summary>
        public void OneItemTimeout(UIShopItem item)
        {

            GObject g = UI.shopList.GetVisibleChild(item.name);
            if (g != null)
            {
                List<ShopData> thisList = new List<ShopData>();
                foreach (var one in _dataList)
                {
                    if ((one is ShopData) && ((ShopData)one).NeedRemove)
                    {
                        thisList.Add((ShopData)one);
                    }
                }
                foreach (var one in thisList)
                {
                    _dataList.Remove(one);
                }
                UI.shopList.numItems = _dataList.Count;
            }

        }
        /// <summary>
        /// Each entry outside the normal group becomes its own row. Normal-group entries are packed
        /// into rows of six, and leftovers form a last row, so 14 normal entries become rows of 6,
        /// 6 and 2. A full group of six is placed at the point where its sixth entry is met.
        /// </summary>
        private void _initData()
        {
            if (RoleCommon.Inst.ShopDataList == null)
            {
                return;
            }
            _dataList = new ArrayList();
            List<ShopData> normalList = new List<ShopData>();
            foreach (ShopData one in RoleCommon.Inst.ShopDataList)
            {
                if (!one.GroupId.Equals(Config.Inst.PurchaseGroupIds.NormalId))
                {
                    _dataList.Add(one);
                    continue;
                }
                normalList.Add(one);
                if (normalList.Count == 6)
                {
                    _dataList.Add(normalList);
                    normalList = new List<ShopData>();
                }
            }
            if (normalList.Count!=0)
            {
                _dataList.Add(normalList);
            }
            UI.shopList.SetVirtual();
            // The renderer checks the type of the created object, which ItemProvider picked from
            // the same index.
            UI.shopList.itemRenderer = (index, obj) =>
            {
                var item = obj as UIShopItem;
                if (item != null)
                {
                    item.InitData((ShopData)_dataList[index]);
                }
                else
                {
                    var item2 = obj as UICommonShop;
                    item2.InitData((List<ShopData>)_dataList[index]);
                }
            };
            UI.shopList.numItems = _dataList.Count;

            if (!string.IsNullOrEmpty(scrollToGroup))
            {
                // Stops at the first single row whose group matches, or at the first grouped row,
                // whichever comes first; a grouped row ends the search even when the group does
                // not match.
                for (var i = 0; i < _dataList.Count; i++)
                {
                    if (_dataList[i] is ShopData)
                    {
                        if (scrollToGroup.Equals(((ShopData)_dataList[i]).GroupId))
                        {
                            UI.shopList.ScrollToView(i);
                            break;
                        }
                    }
                    else if (_dataList[i] is List<ShopData>)
                    {
                        UI.shopList.ScrollToView(i);
                        break;
                    }
                }
            }
            // Lines the finger up with the description of the first child when that child is a
            // UIShopItem; otherwise the finger keeps its previous x, set to 1100 in BeforeData.
            if (UI.shopList.numItems > 0)
            {
                UIShopItem fingerItem = UI.shopList.GetChildAt(0) as UIShopItem;
                if (fingerItem != null)
                {
                    var point = UI.shopList.TransformPoint(fingerItem.desc.position, UI);
                    UI.finger.x = point.x;
                }
            }
        }
        /// <summary>
        /// A single ShopData gets the list's default item; a grouped row gets the shop package's
        /// CommonShop component.
        /// </summary>
        private string ItemProvider(int index)
        {
            var obj = _dataList[index];

            if (obj is ShopData)
            {
                return UI.shopList.defaultItem;
            }
            return UIPackage.GetItemURL("shop", "CommonShop");
        }

    }

    /// <summary>
    /// Pairs a tid string with a count.
    /// </summary>
    public class IDAndValue{
        public string tid;
        public int count;

        public IDAndValue(string tid,int count)
        {
            this.tid = tid;
            this.count = count;
        }
    }


}
