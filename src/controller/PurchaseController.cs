/*
 * Forwards a store purchase receipt to the server for verification and then finishes the
 * transaction locally. The callback treats SUCCESS and PURCHASE_ORDER_REPEATED alike at first,
 * confirming the product with PurchaseManager and logging analytics, so a repeated order is still
 * marked complete. Only SUCCESS goes on to store the extra diamond count in the same Params and
 * refresh the shop icons on whichever main views exist. It then closes a ShopView that is on top
 * and opens either the month card view or the reward view. Any other code skips both branches.
 */
using System;
using System.Linq;
using config;
using nornera.proto;
using UI.main;
using UI.shop;
using UnityEngine.Purchasing;

namespace controller
{
    public class PurchaseController : BaseController
    {
        public PurchaseController() { }
	
        public void PurchaseCallbackFunc(Params _params)
        {
            UnityPurchaseVerifyReq req = new UnityPurchaseVerifyReq()
            {
                purchaseKey = _params.GetString("purchaseKey"),
                receipt = _params.GetString("receipt")
            };
            HandleProcess((short)MsgId.ID_UNITY_PURCHASE_VERIFY, req.ToArray(),
                delegate (byte[] pbByteArray)
                {
                    UnityPurchaseVerifyResp resp = ProtoUtils.ParseFrom<UnityPurchaseVerifyResp>(pbByteArray);
                    
                    if (resp.code == RetCode.PURCHASE_ORDER_REPEATED || resp.code == RetCode.SUCCESS)
                    {
                        // Both the product and the purchase item are cast from Params objects. A
                        // null product skips completion and all analytics, including the
                        // first-purchase event.
                        var product = (Product)_params.GetObject("product");
                        //验证成功或者是验证失败，但是服务端说订单重复，都算购买成功完成
                        if (product != null)
                        {
                            manager.PurchaseManager.Inst.CompletePurchase(product);
                            var purchaseItem = (Purchase)_params.GetObject("purchaseItem");
                            if (purchaseItem != null)
                            {
                                AnalyticsService.Inst.LogPurchase(product, purchaseItem.Price);
                            }
                            if (resp.firstPurchase)
                            {
                                AnalyticsService.Inst.AF_setCustomerLog(AF_CUSTOMER_EVENT.first_purchase, null);
                            }
                        }
                    }

                    if (resp.code == RetCode.SUCCESS)
                    {
                        //验证成功
                        var purchaseItem = (Purchase)_params.GetObject("purchaseItem");
                        
                        // The value is written into the same Params object that is later passed to
                        // PurchasedView, which is how it reaches that view.
                        _params["giveExtraDiamond"] = resp.giveExtraDiamond;//赠送的钻石显示在领取界面
                        var mainView = UIManager.MainView;
                        if (mainView != null)
                        {
                            //刷新购买过的打开购买界面按钮状态（比如礼包购物过之后就要变灰）
                            mainView.ResetShopIcon(resp.stores);
                        }
                        var worldMainView = UIManager.WorldMainView;
                        if (worldMainView != null)
                        {
                            //刷新购买过的打开购买界面按钮状态（比如礼包购物过之后就要变灰）
                            worldMainView.ResetShopIcon(resp.stores);
                        }
                        // The shop view is closed only when it is the current top view. If another
                        // view is on top, nothing is closed here.
                        var shopView = manager.UIManager.Inst.GetCurrentView<UI.shop.ShopView>();
                        if (shopView != null)
                        {
                            //如果购买的时候，购买界面还在，验证成功之后，直接把商店界面收回去
                            manager.UIManager.Inst.CloseCurrent();
                        }
                        if (purchaseItem != null)
                        {
                            // The purchase group picks the follow-up screen. A match with
                            // MonthCardId opens the month card view with a tip, and any other
                            // group opens the reward view. With a null purchaseItem, neither view
                            // opens.
                            string groupId = ShopUtil.Inst.PurchaseGroupId(purchaseItem);
                            if (groupId.Equals(Config.Inst.PurchaseGroupIds.MonthCardId))
                            {
                                //月卡购买成功
                                UIManager.OpenFull<MonthCardView>();
                                UIManager.PlainTips(Locale.Text(LocaleKey.Monthcard_buySuccess));
                            }
                            else
                            {
                                //内购验证成功，打开奖励领取界面
                                UIManager.OpenFull<PurchasedView>(_params);
                            }
                        }
                    }
                });
        }
    }
}
