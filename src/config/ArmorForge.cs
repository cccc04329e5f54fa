/*
 * Turns one JSON object into a read-only forge record holding a "material" string and a "number"
 * integer. Only _init assigns these properties, and every constructor calls it before returning.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class ArmorForge : BaseConfig
    {
        public ArmorForge()
        {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Runs only _init. Since _initI18n is empty, the result matches the two-argument
        /// constructor.
        /// </summary>
        public ArmorForge(JsonData jsonData)
        {
            _init(jsonData);
        }

        public ArmorForge(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // material
        public string Material { get; private set; }
        // number
        public int Number { get; private set; }

        private void _init(JsonData jsonData)
        {
            this.Material = ConvertUtils.GetDictStringNotNull("material", jsonData);
            // Number is an int property, so a "number" value cannot be stored with a fractional
            // part.
            Number = ConvertUtils.GetDictIntNotNull("number", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
