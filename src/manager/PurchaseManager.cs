/*
 * Wraps Unity IAP. Init registers every purchase key from the config as a consumable product and
 * starts UnityPurchasing with this object as the listener. Purchase remembers the config item by
 * key and starts a store purchase once a controller exists. Before that it shows an unavailable
 * tip, and with the test flag on it skips the store and sends a fake callback. Successful
 * purchases go to the controller layer as a PURCHARSE_CALLBACK command and are left Pending until
 * CompletePurchase confirms them. Failures become tips, except duplicate or pending transactions,
 * which are confirmed and retried.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace manager
{
    public class PurchaseManager : Manager, IStoreListener
    {

        /// <summary>
        /// When true, no store is contacted and Purchase sends the callback with a literal receipt
        /// string.
        /// </summary>
        private bool IAP_TEST = false;
        private IStoreController controller;
        private IExtensionProvider extensions;
        /// <summary>
        /// The config item last requested for each product key, looked up when the store reports
        /// the purchase.
        /// </summary>
        private Dictionary<string, config.Purchase> purchaseDict;

        public static PurchaseManager Inst
        {
            get { return GameSystem.Inst.GetManager<PurchaseManager>(); }
        }

        public void Init()
        {
            purchaseDict = new Dictionary<string, config.Purchase>();
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // A set, so a key that appears in several config lists is added as a product only
            // once.
            HashSet<string> purchase = new HashSet<string>();
            foreach (KeyValuePair<string, config.ConfigList<config.Purchase>> kv in config.Config.Inst.PurchaseHashList.ListDict)
            {
                for (int i = 0; i < kv.Value.Array.Count; i++)
                {
                    purchase.Add(kv.Value[i].PurchaseKey);
                }
            }
            foreach (var p in purchase)
            {
                builder.AddProduct(p, ProductType.Consumable);
            }
            // Initialization is asynchronous. The controller stays null until OnInitialized, and
            // OnInitializeFailed does nothing, so Purchase keeps showing the unavailable tip.
            UnityPurchasing.Initialize(this, builder);
        }

        public void Purchase(config.Purchase purchaseItem)
        {
            if (IAP_TEST)
            {
                this.TestPurchase(purchaseItem);
            }
            else if (controller != null)
            {
                this.purchaseDict[purchaseItem.PurchaseKey] = purchaseItem;
                controller.InitiatePurchase(purchaseItem.PurchaseKey);
            }
            else
            {
                UIManager.Inst.Tips(MessageKey.Purchase_unavailable, GameTips.TIPSICON.ALERT);
            }
        }

        #region IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
            this.controller = controller;
            this.extensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error) {
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            switch (p)
            {
                case PurchaseFailureReason.DuplicateTransaction:
                case PurchaseFailureReason.ExistingPurchasePending:
                    // Confirms the stuck transaction, then starts a new purchase of the same
                    // product.
                    CompletePurchase(i);
                    if (controller != null)
                    {
                        controller.InitiatePurchase(i);
                    }
                    break;
                case PurchaseFailureReason.PaymentDeclined:
                    UIManager.Inst.Tips(MessageKey.Purchase_decline, GameTips.TIPSICON.ALERT);
                    break;
                case PurchaseFailureReason.ProductUnavailable:
                    UIManager.Inst.Tips(MessageKey.Purchase_product, GameTips.TIPSICON.ALERT);
                    break;
                case PurchaseFailureReason.PurchasingUnavailable:
                    UIManager.Inst.Tips(MessageKey.Purchase_unavailable, GameTips.TIPSICON.ALERT);
                    break;
                case PurchaseFailureReason.SignatureInvalid:
                    UIManager.Inst.Tips(MessageKey.Purchase_signature, GameTips.TIPSICON.ALERT);
                    break;
                case PurchaseFailureReason.UserCancelled:
                    UIManager.Inst.Tips(MessageKey.Purchase_userCancel, GameTips.TIPSICON.ALERT);
                    break;
                case PurchaseFailureReason.Unknown:
                    UIManager.Inst.Tips(MessageKey.Purchase_unknow, GameTips.TIPSICON.ALERT);
                    break;
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string purchaseKey = e.purchasedProduct.definition.id;
            config.Purchase purchaseItem;
            // purchaseItem is null when the product was not requested through Purchase this
            // session. The command is sent anyway.
            this.purchaseDict.TryGetValue(purchaseKey, out purchaseItem);
            Params _params = new Params();
            _params.Add("product", e.purchasedProduct);
            _params.Add("receipt", e.purchasedProduct.receipt);
            _params.Add("purchaseKey", purchaseKey);
            _params.Add("purchaseItem", purchaseItem);
            ControllerManager.Inst.SendCommand(CommandType.PURCHARSE_CALLBACK, _params);
            // Pending keeps the transaction open in the store until CompletePurchase confirms it,
            // so an unconfirmed purchase can be delivered again.
            return PurchaseProcessingResult.Pending;
        }
        /// <summary>
        /// Does nothing before initialization or for a null product.
        /// </summary>
        public void CompletePurchase(Product product)
        {
            if (controller != null && product != null)
            {
                controller.ConfirmPendingPurchase(product);
            }
        }

        #endregion
        /// <summary>
        /// Sends the same command as a real purchase, but the params have no product entry.
        /// </summary>
        private void TestPurchase(config.Purchase purchaseItem)
        {
            Params _params = new Params();
            _params.Add("receipt", "{\"Store\":\"fake\"}");
            _params.Add("purchaseKey", purchaseItem.PurchaseKey);
            _params.Add("purchaseItem", purchaseItem);
            ControllerManager.Inst.SendCommand(CommandType.PURCHARSE_CALLBACK, _params);
        }
    }
}
