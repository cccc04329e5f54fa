/*
 * Values run 0 to 2 in declaration order, so an unset BoostValueType field reads as TIME.
 */
namespace UI.main
{
    /**
     * 在CustomCityBoost对象中，endTime属性除了表示时间外，还有多层含义。
     * 此枚举化简了这个问题
     */
    public enum BoostValueType
    {
        TIME,           // 类似资源产出增益的buff，在由加成value控制的固定时间中自动消失
        BUFF,           // 类似联盟科技、英雄属性、时装属性的被动加成，它持续生效，只是有一个开关，无需在意时间
        MULTIPLE        // 类似加速功能的buff，不需要在意时间，在buff生效时，加速对应的功能（如建造、研究等）
    }
}
