/*
 * Renders one purchasable offer from a role.ShopData entry. InitData looks up the entry's group in
 * config to set title, description and background. It then finds the Purchase whose PurchaseKey
 * matches and lets InitPurchaseItem fill price, tag, discount and rewards and wire the buttons.
 * The chosen Purchase and the ShopData stay in fields so later clicks act on them. Each
 * TimeProgress call refreshes the countdown and, at zero, notifies or closes the open shop views.
 */
using System.Collections.Generic;
using UI.role;
using manager;

namespace UI.shop
{
	public class UIShopItem : FairyGUI.GComponent
	{
		public FairyGUI.Controller posState;
		public FairyGUI.Controller originPriceState;
		public FairyGUI.GLoader backImg;
		public FairyGUI.GTextField title;
		public FairyGUI.GLoader diamond;
		public FairyGUI.GTextField diamondCount;
		public UIButtonShopBuy buyButton;
		public FairyGUI.GTextField limitTxt;
		public FairyGUI.GGroup limitTip;
		public FairyGUI.GButton moreButton;
		public FairyGUI.GList rewardList;
		public FairyGUI.GTextField discount;
		public FairyGUI.GGroup discountGp;
		public FairyGUI.GTextField timeTxt;
		public FairyGUI.GGroup timeTickGroup;
		public FairyGUI.GTextField sybol;
		public FairyGUI.GTextField orginPrice;
		public FairyGUI.GTextField desc;
		public FairyGUI.GGroup descGp;
		public const string URL = "ui://r4r6f6exeehm0";

		public static UIShopItem CreateInstance()
		{
			manager.UIManager.Inst.AddPackage(typeof(UIShopItem).Namespace);
			return ((UIShopItem)(FairyGUI.UIPackage.CreateObject("shop", "ShopItem")));
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.posState = this.GetControllerAt(0);
			this.originPriceState = this.GetControllerAt(1);
			this.backImg = (FairyGUI.GLoader)(this.GetChildAt(0));
			this.title = (FairyGUI.GTextField)(this.GetChildAt(2));
			this.diamond = (FairyGUI.GLoader)(this.GetChildAt(3));
			this.diamondCount = (FairyGUI.GTextField)(this.GetChildAt(4));
			this.buyButton = (UIButtonShopBuy)(this.GetChildAt(5));
			this.limitTxt = (FairyGUI.GTextField)(this.GetChildAt(7));
			this.limitTip = (FairyGUI.GGroup)(this.GetChildAt(8));
			this.moreButton = (FairyGUI.GButton)(this.GetChildAt(9));
			this.rewardList = (FairyGUI.GList)(this.GetChildAt(10));
			this.discount = (FairyGUI.GTextField)(this.GetChildAt(13));
			this.discountGp = (FairyGUI.GGroup)(this.GetChildAt(14));
			this.timeTxt = (FairyGUI.GTextField)(this.GetChildAt(17));
			this.timeTickGroup = (FairyGUI.GGroup)(this.GetChildAt(19));
			this.sybol = (FairyGUI.GTextField)(this.GetChildAt(20));
			this.orginPrice = (FairyGUI.GTextField)(this.GetChildAt(21));
			this.desc = (FairyGUI.GTextField)(this.GetChildAt(26));
			this.descGp = (FairyGUI.GGroup)(this.GetChildAt(27));
		}


		/// <summary>
		/// Set by InitPurchaseItem; if no Purchase matches the key, InitData never sets it and
		/// never attaches the button handlers.
		/// </summary>
		private config.Purchase _item;
		private bool _giveExtraDiamond;
		/// <summary>
		/// TimeProgress, PurchaseGroup and the more button all read this, so InitData must run
		/// before any of them.
		/// </summary>
		private role.ShopData _shopData;

        public string PurchaseGroup
        {
            get { return _shopData.GroupId; }
        }

		public config.Purchase PurchaseItem
		{
			get { return _item; }
		}


		/// <summary>
		/// Items whose ShopData hides the timer return at once; the rest get timeTxt rewritten on
		/// every call.
		/// </summary>
		public void TimeProgress()
		{
			if (!_shopData.ShowLeftTime)
			{
				return;
			}
			var leftTime = _shopData.LeftTime();

			UIUitls.Set(this.timeTxt, GameUtils.FormatLeftTime(leftTime));

			// At zero or below, the open ShopView receives this item through OneItemTimeout, and
			// an open ShopOneItemView makes CloseAll run. This repeats on each later call while
			// the time stays at or below zero.
			if (leftTime <= 0) {

				//这个借口部分逻辑较为复杂，此处只处理关闭框
				var currentWindows = manager.UIManager.Inst.GetOpenedView<ShopView>();
				if( currentWindows != null ) {
					currentWindows.OneItemTimeout( this );
				}
				//处理大礼包的倒计时关闭弹窗
				var currentWindow = manager.UIManager.Inst.GetOpenedView<ShopOneItemView>();
				if (currentWindow != null)
				{
					manager.UIManager.Inst.CloseAll();
				}
			}
			
		}

		private void _setTimeLeft()
		{
			if (_shopData.ShowLeftTime)
			{
				this.timeTickGroup.visible = true;
				UIUitls.Set(this.timeTxt, GameUtils.FormatLeftTime(_shopData.LeftTime()));    
			}
			else
			{
				this.timeTickGroup.visible = false;
			}
		}

		public void InitData(role.ShopData shopData)
		{
			this._shopData = shopData;


            // An unknown group id skips everything but the timer setup, leaving earlier title,
            // background and rewards in place.
            if (config.Config.Inst.PurchaseGroupHash.Dict.TryGetValue(shopData.GroupId, out config.PurchaseGroup purchaseGroup))
            {
				UIUitls.Set(this.title, GameUtils.FormatStr("[color=#ffc742,#fcffc1]{0}[/color]", purchaseGroup.Title));

				if (string.IsNullOrEmpty(purchaseGroup.Description)) {
					this.descGp.visible = false;
				} else {
					this.descGp.visible = true;
					UIUitls.Set(this.desc, purchaseGroup.Description);
				}

                this.backImg.url = UIUitls.LoadJpg("shop", purchaseGroup.Ui);

                if (config.Config.Inst.PurchaseHashList.ListDict.TryGetValue(purchaseGroup.Id, out config.ConfigList<config.Purchase> purchaseItems))
                {
                    foreach (var purchaseItem in purchaseItems.Array)
                    {
                        // Only the first matching Purchase is used; with no match the price and
                        // reward fields keep their earlier values.
                        if (purchaseItem.PurchaseKey.Equals(shopData.PurchaseKey))
                        {
                            // The extra diamond flag is the inverse of NoExtraDiamond, and the
                            // group's Align string names the posState page.
                            InitPurchaseItem(purchaseItem, !shopData.NoExtraDiamond, purchaseGroup.Align);
                            break;
                        }       
                    }     

                }

            }
			this._setTimeLeft();
		}

		private void InitPurchaseItem(config.Purchase purchaseItem, bool hasExtraDiamond, string align)
		{
			this.posState.SetSelectedPage(align);
			this._item = purchaseItem;
			this._giveExtraDiamond = hasExtraDiamond; 

			UIUitls.Set(this.diamondCount, purchaseItem.Diamond);

			if (string.IsNullOrEmpty(purchaseItem.Tag)) {
				this.limitTip.visible = false;
			} else {
				this.limitTip.visible = true;
				this.limitTxt.text = purchaseItem.Tag;
			}


			// Discount is a percentage: with Price 60 and Discount 150, orginPrice shows 60 * 150
			// / 100 = 90 and discount shows "150%". A Discount of 0 or less selects the "hide"
			// page instead.
			if (purchaseItem.Discount > 0) {

				this.originPriceState.SetSelectedPage("show");
				var realPrice = purchaseItem.Price * (1.0f * purchaseItem.Discount / 100.0f);
				UIUitls.Set(this.discount, GameUtils.FormatThousandNumber(purchaseItem.Discount) + "%");
				UIUitls.Set(this.orginPrice, GameUtils.FormatPriceNumber(realPrice));
			} else {
				this.originPriceState.SetSelectedPage("hide");
			}
			// 设置现价
            UIUitls.Set(this.buyButton.GetChild("label").asTextField, GameUtils.FormatPriceNumber(purchaseItem.Price));

            // Reward order: the extra diamond first when given, then each ThingIds entry paired by
            // position with Numbers, then UnionGift with count 1.
            List<IDAndValue> things = new List<IDAndValue>();

            // 填充奖励
            if (!string.IsNullOrEmpty(purchaseItem.ThingIds) && !string.IsNullOrEmpty(purchaseItem.Numbers))
            {
                string[] ids = purchaseItem.ThingIds.Split(',');
                string[] numbers = purchaseItem.Numbers.Split(',');

                // The loop runs over ids, so Numbers needs at least as many comma-separated
                // integers.
                for (int i = 0; i < ids.Length; i++)
                {
                   things.Add(new IDAndValue(ids[i], int.Parse(numbers[i])));
                }

            }

            if (!string.IsNullOrEmpty(purchaseItem.UnionGift))
            {
                things.Add(new IDAndValue(purchaseItem.UnionGift, 1));
            }

            if (hasExtraDiamond && purchaseItem.ExtraDiamond > 0)
            {
                things.Insert(0, new IDAndValue(config.Config.Inst.ResourceIds.DiamondId, purchaseItem.ExtraDiamond));
            }

            // The renderer closes over this call's things list, so each InitPurchaseItem call
            // replaces what the list draws.
            this.rewardList.itemRenderer = (int index, FairyGUI.GObject obj) =>
            {
                var item = obj as UIRewardItem;
                item.SetData(things[index].tid, things[index].count, false);
            };

			// At most three rewards show here. For example, five rewards give numItems 3 and make
			// moreButton visible; that button opens ShopMoreView with this ShopData.
			var maxDefultRewardCount = 3;
            this.rewardList.numItems = things.Count > maxDefultRewardCount ? maxDefultRewardCount : things.Count;
            this.moreButton.visible = things.Count > maxDefultRewardCount;

			// 设置点击事件，可以兼容小礼包（本身没有钻石）
			this.SetEventHandle();
		}

		/// <summary>
		/// Set replaces any earlier handler, so re-initialising does not stack click handlers.
		/// </summary>
		private void SetEventHandle()
		{    

			this.diamond.onClick.Set(()=> {
				var popInfo = components.UIThingInfoPop.CreateInstance();
				popInfo.InitWithTid(config.Config.Inst.ResourceIds.DiamondId, true);
				UIManager.Inst.PopupV(popInfo, this.diamond);
			});

			// StopPropagation keeps this tap from also reaching click handlers on parent objects.
			this.moreButton.onClick.Set((FairyGUI.EventContext context)=>{                
				context.StopPropagation();
				var parmas = new Params();
				parmas.Add("shopData", this._shopData);
				UIManager.Inst.OpenWindow<ShopMoreView>(parmas);
			});

			// _item is read at click time, so the buy uses whichever Purchase the latest
			// InitPurchaseItem stored.
			this.buyButton.onClick.Set(()=>{
				ShopView.PurchaseItem(this._item);
			});
		}
	}
}
