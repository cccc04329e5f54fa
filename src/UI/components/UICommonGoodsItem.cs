/*
 * Shows one goods row (name, icon, description, owned count) and picks a button state from config
 * and the player's holdings: use, use all, batch use, buy, or buy-and-use. InitWithGoods starts
 * from a goods id and InitWithShop from a shop entry. Both store gid, goodsId, demand and
 * needGoodsNumber, which the click handlers read only when a button is pressed. Handlers are
 * attached with onClick.Set, so re-initialising the same item replaces them instead of stacking.
 * Use actions may first show a confirm text from ShowUseConfirm before a command is sent through
 * ControllerManager.
 */
using System;

using FairyGUI;

using UnityEngine;

using nornera.proto;
using manager;
using data;
using config;


using UI.main;


namespace UI.components
{
	public class UICommonGoodsItem : GLabel
	{
        public const string URL = "ui://p6z618ofpcw55v";

        /// <summary>
        /// 配置的物品id
        /// </summary>
        public string gid;
        /// <summary>
        /// 配置的商店id
        /// </summary>
        public string sid;

        /// <summary>
        /// 玩家拥有的该物品唯一id
        /// </summary>
        public int goodsId;

        /// <summary>
        /// 使用到该数量的该物品时停止使用, 与demand结合使用
        /// </summary>
        private long needGoodsNumber;

        /// <summary>
        /// 控制批量使用中使用次数计算(needValue/EffectValue)
        /// </summary>
        private bool demand;

        /// <summary>
        /// 每次使用多少个
        /// </summary>
        private int _eachUseNumber;

        public Controller stateControl;
        public GTextField ownLabel;
        public GTextField descLabel;
        public GButton useButton;
        public GButton buyUseButton;
        public GButton batchUseButton;
        public GButton buyButton;

        public UICommonGoodsItem()
        {
            
        }

        public void InitWithGoods(string _gid, long _needValue = 0, bool _demand = false)
        {
            gid = _gid;

            config.Goods gConfigData = Config.Inst.GoodsHash[gid];
            title = gConfigData.Name;
            (GetChild("icon") as UIGoodsIcon).InitWithGid(gid);
            UIUitls.Set(this.descLabel, gConfigData.Description);

            nornera.proto.Goods goodsData = Data.Inst.GoodsByGid(gid);
            // When the player owns none, goodsData is null and both goodsId and the owned count
            // fall back to 0.
            goodsId = goodsData == null ? 0 : goodsData.id;
            int ownGoodsNumber = goodsData == null ? 0 : goodsData.number;
            UIUitls.Set(this.ownLabel, Locale.Text(LocaleKey.Common_have, GameUtils.FormatNumber(ownGoodsNumber)));

            demand = _demand;
            // needGoodsNumber is only written when demand is true; otherwise it keeps whatever an
            // earlier Init on this item left there.
            if (demand)
            {
                // 如果物品有具体的使用值（比如10％的加成），则根据需求值来推算应该开启道具的个数
                int value = gConfigData.EffectValue ?? 0;
                if (value > 0)
                {
                    // Integer division drops the remainder: a need of 25 with EffectValue 10 gives
                    // 2 items.
                    needGoodsNumber = _needValue / value;
                }
                else
                {
                    needGoodsNumber = _needValue;
                }
            }

            // The default is one item per use on the "use" page. The branch below may raise the
            // count to everything owned, or switch to the "batchUse" page.
            _eachUseNumber = 1;
            this.stateControl.SetSelectedPage("use");

            if (BagCommon.Inst.GoodsIsDirectUse(gid))
            {
                // Batch handling needs more than one owned item; owning 0 or 1 keeps a single-use
                // button, with no buy fallback in this method.
                if (ownGoodsNumber > 1 && BagCommon.Inst.GoodsIsBatchUse(gid))
                {
                    if (BagCommon.Inst.GoodsCanUseAll(gConfigData))
                    {
                        // 使用全部
                        this._eachUseNumber = ownGoodsNumber;
                    }
                    else
                    {
                        // 批量使用
                        this.stateControl.SetSelectedPage("batchUse");
                    }
                }

                // The title is chosen after the page. "Use all" appears only when _eachUseNumber
                // was raised, and the font is 28 on "use" and 22 on "batchUse".
                this.useButton.title = this._eachUseNumber > 1 ? Locale.Text(LocaleKey.Common_useAll) : Locale.Text(LocaleKey.Common_use);
                this.useButton.titleFontSize = this.stateControl.selectedPage.Equals("use") ? 28 : 22;
            }
            else
            {
                // Goods that cannot be used directly show no button at all.
                this.stateControl.SetSelectedPage("none");
            }
            // Only the use handlers are attached here; the buy buttons keep any handlers set
            // earlier.
            OnGoodsBtnHandler();
        }

        public void InitWithShop(string _sid, long _needValue = 0, bool _demand = false)
        {
            sid = _sid;

            Shop sConfigData = Config.Inst.ShopHash[sid];
            gid = sConfigData.GoodsId;
            (GetChild("icon") as UIGoodsIcon).InitWithGid(gid);
            config.Goods gConfigData = Config.Inst.GoodsHash[gid];
            if (sConfigData.Number > 1)
            {
                title = gConfigData.Name + " x" + sConfigData.Number;
            }
            else
            {
                title = gConfigData.Name;
            }
            UIUitls.Set(this.descLabel, gConfigData.Description);

            nornera.proto.Goods goodsData = Data.Inst.GoodsByGid(gid);
            goodsId = goodsData == null ? 0 : goodsData.id;
            int ownGoodsNumber = goodsData == null ? 0 : goodsData.number;
            UIUitls.Set(this.ownLabel, Locale.Text(LocaleKey.Common_have, GameUtils.FormatNumber(ownGoodsNumber)));

            demand = _demand;
            if (demand)
            {
                // 如果物品有具体的使用值（比如10％的加成），则根据需求值来推算应该开启道具的个数
                int value = gConfigData.EffectValue ?? 0;
                if (value > 0)
                {
                    // The need is divided by the effect of one purchase, EffectValue times the
                    // shop Number: a need of 300 with EffectValue 10 and Number 5 gives 6
                    // purchases.
                    needGoodsNumber = _needValue / (value * sConfigData.Number);
                }
                else
                {
                    needGoodsNumber = _needValue / sConfigData.Number;
                }
            }

            _eachUseNumber = 1;
            this.stateControl.SetSelectedPage("use");

            if (BagCommon.Inst.GoodsIsDirectUse(gid))
            {
                // Unlike InitWithGoods, owning none switches to "buyUse" and shows the shop price
                // on that button.
                if (ownGoodsNumber > 0)
                {
                    if (ownGoodsNumber > 1 && BagCommon.Inst.GoodsIsBatchUse(gid))
                    {
						if (BagCommon.Inst.GoodsCanUseAll(gConfigData))
						{
							// 使用全部
							this._eachUseNumber = ownGoodsNumber;
						}
						else
						{
	                        // 批量使用
	                        this.stateControl.SetSelectedPage("batchUse");
	                    }
                    }
                        
                    this.useButton.title = this._eachUseNumber > 1 ? Locale.Text(LocaleKey.Common_useAll) : Locale.Text(LocaleKey.Common_use);
                    this.useButton.titleFontSize = this.stateControl.selectedPage.Equals("use") ? 28 : 22;
                }
                else
                {
                    this.stateControl.SetSelectedPage("buyUse");
                    GTextField label = (this.buyUseButton as GComponent).GetChild("label").asTextField;
                    UIUitls.Set(label, sConfigData.Price);
                }
            }
            else
            {
                // Goods that cannot be used directly can only be bought; the price goes on the buy
                // button's "label" child.
                this.stateControl.SetSelectedPage("buy");
                GTextField label = (this.buyButton as GComponent).GetChild("label").asTextField;
                UIUitls.Set(label, sConfigData.Price);
            }
            OnGoodsBtnHandler();
            OnShopBtnHandler();
        }

        private void OnGoodsBtnHandler()
        {
            // 直接使用
            this.useButton.onClick.Set(delegate()
            {
                // goodsId and _eachUseNumber are read when the button is clicked, so a later Init
                // changes what an existing button sends.
                Params p = new Params();
                p.Add("goodsId", goodsId);
                p.Add("number", this._eachUseNumber);
                Params _useParams = p;

                string _message = ShowUseConfirm(); 
                if(!string.IsNullOrEmpty(_message)) {
                    UIManager.Inst.PlainConfirm(_message,delegate {
                        ControllerManager.Inst.SendCommand(CommandType.DIRECT_USE_GOODS, _useParams);
                    });
                
                } else {
                    ControllerManager.Inst.SendCommand(CommandType.DIRECT_USE_GOODS, _useParams);
                }
            });

            // Batch use hands goodsId, needGoodsNumber and demand to BatchUseView instead of
            // sending a command itself.
            this.batchUseButton.onClick.Set(delegate()
            {
                Params p = new Params();
                p.Add("goodsId", goodsId);
                p.Add("needGoodsNumber", needGoodsNumber);
                p.Add("demand", demand);
                UIManager.Inst.OpenWindow<BatchUseView>(p);
            });
        }

        private void OnShopBtnHandler()
        {
            // 购买
            this.buyButton.onClick.Set(delegate()
            {
                Params p = new Params();
                p.Add("sid", sid);
                p.Add("needGoodsNumber", needGoodsNumber);
                p.Add("directUse", false);
                UIManager.Inst.OpenWindow<BuyGoodsView>(p);
            });

            // 购买并使用
            this.buyUseButton.onClick.Set(delegate()
            {
                Params p = new Params();
                p.Add("sid", sid);
                // Buy-and-use always requests a single purchase, regardless of needGoodsNumber.
                p.Add("number", 1);
                Params _buyUseParams = p;
                string _message = ShowUseConfirm();
                if(!string.IsNullOrEmpty(_message)) {
                    UIManager.Inst.PlainConfirm(_message,delegate {
                        ControllerManager.Inst.SendCommand(CommandType.BUY_AND_DIRECT_USE_GOODS, _buyUseParams);
                    });
                } else {
                    ControllerManager.Inst.SendCommand(CommandType.BUY_AND_DIRECT_USE_GOODS, _buyUseParams);
                }
            });
        }

        /// <summary>
        /// Returns a message only for city-buff goods while BuffGoodsListView is the current view,
        /// taken from its CheckBuffIsProcess. Otherwise it returns null, and callers send the
        /// command without asking.
        /// </summary>
        private string ShowUseConfirm()
        {
            if(BagCommon.Inst.GoodsIsCityBuff(gid)) {
                BuffGoodsListView _view = UIManager.Inst.GetCurrentView<BuffGoodsListView>();
                if(_view != null) {
                    return _view.CheckBuffIsProcess();
                }
            }
            return null;
        }

		public static new UICommonGoodsItem CreateInstance()
		{
			UIManager.Inst.AddPackage (typeof(UICommonGoodsItem).Namespace);
            return (UICommonGoodsItem)(UIPackage.CreateObject("components", "CommonGoodsItem"));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

            // Children 1 and 3 are not bound here; the icon is fetched by name in the Init
            // methods.
            this.stateControl = this.GetControllerAt(0);
            this.ownLabel = (GTextField)(this.GetChildAt(2));
            this.descLabel = (GTextField)(this.GetChildAt(4));
            this.useButton = (GButton)(this.GetChildAt(5));
            this.buyUseButton = (GButton)(this.GetChildAt(6));
            this.batchUseButton = (GButton)(this.GetChildAt(7));
            this.buyButton = (GButton)(this.GetChildAt(8));
		}
	}
}
