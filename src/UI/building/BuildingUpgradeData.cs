using System;

namespace UI.building
{
    /**
     * 当前建筑的加成升级信息
     */
    public struct BuildingUpgradeData
    {
        public string type;         // 加成值的类型
        public string key;          // 加成值类型的子类型
        /// <summary>
        /// Holds either a string or a boxed float, so test its type first.
        /// </summary>
        public System.Object value; // 加成值，string or float 类型，配表默认float
    }
}
