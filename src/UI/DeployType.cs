/*
 * Implicit values, so DEPLOY_UNION_CASTLE is 0 and the default.
 */
namespace UI
{
    /**
     * 布局模式中的子类型，表示此布局模式是由哪一个按钮事件触发
     */
    public enum DeployType
    {
        DEPLOY_UNION_CASTLE,    // 部署联盟要塞
        DEPLOY_VORTEX           // 部署虚空之井
    }
}
