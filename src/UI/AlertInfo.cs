/*
 * Holds one alert's type, source troop, positions, speed, end time and filter flag.
 */
namespace UI
{
	public class AlertInfo
	{
		public int troopId;//哪支部队(玩家建筑是建筑id)
		public AlertType alertType;
		public int xy;
		public int targetXy;
		public float speed; //目标的移动速度
		public int endTime;
		public bool filter;  // 是否需要过滤
	}
}
