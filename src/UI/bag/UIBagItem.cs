/*
 * Renders one row of the bag grid: a sub-list whose children show goodsList entries starting at
 * startIndex, each with an icon and a thousands-formatted count. Clicking a child clears every
 * selection in the open BagStoreView, marks that child and reports its goods, row start and child
 * index as a bag selection. After rendering, the saved SelectPosition decides whether this row
 * re-selects a child or clears its own highlights.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using FairyGUI.Utils;
using manager;
using nornera.proto;

namespace UI.bag
{
    public class UIBagItem : GComponent
    {
        private int Len;
        public int StartIndex;
        public GList subList;
        public const string URL = "ui://q1hqho3r71zp3";

        public UIBagItem () {}

        public void InitWithBag (List<Goods> goodsList, int startIndex, int len, SelectPosition listSelectPos) {
            Len = len;
            StartIndex = startIndex;

            UIUitls.SetList(subList, delegate(int index, GObject obj) {
                UIBagSubItem bagItem = (UIBagSubItem)obj;
                Goods goods = goodsList[startIndex + index];
                bagItem.data = goods;
                (bagItem.goodsIcon as UIGoodsIcon).InitWithGid(goods.gid);
                bagItem.title = "x" + GameUtils.FormatThousandNumber(goods.number);
            }, delegate(EventContext context) {
                var bagStoreView = UIManager.Inst.GetOpenedView<BagStoreView>();
                if (bagStoreView != null)
                {
                    bagStoreView.ClearSelection();
                    UIBagSubItem bagItem = context.data as UIBagSubItem;
                    bagItem.selected = true;
                    bagItem.selectFlag.visible = true;
                    bagStoreView.UpdateSelectInfo(bagItem.data, startIndex, subList.GetChildIndex(bagItem), HASH_TYPE.BAG);
                }
            });

            // Setting numItems creates and renders the children, so the selection restore below
            // must come after it.
            subList.numItems = len;

            if (startIndex != listSelectPos.startIndex)
            {
                ClearSelection();
            }
            else
            {
                ItemInitCall(listSelectPos.subIndex);
            }
        }

        /// <summary>
        /// Re-selects by firing the child's click handler, which also refreshes the BagStoreView
        /// info; an index outside 0..Len-1 does nothing.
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
                UIBagSubItem bagItem = tempArr[i] as UIBagSubItem;
                bagItem.selected = false;
                bagItem.selectFlag.visible = false;
            }
        }

        public static UIBagItem CreateInstance()
        {
            // The package for this namespace is registered before the "bag"/"BagItem" object is
            // created from it.
            manager.UIManager.Inst.AddPackage(typeof(UIBagItem).Namespace);
            return (UIBagItem)UIPackage.CreateObject("bag", "BagItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // subList is bound by position, so it must stay the second child in the package
            // layout.
            this.subList = (GList)this.GetChildAt(1);
        }
    }
}
