/*
 * Reads four string ids from JsonData into private-set properties via
 * ConvertUtils.GetDictStringNotNull. The three constructors differ only in passing null as the
 * source and in whether the empty _initI18n runs.
 */
using LitJson;

namespace config
{
    public sealed class VIPUnlockIds : BaseConfig
    {
        public VIPUnlockIds()
        {
            _init(null);
            _initI18n(null);
        }

        public VIPUnlockIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public VIPUnlockIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string InteriorTaskAutoFinishId { get; private set; }
        public string UnionTaskAutoFinishId { get; private set; }
        public string OpenAllUnionGiftsId { get; private set; }
        public string ExtraBuildQueueId { get; private set; }

        /// <summary>
        /// Each key is the property name with its first letter lowered, so "extraBuildQueueId"
        /// fills ExtraBuildQueueId. Any new property needs its own line here.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            InteriorTaskAutoFinishId = ConvertUtils.GetDictStringNotNull("interiorTaskAutoFinishId", jsonData);
            UnionTaskAutoFinishId = ConvertUtils.GetDictStringNotNull("unionTaskAutoFinishId", jsonData);
            OpenAllUnionGiftsId = ConvertUtils.GetDictStringNotNull("openAllUnionGiftsId", jsonData);
            ExtraBuildQueueId = ConvertUtils.GetDictStringNotNull("extraBuildQueueId", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
