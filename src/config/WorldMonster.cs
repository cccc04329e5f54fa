/*
 * Loads one world monster row from JSON: health, attack and defence as floats; range, speed,
 * stamina and power as ints; and reward fields. AwardPack, Exp, HeroSoul and KillUnionGift use the
 * plain readers, so Exp and HeroSoul are int? and can be null. All values are set once inside
 * _init.
 */
using System;
using UnityEngine;
using LitJson;

namespace config
{
    ///<summary>
    /// Client configuration
    ///</summary>
    public sealed class WorldMonster : BaseConfig
    {
        public WorldMonster()
        {
            _init(null);
            _initI18n(null);
        }

        public WorldMonster(JsonData jsonData)
        {
            _init(jsonData);
        }

        public WorldMonster(JsonData jsonData, JsonData jsonDataI18n)
        {
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        // 生命
        public float Health { get; private set; }
        // 普攻
        public float Attack { get; private set; }
        // 防御
        public float Defence { get; private set; }
        // 攻击范围
        public int Range { get; private set; }
        // 移动速度
        public int Speed { get; private set; }
        // 需要耐力
        public int NeedStamina { get; private set; }
        // 战力评估
        public int Power { get; private set; }
        // 奖励礼包
        public string AwardPack { get; private set; }
        // 经验
        public int? Exp { get; private set; }
        // 英雄魂玉
        public int? HeroSoul { get; private set; }
        // 联盟礼盒
        public string KillUnionGift { get; private set; }

        /// <summary>
        /// Combat stats are read first with NotNull helpers, and reward fields are read last with
        /// the plain helpers.
        /// </summary>
        private void _init(JsonData jsonData)
        {
            // Health, Attack and Defence are float properties, while Range and Speed below are int
            // properties.
            Health = ConvertUtils.GetDictFloatNotNull("health", jsonData);
            Attack = ConvertUtils.GetDictFloatNotNull("attack", jsonData);
            Defence = ConvertUtils.GetDictFloatNotNull("defence", jsonData);
            Range = ConvertUtils.GetDictIntNotNull("range", jsonData);
            Speed = ConvertUtils.GetDictIntNotNull("speed", jsonData);
            NeedStamina = ConvertUtils.GetDictIntNotNull("needStamina", jsonData);
            Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
            // AwardPack and KillUnionGift are stored as raw strings and not resolved to items
            // here.
            AwardPack = ConvertUtils.GetDictString("awardPack", jsonData);
            // Exp and HeroSoul are int?, so callers must test HasValue before using them, for
            // example before adding Exp to a total.
            Exp = ConvertUtils.GetDictInt("exp", jsonData);
            HeroSoul = ConvertUtils.GetDictInt("heroSoul", jsonData);
            KillUnionGift = ConvertUtils.GetDictString("killUnionGift", jsonData);
        }

        private void _initI18n(JsonData jsonDataI18n)
        {
        }

    }
}
