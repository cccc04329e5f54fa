using System;

namespace UI.building
{
    /**
     * 建筑的基础属性（非战力）加成信息
     */
    public struct BuildingBenifitData
    {
        public string field;        // 属性类型标识符，FoodBase，WoodBase等等
        public string name;         // 属性类型名称，食物产量，木材产量等等
        /// <summary>
        /// Boxed object: check whether it holds a string or a float before casting.
        /// </summary>
        public System.Object value; // 加成值，string or float 类型，配表默认float
        public System.Object nextValue;// 下一级加成值
        public string numberFormat; // 加成数字格式化
        public string buffs;        // 加成属性buff
    }
}
