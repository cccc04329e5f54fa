/*
 * Value-type record pairing an officer slot index with a position key and a hero id; it is copied
 * on assignment.
 */
namespace UI.castle
{
    /**
     * 从服务器返回的，城市官员的数据格式抽象出一个结构体，便于UI的初始化
     */
    public struct CityOfficerData
    {
        public string positonKey;           // _Hxx的形式，作为OSS系统返回的键值
        public int grooveIndex;             // 官员槽编号
        public int heroId;                  // 服务器返回的heroId
    }
}
