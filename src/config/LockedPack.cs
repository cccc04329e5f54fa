/*
 * Pairs a locked pack goods id with the goods id of its key, both read as strings from one JSON
 * object. The record only stores the pair, and no lookup or matching happens here.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class LockedPack : BaseConfig
    {
        public LockedPack()
        {
            _init(null);
            _initI18n(null);
        }

        public LockedPack(JsonData jsonData)
        {
            _init(jsonData);
        }

        public LockedPack(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 锁定宝箱
        public string PackGoodsId { get; private set; }
        // 对应的钥匙
        public string KeyGoodsId { get; private set; }

        /// <summary>
        /// Both ids are read with the same string helper, so they share its handling of an absent
        /// key.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            PackGoodsId = ConvertUtils.GetDictStringNotNull("packGoodsId", jsonData);
            KeyGoodsId = ConvertUtils.GetDictStringNotNull("keyGoodsId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
