/*
 * Describes one technology upgrade row loaded from JSON. It holds five resource amounts, a time
 * value and a power score as non-nullable ints, plus an optional float effect value and four
 * condition strings. The condition strings are stored raw, and nothing here splits them or links a
 * building condition to its level condition. EffectValue is float? because it is read with
 * GetDictFloat rather than the NotNull variant.
 */
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class TechnologyUpgrade : BaseConfig
    {
        public TechnologyUpgrade()
        {
            _init(null);
            _initI18n(null);
        }

        public TechnologyUpgrade(JsonData jsonData)
        {
            _init(jsonData);
        }

        public TechnologyUpgrade(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // wood
        public int Wood { get; private set; }
        // rock
        public int Rock { get; private set; }
        // iron
        public int Iron { get; private set; }
        // food
        public int Food { get; private set; }
        // crystal
        public int Crystal { get; private set; }
        // time
        public int Time { get; private set; }
        // effect value
        public float? EffectValue { get; private set; }
        // power
        public int Power { get; private set; }
        // building limit
        public string BuildingConds { get; private set; }
        // building level limit
        public string BuildingLevelConds { get; private set; }
        // tech limit
        public string TechConds { get; private set; }
        // tech level limit
        public string TechLevelConds { get; private set; }

        /// <summary>
        /// The required numbers come first and use NotNull readers. EffectValue and the four
        /// condition strings use the plain readers.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            Wood = ConvertUtils.GetDictIntNotNull("wood", jsonData);
            Rock = ConvertUtils.GetDictIntNotNull("rock", jsonData);
            Iron = ConvertUtils.GetDictIntNotNull("iron", jsonData);
            Food = ConvertUtils.GetDictIntNotNull("food", jsonData);
            Crystal = ConvertUtils.GetDictIntNotNull("crystal", jsonData);
            // Inside this class, the simple name Time refers to this int property, not
            // UnityEngine.Time, so code added here must fully qualify the Unity type.
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            // EffectValue can be null, so callers must test HasValue before reading it; Power on
            // the next line is always a plain int.
            EffectValue = ConvertUtils.GetDictFloat("effectValue", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
            // The four condition strings are read separately and stored side by side, with no
            // check that each condition string lines up with its level string.
            BuildingConds = ConvertUtils.GetDictString("buildingConds", jsonData);
            BuildingLevelConds = ConvertUtils.GetDictString("buildingLevelConds", jsonData);
            TechConds = ConvertUtils.GetDictString("techConds", jsonData);
            TechLevelConds = ConvertUtils.GetDictString("techLevelConds", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
