/*
 * One boost record: a buff id, an icon string and an integer endtime.
 */
namespace UI.main
{
    /**
     * 每一条加成（城市的和建筑的）都抽象出来，也统一数据格式
     */
    public struct CustomCityBoost
    {
        public string bufId;
        public string icon;
        public int endtime;
    }
}
