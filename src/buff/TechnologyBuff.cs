/*
 * Applies buffs to technology research: the diamond cost of remaining time via CommonBuff, a fixed
 * resource rate, and the research time through the time-to-speed round trip with two speed ids.
 */
namespace buff {

    public class TechnologyBuff {

        static TechnologyBuff _inst;

        public static TechnologyBuff Inst {
            get {
                if (_inst == null) {
                    _inst = new TechnologyBuff();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 科技研究：时间钻石转换
        /// </summary>
        /// <returns></returns>
        public int TechnologyTimeDiamond(int needTime) {
            // Uses the same CommonBuff time-to-diamond rule as the other buff classes.
            return CommonBuff.Inst.TimeDiamondExchange(needTime);
        }

        /// <summary>
        /// 科技研究：资源消耗
        /// </summary>
        /// <returns></returns>
        public float ResourceRate() {
            // Always 1, so any cost multiplied by it stays the same.
            return 1;
        }

        /// <summary>
        /// 科技研究：时间消耗
        /// </summary>
        /// <returns></returns>
        public int TechnologyTime(int originalTime) {
            float originalSpeed = GameUtils.time2Speed(originalTime);
            // Both TechnologySpeedRateId and TechnologySpeedReduceRateId go into one call. config
            // is written out in full because the file has no using for it.
            originalSpeed = CommonBuff.Inst.ValueWithBuff(originalSpeed, config.Config.Inst.BuffIds.TechnologySpeedRateId, config.Config.Inst.BuffIds.TechnologySpeedReduceRateId);
            int needTime = GameUtils.speed2Time(originalSpeed);
            return needTime;
        }

    }

}
