/*
 * Shows the union's barbarian goods fields as a staggered grid. Every slot gets an item, whether
 * it is unlocked or holds goods. Each item's x and y depend on index % 4, and it then plays an
 * intro animation with a random timing value. Timer ticks are forwarded to each item.
 */
using data;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UI.union
{
    public class BarbarianGoodsView : BaseView<UIBarbarianGoods>
    {
        /// <summary>
        /// Y position for each value of index % 4, so each of the four positions gets its own
        /// height.
        /// </summary>
        float[] offsetY = new float[] { 140, 2, 160, 15 };

        /// <summary>
        /// x of each item right after its second-column shift was applied.
        /// </summary>
        Dictionary<GObject, float> shiftedX = new Dictionary<GObject, float>();

        protected override UIBarbarianGoods InitUI()
        {
            return UIBarbarianGoods.CreateInstance();
        }

        public override BackgroundOption Background()
        {
            return BackgroundOption.DIAMOND;
        }
       

        protected override void Handle()
        {
            UI.detailButton.onClick.Set(() =>
            {
                Popup( PopupKey.BarbarianGood_tips, UI.detailButton);
            });
        }

        protected override void BeforeData()
        {
            UI.backImg.icon = UIUitls.LoadJpg("union", "back_barbarian");

            UIUitls.SetList(UI.goodsFieldList, RenderBarbarianListItem, context => { }, false);
            
           
        }

        protected override void SetData()
        {
            // The item count is the larger of unlocked fields and stored goods. For example, 6
            // unlocked, 3 goods and 4 columns give 6 items on CeilToInt(6/4) = 2 lines.
            var unlockNum = UnionCommon.Inst.GetBarbarianGoodsFieldNumber();
            var num = Mathf.Max(unlockNum, Data.Inst.BarbarianGoodss.Count);
            UI.goodsFieldList.lineCount = Mathf.CeilToInt(1f * num / UI.goodsFieldList.columnCount);
            UI.goodsFieldList.numItems = num;
        }

        private void RenderBarbarianListItem(int index, FairyGUI.GObject obj)
        {
            UIBarbarianGoodsItem Item = (UIBarbarianGoodsItem)obj;
            // Hidden while being repositioned, and shown again just before the animation starts.
            Item.visible = false;
            int id = 0;
            // Slots past the stored goods get id 0.
            if(index < Data.Inst.BarbarianGoodss.Count)
            {
                id = Data.Inst.BarbarianGoodss[index].id;
            }
            Item.InitWithData(index, id);
            // The second column is shifted right; a shift still in place from an earlier render
            // is taken back first so it does not build up.
            float lastX;
            if (shiftedX.TryGetValue(Item, out lastX) && Item.x == lastX)
            {
                Item.x -= 23;
            }
            shiftedX.Remove(Item);
            // Only index % 4 == 1 gets the 23-unit shift, and its resulting x is recorded so a
            // later render can undo it.
            if (index % 4 == 1)
            {
                Item.x += 23;
                shiftedX[Item] = Item.x;
            }
            Item.y = offsetY[index % 4];
            Item.visible = true;
            // A random value between 0.1 and 1.6 is passed to PlayAni so items do not share the
            // same timing.
            float ranTime = UnityEngine.Random.Range(0.1f, 1.6f);
            Item.PlayAni(Item.y, ranTime);
        }

        public override void TimeProgress()
        {
            var items = UI.goodsFieldList.GetChildren();
            foreach (var item in items)
            {
                UIBarbarianGoodsItem temItem = item as UIBarbarianGoodsItem;
                temItem.TimeProgress();
            }
        }
        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.BARBARIAN_GOODSS };
        }
    }
}
