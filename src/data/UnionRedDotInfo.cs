/*
 * Holds one int field, diplomacy, for the union red-dot state.
 */
using data;
using nornera.proto;

namespace data
{
public class UnionRedDotInfo
{
    public int diplomacy;        // 外交红点
}
}
