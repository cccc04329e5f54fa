/*
 * Item categories as integers by declaration order: BAG is 0, DIAMOND is 1 and UNION is 2.
 */
namespace UI.bag
{
    /**
     * 将物品的字符串类型转换成我们定义的整数，方便比较
     */
    public enum HASH_TYPE
    {
        BAG,        // 当面参考item.type为BAG的
        DIAMOND,    // 当面参考item.type为DIAMOND的
        UNION,      // 当面参考item.type为UNION的
    }
}
