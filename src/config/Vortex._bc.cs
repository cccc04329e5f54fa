/*
 * Represents one arena setup row: soldier, buff and item lists kept as raw strings, wall and arrow
 * tower levels, and a hero given by id, quality, star and level. _init reads every field from a
 * LitJson object. The hero and buff fields use the readers without NotNull, unlike the rest.
 * _initI18n is empty.
 */
using System;
using LitJson;

namespace config {
	/// <summary>
	/// 角斗场
	/// </summary>
	
	public sealed class Vortex : BaseConfig {
	
		/// <summary>
		/// Hero quality names as string constants, one for each grade from white to gold.
		/// </summary>
		public const string HEROQUALITY_WHITE = "white";
	
		public const string HEROQUALITY_GREEN = "green";
	
		public const string HEROQUALITY_BLUE = "blue";
	
		public const string HEROQUALITY_PURPLE = "purple";
	
		public const string HEROQUALITY_GOLD = "gold";

		public Vortex() {
			_init(null);
			_initI18n(null);
		}

		public Vortex(JsonData jsonData) {
			_init(jsonData);
		}

		public Vortex(JsonData jsonData, JsonData jsonDataI18n) {
			_init(jsonData);
			_initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 兵种Id列表
		/// </summary>
		public string SoldierIds { get; private set; }
	
		/// <summary>
		/// 兵种数量列表
		/// </summary>
		public string SoldierNumbers { get; private set; }
	
		/// <summary>
		/// 城墙等级
		/// </summary>
		public int WallLevel { get; private set; }
	
		/// <summary>
		/// 箭塔等级
		/// </summary>
		public int BatteryLevel { get; private set; }
	
		/// <summary>
		/// 无穷的英雄ID，包括战士、巫师等
		/// </summary>
		public string Hero { get; private set; }
	
		/// <summary>
		/// 小紫小蓝传说普通
		/// </summary>
		public string HeroQuality { get; private set; }
	
		/// <summary>
		/// 星级可以不填，也可以上下浮动
		/// </summary>
		public System.Nullable<int> HeroStar { get; private set; }
	
		/// <summary>
		/// 等级可不填，也可以上下浮动
		/// </summary>
		public System.Nullable<int> HeroLevel { get; private set; }
	
		/// <summary>
		/// 技能效果Id列表
		/// </summary>
		public string BuffIds { get; private set; }
	
		/// <summary>
		/// 技能效果值列表
		/// </summary>
		public string BuffValues { get; private set; }
	
		/// <summary>
		/// 道具Id列表
		/// </summary>
		public string ThingIds { get; private set; }
	
		/// <summary>
		/// 道具数量列表
		/// </summary>
		public string Numbers { get; private set; }
		
		/// <summary>
		/// Only this method and the empty _initI18n can assign the properties, so a row cannot be
		/// changed from outside after construction.
		/// </summary>
		private void _init(JsonData jsonData) {
			// List fields such as soldier ids and their counts stay as unsplit strings; nothing in
			// this class parses them.
			SoldierIds = ConvertUtils.GetDictStringNotNull("soldierIds", jsonData);
			SoldierNumbers = ConvertUtils.GetDictStringNotNull("soldierNumbers", jsonData);
			WallLevel = ConvertUtils.GetDictIntNotNull("wallLevel", jsonData);
			BatteryLevel = ConvertUtils.GetDictIntNotNull("batteryLevel", jsonData);
			// Hero, quality and buff fields use GetDictString instead of GetDictStringNotNull; no
			// other string fields in this class are read that way.
			Hero = ConvertUtils.GetDictString("hero", jsonData);
			HeroQuality = ConvertUtils.GetDictString("heroQuality", jsonData);
			// Star and level are typed Nullable<int>, so they can hold no value at all, unlike
			// WallLevel and BatteryLevel.
			HeroStar = ConvertUtils.GetDictInt("heroStar", jsonData);
			HeroLevel = ConvertUtils.GetDictInt("heroLevel", jsonData);
			BuffIds = ConvertUtils.GetDictString("buffIds", jsonData);
			BuffValues = ConvertUtils.GetDictString("buffValues", jsonData);
			// Items and their counts go back to the NotNull reader, like the soldier fields.
			ThingIds = ConvertUtils.GetDictStringNotNull("thingIds", jsonData);
			Numbers = ConvertUtils.GetDictStringNotNull("numbers", jsonData);
		}
		
		private void _initI18n(JsonData jsonDataI18n) {
		}

	}
	
}
