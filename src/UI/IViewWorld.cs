using UnityEngine;
using FairyGUI;

namespace UI
{
    /// <summary>
    /// Per the notes below, factories call Init after creation and ResetPosition before pooling;
    /// UpdateUI and TempVisible may be left empty.
    /// </summary>
    public interface IViewWorld
    {
        /**
         * 实例创建出来之后，传入建筑的世界坐标和初始化数据
         * 由工厂类调用该实例的顶层方法，顶层方法调用接口方法初始化，统一了初始化规则
         */
        void Init(Vector3 worldPosition, Params _params);

        /**
         * 当界面的实例被缓存进池子时，重置实例到零点状态，配合工厂类进行缓存逻辑
         */
        void ResetPosition();

        /**
         * 返回界面
         */
        GComponent GetUI();

        /**
         * 从管理类中把实例对监听的引用去掉
         */
        void RemoveObserver();

        /**
         * 销毁对象，子类实现此接口
         */
        void Dispose();

        // 实例刷新数据和显示状态，回调时调用，可以不实现
        void UpdateUI();

        // 时间进度条限时刷新接口
        void TimeProgress();

        // 对象临时性的显示或消失，使用管理类可以临时显示某个实例，实例上次的坐标会被保留。可以不实现
        void TempVisible(bool visible);
    }
}
