/*
 * Records one replaceable flag part id, read as a string from the "partId" key; the record holds
 * no other data.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class UnionFlag : BaseConfig
    {
        public UnionFlag()
        {
            _init(null);
            _initI18n(null);
        }

        public UnionFlag(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UnionFlag(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 可更替的部件名
        // background_flag_1  main_flag_1
        public string PartId { get; private set; }

        /// <summary>
        /// The id is stored verbatim, so ids in the form noted on PartId pass through unchanged.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            PartId = ConvertUtils.GetDictStringNotNull("partId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
