/*
 * Applies buffs to assorted player values: task counts, lord experience, talent points, daily
 * union help limits, stamina limit, recovery and cost, idle rewards and identify time. Each method
 * takes a base value from the caller or from Config.Inst.Constants. It passes that value with one
 * buff id from Config.Inst.BuffIds to CommonBuff.ValueWithBuff and turns the float result back
 * into a whole number. IdentifyTime instead buffs a speed derived from the time and converts the
 * result back into a time.
 */
namespace buff {

    using config;
    using data;
    using UnityEngine;

    public class OtherBuff {

        /// <summary>
        /// Backing field for Inst; it stays null until Inst is first read.
        /// </summary>
        static OtherBuff _inst;

        public static OtherBuff Inst {
            get {
                if (_inst == null) {
                    _inst = new OtherBuff();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 内播任务：获得任务数量
        /// </summary>
        /// <returns></returns>
        public int InteriorTaskNumber() {
            int originalNumber = Config.Inst.Constants.InteriorTaskOriginNumber;
            // The (int) cast truncates, unlike the Mathf.RoundToInt used by the stamina methods,
            // so 3.9 gives 3.
            return (int)CommonBuff.Inst.ValueWithBuff(originalNumber, Config.Inst.BuffIds.InteriorTaskNumberId);
        }

        /// <summary>
        /// 联盟任务：获得任务数量
        /// </summary>
        /// <returns></returns>
        public float UnionTaskNumber() {
            int originalNumber = Config.Inst.Constants.UnionTaskOriginNumber;
            // The result is truncated to int before it is returned, so the float it yields is
            // always a whole number.
            return (int)CommonBuff.Inst.ValueWithBuff(originalNumber, Config.Inst.BuffIds.UnionTaskNumberId);
        }

        /// <summary>
        /// 限时任务：时间钻石转换
        /// </summary>
        /// <returns></returns>
        public int TimeTaskTimeDiamond(int needTime) {
            return CommonBuff.Inst.TimeDiamondExchange(needTime);
        }

        /// <summary>
        ///  获取经验
        /// </summary>
        /// <param name="originalExp"></param>
        /// <returns></returns>
        public int LordExp(int originalExp) {
            // Truncates toward zero, like the task count methods.
            return (int)CommonBuff.Inst.ValueWithBuff(originalExp, Config.Inst.BuffIds.LordExpRateId);
        }

        /// <summary>
        /// 获得天赋点
        /// </summary>
        /// <param name="originalPoint"></param>
        /// <returns></returns>
        public int TalentPoint(int originalPoint) {
            // Talent points are scaled by TalentPointId and truncated.
            return (int)CommonBuff.Inst.ValueWithBuff(originalPoint, Config.Inst.BuffIds.TalentPointId);
        }


        /// <summary>
        /// 联盟互助：每日最大建筑互助次数
        /// </summary>
        /// <returns></returns>
        public int MaxBuildingHelpNumber(int originalNumber) {
            // The building and technology limits are both scaled by UnionHelpId, so one buff
            // changes both.
            return (int)CommonBuff.Inst.ValueWithBuff(originalNumber, Config.Inst.BuffIds.UnionHelpId);
        }

        /// <summary>
        /// 联盟互助：每日最大科技互助次数
        /// </summary>
        /// <returns></returns>
        public int MaxTechnologyHelpNumber(int originalNumber) {
            return (int)CommonBuff.Inst.ValueWithBuff(originalNumber, Config.Inst.BuffIds.UnionHelpId);
        }

        /// <summary>
        /// 体力上限
        /// </summary>
        /// <returns></returns>
        public int StaminaLimit() {
            int originalLimit = Config.Inst.Constants.HuntOriginalStamina;
            // The base stamina comes from HuntOriginalStamina, and the result rounds to the
            // nearest int, with halves going to even.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalLimit, Config.Inst.BuffIds.StaminaLimitId));
        }

        /// <summary>
        /// 体力回复速度
        /// </summary>
        /// <returns></returns>
        public int StaminaRecover() {
            int originalRecover = Config.Inst.Constants.OriginalStaminaRecover;
            // The base recovery comes from OriginalStaminaRecover, scaled by StaminaRecoverRateId.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalRecover, Config.Inst.BuffIds.StaminaRecoverRateId));
        }

        /// <summary>
        ///  体力需求
        /// </summary>
        /// <returns></returns>
        public int StaminaNeed(int originalNeed) {
            // The caller's stamina cost is scaled by StaminaNeedReduceId and rounded.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalNeed, Config.Inst.BuffIds.StaminaNeedReduceId));
        }

        /// <summary>
        ///  将领灵魂
        /// </summary>
        /// <param name="originalNumber"></param>
        /// <returns></returns>
        public int AfkHeroSoul(int originalSoul) {
            // The idle hero soul reward is scaled by AfkHeroSoulId and rounded.
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalSoul, Config.Inst.BuffIds.AfkHeroSoulId));
        }

        /// <summary>
        /// 晶石
        /// </summary>
        /// <param name="originalCrystal"></param>
        /// <returns></returns>
        public int AfkCrystal(int originalCrystal) {
            return Mathf.RoundToInt(CommonBuff.Inst.ValueWithBuff(originalCrystal, Config.Inst.BuffIds.AfkCrystalId));
        }

        /// <summary>
        /// 鉴定：时间
        /// </summary>
        /// <param name="originalTime"></param>
        /// <returns></returns>
        public int IdentifyTime(int originalNeedTime) {
            // The time is turned into a speed, buffed by IdentifyRateId and turned back, as
            // MilitaryBuff does for durations.
            float originalSpeed = GameUtils.time2Speed(originalNeedTime);
            originalSpeed = CommonBuff.Inst.ValueWithBuff(originalSpeed, Config.Inst.BuffIds.IdentifyRateId);
            int needTime = GameUtils.speed2Time(originalSpeed);
            return needTime;
        }

    }

}
