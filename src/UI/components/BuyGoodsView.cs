/*
 * Buys a shop item in a chosen quantity, either with diamonds from the diamond shop or with union
 * coins from the union shop. BeforeData reads the shop id, the shop type and the buy-and-use
 * flags, then picks which button layout shows. SetData looks up the shop entry and caps the slider
 * by what the player can afford. UpdateBuyNumber refreshes the price labels each time the slider
 * moves. Handle sends a plain purchase, a buy-and-use command chosen by a BuyAndUseType parameter,
 * or a combined buy-and-direct-use request.
 */
using UnityEngine;
using nornera.proto;
using data;
using config;
using manager;
using System;
using FairyGUI;

namespace UI.components {
	
	public class BuyGoodsView : BaseView<UIBuyGoods> {

		//从配置表获取的id
		private string _sid;
		/// <summary>
		/// Config id of the goods sold by the shop entry, filled in by SetData.
		/// </summary>
		private string _gid;

		//购买的数量
		private int buyNumber;
		//能购买的最大数量
		private int maxNumber;
		//最小购买数量
		private int minValue;
		/// <summary>
		/// When true, the buy-and-use layout is shown even if _buyAndUse is false.
		/// </summary>
		private bool _isDirectUse;
		
		private string _shopType;

		/// <summary>
		/// Selects the buy-and-use branch, which forwards the incoming view parameters to a
		/// specific command instead of making a plain purchase.
		/// </summary>
		private bool _buyAndUse;
		
		/// <summary>
		/// Returned by Background; it is DIAMOND unless the parameters override it.
		/// </summary>
		private BackgroundOption backgroundOption;



		protected override UIBuyGoods InitUI () {
			return UIBuyGoods.CreateInstance ();
		}
		protected override void Handle () {
			this.UI.buyButton.onClick.Set (delegate {
				Params paramData;
				Params tempParam=new Params{{"sid",_sid},{"number",buyNumber}};
				paramData=tempParam;
				// A shop type other than these two sends nothing from the buy button.
				if(_shopType.Equals("diamondShop")){
					SendCommand (CommandType.BUY_GOODS, paramData);
				}else if(_shopType.Equals("unionShop")){
					SendCommand (CommandType.BUY_GOODS_FROM_UNION, paramData);
				}
					
					
			});
			this.UI.buyUseButton.onClick.Set (delegate {
				//购买后直接使用
				if(_buyAndUse){
					//购买并使用的方法
					//获取需要购买的id，需要购买的个数
					Shop tempShop=Config.Inst.ShopHash[_sid];
					
					// Diamonds are checked on the client before anything is sent; for example, a
					// price of 50 and a count of 3 need 150 diamonds.
					int totalPrice=tempShop.Price*buyNumber;
					if(totalPrice>data.Data.Inst.User.diamond){
						//钻石不足
						ReportNetError(RetCode.DIAMOND_SHORTAGE);
						return;
					}
					Params useParam=ViewParam;
					// A type matching none of the four branches below sends nothing.
					var headType=(BuyAndUseType)ViewParam.GetObject("buyAndUseType");
					if (headType == BuyAndUseType.SPEEDUP_IDENTIFY) {
						useParam["acceleratedNumber"]=buyNumber;
						SendCommand (CommandType.SPEED_UP_BARBARIAN_GOODS, useParam);
					} else if(headType==BuyAndUseType.NORMAL_CALL_HERO){
						SendCommand(CommandType.NORMAL_CALL_HERO, useParam);
					} else if(headType==BuyAndUseType.ADVANCE_CALL_HERO){
						SendCommand(CommandType.ADVANCE_CALL_HERO, useParam);
					}else if(headType==BuyAndUseType.TEN_ADVANCE_CALL_HERO){
						useParam["buyAndUseNumber"]=buyNumber;
						SendCommand(CommandType.TEN_ADVANCE_CALL_HERO,useParam);
					}
				}else{
					/**
					 * 购买与直接使用
					 * 消耗钻石购买然后直接使用
					 * **/
					Params paramData;
					Params tempParams=new Params(){{"sid",_sid},{"number",buyNumber}};
					paramData=tempParams;
					SendCommand(CommandType.BUY_AND_DIRECT_USE_GOODS, paramData);
				}
				

				
			});
		}
		protected override void BeforeData () {
			_sid=ViewParam.GetString("sid");
			_isDirectUse=ViewParam.GetBool("directUse");
			_shopType = ViewParam.GetString ("shopType");
			_buyAndUse = ViewParam.GetBool ("buyAndUse");
			backgroundOption=BackgroundOption.DIAMOND;
			if (ViewParam.ContainsKey ("backgroundOption")) {
				// The option is stored in the parameters as an int and cast back to the enum.
				backgroundOption= (BackgroundOption)ViewParam.GetInt ("backgroundOption");
			}
			//根据_shop的类型来决定是哪个商店
			if (string.IsNullOrEmpty (_shopType)) {
				//默认是钻石商店
				_shopType = "diamondShop";
			}
			//需要设置为直接使用的时候显示直接使用的控件
			this.UI.directUseControl.selectedIndex = (_buyAndUse || _isDirectUse) ? 1 : 0;
		}

		protected override void SetData () {
			//设置物品的信息
			if (_shopType.Equals ("diamondShop")) {
				Shop shop;
				// A missing shop entry leaves maxNumber at its previous value, which is later
				// raised to at least 1.
				Config.Inst.ShopHash.Dict.TryGetValue (_sid, out shop);
				if (shop != null) {
					_gid = shop.GoodsId;
					nornera.proto.Goods goods = data.Data.Inst.GoodsByGid (_gid);
					int goodNum = 0;
					if (goods != null) {
						goodNum = goods.number;
					}
					// Worked example: 250 diamonds at a price of 60 allows a maximum of 4.
					maxNumber=(int)Mathf.FloorToInt(data.Data.Inst.User.diamond/shop.Price);
					bool limitBuy=BagCommon.Inst.GoodsShopIsLimitBuy(_sid);
					int limitTimes=BagCommon.Inst.GoodsShopLimitTimes(_sid);
					// A limit count of 0 is ignored, which leaves only the diamond cap.
					if(limitBuy && limitTimes > 0){
						//物品商店中有限购物品
						maxNumber = Mathf.Min(limitTimes,maxNumber);
					}
					(this.UI.currencyIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.DiamondId);
					UIUitls.Set(this.UI.currencyNumberLabel, data.Data.Inst.User.diamond);
					(this.UI.goodsIcon as UIGoodsIcon).InitWithGid(_gid);
					config.Goods goodsConfig = Config.Inst.GoodsHash [_gid];
					// Shop entries that bundle several items show the bundle size after the name.
					if(shop.Number>1){
						UIUitls.Set (this.UI.goodsName, goodsConfig.Name+" x"+shop.Number);
					}else{
						UIUitls.Set (this.UI.goodsName, goodsConfig.Name);
					}
					UIUitls.Set (this.UI.ownLabel, goodNum);

					(this.UI.buyButton as UIButton).InitWithResource(Config.Inst.ResourceIds.DiamondId);
				}
			} else if (_shopType.Equals ("unionShop")) {
				UnionShop shop;
				Config.Inst.UnionShopHash.Dict.TryGetValue (_sid, out shop);
				if (shop != null) {
					_gid = shop.GoodsId;
					nornera.proto.Goods goods = data.Data.Inst.GoodsByGid (_gid);
					int goodNum = 0;
					if (goods != null) {
						goodNum = goods.number;
					}
					maxNumber=(int)Mathf.FloorToInt(data.Data.Inst.UserResource.unionCoins/shop.Price);
					(this.UI.currencyIcon as UIResourceIcon).InitWithRid(Config.Inst.ResourceIds.UnionCoinsId);
					UIUitls.Set(this.UI.currencyNumberLabel, data.Data.Inst.UserResource.unionCoins);
					(this.UI.goodsIcon as UIGoodsIcon).InitWithGid(_gid);
					config.Goods goodsConfig = Config.Inst.GoodsHash [_gid];
					UIUitls.Set (this.UI.goodsName, goodsConfig.Name);
					UIUitls.Set (this.UI.ownLabel, goodNum);
					
					(this.UI.buyButton as UIButton).InitWithResource(Config.Inst.ResourceIds.UnionCoinsId);
				}
			}
			// The maximum is raised to at least 1 even when the player cannot afford one, so the
			// slider always has a range.
			maxNumber = Mathf.Max (1, maxNumber);
			minValue=1;
			int needAtLeast=minValue;
			//是否需要购买更多物品
			long needGoodsNumber = 0;
			object numberData = ViewParam.GetObject("needGoodsNumber");
			if (numberData != null) {
				int tempNumber;
				if(int.TryParse(numberData.ToString(),out tempNumber)){
					needGoodsNumber=tempNumber;
				}else{
					long.TryParse(numberData.ToString(),out needGoodsNumber);
				}
				
			}
			if (needGoodsNumber > 0) {
				// Worked example: with maxNumber 4, a need of 6 starts the slider at 4 and a need
				// of 2 starts it at 2.
				needAtLeast=(int)Mathf.Min(maxNumber,needGoodsNumber);
			}
			
			
			this.UI.numberSlider.Init(maxNumber, minValue,needAtLeast, delegate {
				UpdateBuyNumber();
			});
			UpdateBuyNumber();

		}		

		private void UpdateBuyNumber(){
			buyNumber = this.UI.numberSlider.Number;
			//更新价格
			if (_shopType.Equals ("diamondShop")) {
				Shop tempShop=Config.Inst.ShopHash[_sid];
				// In the direct-use layout the total goes on the buy-and-use button's label, and
				// the original-price group is not touched.
				if(this.UI.directUseControl.selectedIndex==1){
					GTextField directUseLabel=this.UI.buyUseButton.GetChild("label").asTextField;
					UIUitls.Set(directUseLabel,buyNumber*tempShop.Price);
				}else{
					this.UI.buyButton.title = GameUtils.FormatNumber(buyNumber*tempShop.Price);
					// The original price shows only when the config lists one higher than the
					// current price, and it is scaled by the same count.
					if(tempShop.OriPrice > tempShop.Price){
						this.UI.buyButton.GetChild("oriGp").asGroup.visible=true;
						this.UI.buyButton.GetChild("oriLabel").asTextField.text = GameUtils.FormatNumber(buyNumber*tempShop.OriPrice);
						this.UI.buyButton.GetChild("oriGp").asGroup.EnsureBoundsCorrect();
					}else{
						this.UI.buyButton.GetChild("oriGp").asGroup.visible=false;
					}
				}
			} else if (_shopType.Equals ("unionShop")) {
				UnionShop tempShop=Config.Inst.UnionShopHash[_sid];
				this.UI.buyButton.title = GameUtils.FormatNumber(buyNumber*tempShop.Price);
				// Union shop entries never show an original price.
				this.UI.buyButton.GetChild("oriGp").asGroup.visible=false;
				
			}
		}

		/// <summary>
		/// Gives the base view the background option chosen in BeforeData.
		/// </summary>
		public override BackgroundOption Background ()
		{
			return backgroundOption;
		}
	}
}
