/*
 * Declares the motion kinds of an effect and the parameterless callback run when an effect ends.
 */
namespace UI
{
    /**
     * 动效事件分类
     */
    public enum EffectType
    {
        BEZIER = 0,             // 单密度贝塞尔曲线
        DIRECT_FLY,             // 一定角度的直线飞行
        TO_CENTER_FLY           // 朝飞行目标中心点的飞行
    }

    // 动效播放完毕的回调类型
    public delegate void EffectEnd();
}
