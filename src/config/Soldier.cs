/*
 * Builds a soldier record from two LitJson sources. _init reads from the main data the Id, Star
 * and Type, UnlockTech, seven float combat stats from Health to Carry, the int Time and five int
 * resource costs, Power, a float Exp and CostBuff; _initI18n reads Name and Description from a
 * localized object. Each property is filled by one ConvertUtils call keyed by its name in lower
 * camel case, and private setters keep the values fixed after construction.
 */
using LitJson;

namespace config{
    public sealed class Soldier : BaseConfig{
        /// <summary>
        /// Named values for Type; _init stores the "type" string as read, so a value outside these
        /// four is kept unchanged.
        /// </summary>
        public const string TYPE_INFANTRY = "infantry";

        public const string TYPE_MASTER = "master";

        public const string TYPE_CAVALRY = "cavalry";

        public const string TYPE_SIEGE = "siege";

        public Soldier() {
            _init(null);
            _initI18n(null);
        }

        /// <summary>
        /// Skips _initI18n, so Name and Description stay null.
        /// </summary>
        public Soldier(JsonData jsonData){
            _init(jsonData);
        }

        public Soldier(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string Name {get; private set;}

        public string Description {get; private set;}

        public int Star {get; private set;}

        public string Type {get; private set;}

        public string UnlockTech {get; private set;}

        /// <summary>
        /// Health through Carry are floats while Time and the resource costs below are ints;
        /// changing a property's type means switching to the matching ConvertUtils method in _init.
        /// </summary>
        public float Health {get; private set;}

        public float Attack {get; private set;}

        public float Defence {get; private set;}

        public float Range {get; private set;}

        public float Speed {get; private set;}

        public float BattleSpeed {get; private set;}

        public float Carry {get; private set;}

        public int Time {get; private set;}

        public int Wood {get; private set;}

        public int Rock {get; private set;}

        public int Iron {get; private set;}

        public int Food {get; private set;}

        public int Crystal {get; private set;}

        public int Power {get; private set;}

        /// <summary>
        /// Exp is a float although Power just above is an int.
        /// </summary>
        public float Exp {get; private set;}

        public string CostBuff {get; private set;}

        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            Star = ConvertUtils.GetDictIntNotNull("star", jsonData);
            Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
            // UnlockTech and CostBuff use GetDictString while the other keys use NotNull variants.
            UnlockTech = ConvertUtils.GetDictString("unlockTech", jsonData);
            Health = ConvertUtils.GetDictFloatNotNull("health", jsonData);
            Attack = ConvertUtils.GetDictFloatNotNull("attack", jsonData);
            Defence = ConvertUtils.GetDictFloatNotNull("defence", jsonData);
            Range = ConvertUtils.GetDictFloatNotNull("range", jsonData);
            Speed = ConvertUtils.GetDictFloatNotNull("speed", jsonData);
            BattleSpeed = ConvertUtils.GetDictFloatNotNull("battleSpeed", jsonData);
            Carry = ConvertUtils.GetDictFloatNotNull("carry", jsonData);
            Time = ConvertUtils.GetDictIntNotNull("time", jsonData);
            Wood = ConvertUtils.GetDictIntNotNull("wood", jsonData);
            Rock = ConvertUtils.GetDictIntNotNull("rock", jsonData);
            Iron = ConvertUtils.GetDictIntNotNull("iron", jsonData);
            Food = ConvertUtils.GetDictIntNotNull("food", jsonData);
            Crystal = ConvertUtils.GetDictIntNotNull("crystal", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
            Exp = ConvertUtils.GetDictFloatNotNull("exp", jsonData);
            CostBuff = ConvertUtils.GetDictString("costBuff", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n){
            Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
            Description = ConvertUtils.GetDictString("description", jsonDataI18n);
        }
    }
}
