using FairyGUI;

namespace UI
{
    /**
     * 接口：界面
     */
    public interface IView
    {
        /**
         * 界面的初始化
         * 主要是为界面的参数赋值
         */
        void Init(Params _params);

        /**
         * 根据_params中传入的参数获取数据
         */
        void InitData();

        /**
         * 返回FGUI界面
         */
        GComponent GetUI();

        /**
         * 打开界面时，界面上需要更新的内容，例如关闭界面后建筑等级发生了变化
         * 需要根据返回的数据重新绘制界面，可以不使用
         */
        void UpdateUI();

        // 设置背景和其它界面的关系
        bool IsWindow { get; set; }

        /**
         * _params等也可以通过IView参数传入，要求IView实例必须实现接口
         * IView作为参数的方式避免了重复的功能代码（重建界面，获取数据等等）
         * 由于某些界面关系特殊，方法需要从界面管理器中取得，干脆界面管理器
         * 依次调用界面提供的方法，可以使界面管理器的调用层次整齐一些，就单出来了三个方法
         */

        // 关闭界面之前调用，BeforeClose和OnClose被分开是为了避免重复代码
        void BeforeClose();

        // 打开界面之前调用
        void BeforeOpen();

        /**
         * 打开界面的动作
         */
        void OnOpen();

        /**
        * 关闭界面的动作
        */
        void OnClose();

        /**
         * 销毁一个界面时，可以用于界面内的业务逻辑，FGUI组件的清理在UIManager中完成
         */
        void Dispose();

        /**
         * 将界面加入缓存池
         */
        void ReturnToPool();

        /**
         * 将界面重缓存池拿出时，调用此接口更新界面
         */
        void ResetFromPool(Params _viewParams);

        /**
         * 有时间进度的界面，时间在进度条上的进度
         */
        void TimeProgress();

        /**
         * 点击界面空白区，是否关闭界面
         */
        bool IsTouchClosable();

        /**
         * 返回界面中响应新手引导事件的对象
         */
        GObject ObjectForGuide(string id);

        /**
         * 获取这个界面打开时，应该显示的背景类型
         */
        BackgroundOption Background();
    }
}
