/*
 * Renders one row of the store grid for either the diamond shop or the union shop, filling each
 * child of its sub-list from the shop list starting at startIndex. Both init methods follow the
 * same flow: record the row range, set the renderer and click handler, set the item count, then
 * restore the saved selection. A click clears every selection in the open BagStoreView and marks
 * the clicked child. It then reports the child's config entry, row start and child index, tagged
 * DIAMOND or UNION so the view knows which shop the entry came from.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using FairyGUI.Utils;
using config;
using manager;

namespace UI.bag
{
    public class UIStoreItem : GComponent
    {
        public string sid;
        public string gid;
        public int StartIndex;
        private int Len;
        public GList subList;

        public const string URL = "ui://q1hqho3r71zp4";

        public UIStoreItem () {}

        public void InitWithDiamondShop (List<Shop> shopList, int startIndex, int len, SelectPosition listSelectPos) {
            Len = len;
            StartIndex = startIndex;

            UIUitls.SetList(subList, delegate(int index, GObject obj) {
                UIStoreSubItem storeItem = (UIStoreSubItem)obj;
                // Child index plus startIndex picks the shop entry, so startIndex + len must not
                // exceed the list length.
                Shop shop = shopList[startIndex + index];
                storeItem.InitDiamondShop(shop);
            }, delegate(EventContext context) {
                var bagStoreView = UIManager.Inst.GetOpenedView<BagStoreView>();
                if (bagStoreView != null)
                {
                    bagStoreView.ClearSelection();
                    UIStoreSubItem storeItem = context.data as UIStoreSubItem;
                    storeItem.selected = true;
                    storeItem.selectFlag.visible = true;
                    bagStoreView.UpdateSelectInfo(storeItem.configData, startIndex, subList.GetChildIndex(storeItem), HASH_TYPE.DIAMOND);
                }
            });

            // Setting numItems renders the children; SetSelected must follow it so the children it
            // clicks or clears exist.
            subList.numItems = len;

            SetSelected(listSelectPos);
        }

        public void InitWithUnionShop (List<UnionShop> unionShopList, int startIndex, int len, SelectPosition listSelectPos) {
            Len = len;
            StartIndex = startIndex;

            UIUitls.SetList(subList, delegate(int index, GObject obj) {
                UIStoreSubItem storeItem = (UIStoreSubItem)obj;
                UnionShop unionShop = unionShopList[startIndex + index];
                storeItem.InitUnionShop(unionShop);
            }, delegate(EventContext context) {
                var bagStoreView = UIManager.Inst.GetOpenedView<BagStoreView>();
                if (bagStoreView != null)
                {
                    bagStoreView.ClearSelection();
                    UIStoreSubItem storeItem = context.data as UIStoreSubItem;
                    storeItem.selected = true;
                    storeItem.selectFlag.visible = true;
                    bagStoreView.UpdateSelectInfo(storeItem.configData, startIndex, subList.GetChildIndex(storeItem), HASH_TYPE.UNION);
                }
            });

            subList.numItems = len;

            SetSelected(listSelectPos);
        }

        /// <summary>
        /// Only the row whose start index matches the saved position re-selects its saved child,
        /// and every other row clears its highlights, so at most one selection survives a refresh.
        /// </summary>
        private void SetSelected (SelectPosition listSelectPos)
        {
            if (StartIndex != listSelectPos.startIndex)
            {
                ClearSelection();
            }
            else
            {
                ItemInitCall(listSelectPos.subIndex);
            }
        }

        /// <summary>
        /// Selection is restored by invoking the child's click handler, which refreshes the
        /// BagStoreView detail too; an index outside 0..Len-1 is ignored.
        /// </summary>
        public void ItemInitCall(int childIndex = 0)
        {
            if (childIndex >= 0 && childIndex < Len)
                subList.GetChildAt(childIndex).onClick.Call();
        }

        public void ClearSelection()
        {
            var tempArr = subList.GetChildren();
            for (var i = 0; i < tempArr.Length; i++)
            {
                UIStoreSubItem storeItem = tempArr[i] as UIStoreSubItem;
                storeItem.selected = false;
                storeItem.selectFlag.visible = false;
            }
        }

        public static UIStoreItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIStoreItem).Namespace);
            return (UIStoreItem)UIPackage.CreateObject("bag", "StoreItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // subList is bound by position and must remain the second child of the StoreItem
            // layout.
            this.subList = (GList)this.GetChildAt(1);
        }
    }
}
