/*
 * Quick-buy panel variant for a fixed set of box goods. It shows a target item with an
 * owned-versus-needed label and lists each box that is owned or has any shop offer. BeforeData
 * reads the target, need and box ids from the view parameters. SetData rebuilds the box rows,
 * rebinds the list and refreshes the target label, and it listens only to goods changes.
 */
using nornera;
using System.Collections.Generic;

namespace UI.components
{
    /// <summary>
    /// One list row: an owned box is rendered as goods, otherwise the row uses its shop offer.
    /// </summary>
    class _BoxData
    {
        public bool isOwn;
        public string boxId;
        public string shopId;

        public _BoxData(string boxId, bool isOwn, string shopId)
        {
            this.isOwn = isOwn;
            this.shopId = shopId;
            this.boxId = boxId;
        }
    }

    public class TreasureBoxBuyView : BaseView<UIQuickBuy>
    {
        private List<_BoxData> _boxList;
        private long _targetNeedCount;
        private string _targetId;


        private string[] _boxes;

        public TreasureBoxBuyView() { }

        protected override UIQuickBuy InitUI()
        {
            return UIQuickBuy.CreateInstance();
        }

        protected override void BeforeData()
        {
            _targetId = ViewParam.GetString("targetGid");
            _targetNeedCount = ViewParam.GetLong("needNumber");
            // Box goods ids supplied by the caller; their order is the list order.
            _boxes = (string[])ViewParam.GetObject("boxes");
        }

        protected override void SetData()
        {
            _boxList = new List<_BoxData>();

            // A box is kept if it is owned or has any shop item. An owned box still records its
            // shop id, but rendering prefers the owned form.
            foreach (string gid in _boxes)
            {
                bool isOwn = BagCommon.Inst.GoodsIsOwned(gid);
                config.Shop shop = BagCommon.Inst.GetAnyShopItemByGid(gid);
                string sid = shop == null ? null : shop.Id;
                if (isOwn || sid != null)
                {
                    _boxList.Add(new _BoxData(gid, isOwn, sid));
                }
            }

            // The renderer is rebound on every SetData, before numItems triggers rendering.
            UIUitls.SetList(UI.goodsList, RenderGoodsListItem, null, false);
            UI.goodsList.numItems = _boxList.Count;

            _SetTarget(_targetId);
        }

        /// <summary>
        /// Uses the same label rules as the quick-buy view, but the lack is only used for coloring
        /// and is not passed to the rows.
        /// </summary>
        private void _SetTarget(string thingId)
        {
            (UI.goodsIcon as UIThingIcon).InitWithTid(thingId);
            long ownNumber = UICommon.Inst.GetThingOwnNumber(thingId);
            string ownNumberStr = GameUtils.FormatThousandNumber(ownNumber);
            string needNumberStr = GameUtils.FormatThousandNumber(_targetNeedCount);
            if (_targetNeedCount > 0)
            {
                long lackNumber = _targetNeedCount - ownNumber;
                if (lackNumber > 0)
                {
                    UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#df2500]{0}[/color]/{1}", ownNumberStr, needNumberStr));
                }
                else
                {
                    UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#64503a]{0}/{1}[/color]", ownNumberStr, needNumberStr));
                }
            }
            else
            {
                UIUitls.Set(UI.goodsNeedLabel, GameUtils.FormatStr("[color=#64503a]{0}[/color]", ownNumberStr));
            }
        }

        protected override DataType[] DataInterests()
        {
            return new DataType[] { DataType.GOODSS };
        }

        private void RenderGoodsListItem(int index, FairyGUI.GObject obj)
        {
            UICommonGoodsItem item = (UICommonGoodsItem)obj;
            _BoxData data = _boxList[index];

            if (data.isOwn)
            {
                // Rows get lack 0 and no-need, so the boxes show no per-item requirement.
                item.InitWithGoods(data.boxId, 0, false);
            }
            else if (data.shopId != null)
            {
                item.InitWithShop(data.shopId, 0, false);
            }
        }
    }
}
