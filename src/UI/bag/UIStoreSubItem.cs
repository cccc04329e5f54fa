/*
 * Shows one store entry: the goods icon, the currency icon and the price, and keeps the config
 * entry in configData for the click handler in UIStoreItem. Diamond shop entries are priced in
 * diamonds and show a discount badge when discounted, while union shop entries are priced in union
 * coins.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using config;
using manager;
using nornera.proto;

namespace UI.bag
{
    public class UIStoreSubItem : GButton
    {
        public string sid;
        public string gid;
        /// <summary>
        /// Holds either a Shop or a UnionShop, depending on which init ran last, so readers must
        /// check its type.
        /// </summary>
        public object configData;

        public GLabel goodsIcon;
        public GImage selectFlag;
        public GLabel needIcon;
        public GTextField needNumLabel;
        public GTextField discountLabel;
        public GGroup discountGp;

        public const string URL = "ui://q1hqho3rkjxjk";

        public UIStoreSubItem() {}

        public void InitDiamondShop(Shop cfgShop) {
            configData = cfgShop;
            sid = cfgShop.Id;
            gid = cfgShop.GoodsId;
            (this.goodsIcon as UIGoodsIcon).InitWithGid(gid);
            (this.needIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.DiamondId);
            UIUitls.Set(this.needNumLabel, cfgShop.Price);
            // The badge appears only when the original price is higher. Example: Price 80 and
            // OriPrice 100 give 0.8, which is passed as 80 to FormatDiscount. The 1f factor keeps
            // the division in floating point.
            if (cfgShop.OriPrice > cfgShop.Price)
            {
                this.discountGp.visible = true;
                var discount = cfgShop.Price * 1f / cfgShop.OriPrice;
                UIUitls.Set(this.discountLabel, GameUtils.FormatDiscount(discount * 100));

                // Color is a value type, so the stroke color is read, changed to half transparency
                // and written back.
                Color tempColor = this.discountLabel.strokeColor;
                tempColor.a = 0.5f;
                this.discountLabel.strokeColor = tempColor;
            }
            else
            {
                this.discountGp.visible = false;
            }
        }

        public void InitUnionShop(UnionShop cfgUnionShop) {
            configData = cfgUnionShop;
            sid = cfgUnionShop.Id;
            gid = cfgUnionShop.GoodsId;
            (this.goodsIcon as UIGoodsIcon).InitWithGid(gid);
            (this.needIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.UnionCoinsId);
            UIUitls.Set(this.needNumLabel, cfgUnionShop.Price);
        }

        public static UIStoreSubItem CreateInstance()
        {
            manager.UIManager.Inst.AddPackage(typeof(UIStoreSubItem).Namespace);
            return (UIStoreSubItem)UIPackage.CreateObject("bag", "StoreSubItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by position (0 to 3, 6 and 7), so the StoreSubItem layout must
            // keep this order; children 4 and 5 are not bound here.
            this.goodsIcon = (GLabel)this.GetChildAt(0);
            this.selectFlag = (GImage)this.GetChildAt(1);
            this.needIcon = (GLabel)this.GetChildAt(2);
            this.needNumLabel = (GTextField)this.GetChildAt(3);
            this.discountLabel = (GTextField)this.GetChildAt(6);
            this.discountGp = (GGroup)this.GetChildAt(7);
        }
    }
}
