/*
 * Lazily created singleton with lookups over the purchase config and the live shop data.
 */
using UI.role;
using config;

namespace UI.shop
{
    public class ShopUtil
    {
        private static ShopUtil _instance = null;
        private ShopUtil() { }
        public static ShopUtil Inst
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ShopUtil();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Scans each purchase group's purchase list for an entry with the same PurchaseKey and
        /// returns the first group id found, in Keys() order, or an empty string if there is none.
        /// </summary>
        public string PurchaseGroupId(Purchase purchaseItem)
        {
            foreach (string gid in Config.Inst.PurchaseGroupHash.Keys())
            {
                if (Config.Inst.PurchaseHashList.ListDict.TryGetValue(gid, out ConfigList<Purchase> purchaseList))
                {
                    foreach (Purchase purchase in purchaseList.Array)
                    {
                        if (purchase.PurchaseKey == purchaseItem.PurchaseKey)
                        {
                            return gid;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 如果没有传PurchaseKey，返回一个groupId内的已开商品
        /// </summary>
        public string AnyPurchaseKeyInSale(string groupId)
        {
            // Returns the PurchaseKey of the first ShopData whose GroupId matches, or an empty
            // string. groupId must not be null, since Equals is called on it.
            foreach (ShopData data in RoleCommon.Inst.ShopDataList)
            {
                if (groupId.Equals(data.GroupId))
                {
                    return data.PurchaseKey;
                }
            }
            return string.Empty;
        }


    }
}
