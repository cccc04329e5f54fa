/*
 * Reads four string identifiers from a JsonData object. Each property is filled once in _init by
 * ConvertUtils.GetDictStringNotNull under its camelCase key, and the private setters keep it fixed
 * afterwards. The constructors differ only in the source passed and in whether the empty _initI18n
 * also runs.
 */
#region Using

using LitJson;

#endregion


// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
namespace config
{
    public sealed partial class TaskIds : BaseConfig
    {
        /// <summary>
        /// Both init steps receive null. Each of the four properties then takes the helper's result
        /// for a null source.
        /// </summary>
        public TaskIds()
        {
            _init(null);
            _initI18n(null);
        }

        public TaskIds(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TaskIds(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string RenameId { get; private set; }
        public string GoToMapId { get; private set; }
        public string BeUnionMemberId { get; private set; }
        public string ChangePositionId { get; private set; }

        /// <summary>
        /// The reads are independent of each other. Add a line here for any new property, or it
        /// remains null.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            RenameId = ConvertUtils.GetDictStringNotNull("renameId", jsonData);
            GoToMapId = ConvertUtils.GetDictStringNotNull("goToMapId", jsonData);
            BeUnionMemberId = ConvertUtils.GetDictStringNotNull("beUnionMemberId", jsonData);
            ChangePositionId = ConvertUtils.GetDictStringNotNull("changePositionId", jsonData);
        }

        /// <summary>
        /// Has no body, so none of the four values is localized.
        /// </summary>
        private void _initI18n(JsonData jsonDataI18n)
        {
        }
    }
}
