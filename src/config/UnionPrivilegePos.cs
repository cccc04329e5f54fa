/*
 * Pairs a position number with an editable value, both read as non-nullable ints from one JSON
 * object. Editable is an int rather than a bool, so callers decide which values count as editable.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class UnionPrivilegePos : BaseConfig
    {
        public UnionPrivilegePos()
        {
            _init(null);
            _initI18n(null);
        }

        public UnionPrivilegePos(JsonData jsonData)
        {
            _init(jsonData);
        }

        public UnionPrivilegePos(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 职位
        public int UnionPos { get; private set; }
        // 能否编辑
        public int Editable { get; private set; }

        /// <summary>
        /// UnionPos stays a bare number, and this class does not map it to any name.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            UnionPos = ConvertUtils.GetDictIntNotNull("unionPos", jsonData);
            Editable = ConvertUtils.GetDictIntNotNull("editable", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
