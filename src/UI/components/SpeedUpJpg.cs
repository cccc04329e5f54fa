/*
 * Implicit values follow declaration order, from BUILDING at 0 to TROOPMARCHING at 8.
 */
namespace UI.components
{
    /**
     * 加速面板对应的图片类型
     */
    public enum SpeedUpJpg
    {
        BUILDING,
        DIGGING,
        FORGING,
        HEALING,
        RALLYING,
        RESEARCHING,
        TIMETASKING,
        TRAINING,
        TROOPMARCHING
    }
}
