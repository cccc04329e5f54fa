/*
 * Describes one task. _init reads the id, type, sort order, completion type, completion hash and
 * its sub-field, target value, power reward and the IsGradual flag from the main LitJson data.
 * _initI18n reads the localized name. The FINISHTYPE_ constants list the values named for
 * FinishType.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Task.json
	public sealed class Task : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Task()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Task(LitJson.JsonData jsonData)
        {
            // Name is left null when no i18n data is passed.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Task(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }

		public const string FINISHTYPE_NONSTATISTICS = "nonStatistics"; // 无需统计
		public const string FINISHTYPE_STATISTICS = "statistics"; // 统计任务


		// 任务Id
		public string Id { get; private set; }

		// 任务名
		public string Name { get; private set; }

		// 任务类型id
		public string Type { get; private set; }

		// 排序
		public int OrderNum { get; private set; }

		// 完成类型
		public string FinishType { get; private set; }

		// 对应hash
		public string FinishHash { get; private set; }

		// 对应hash对应子字段
		public string FinishHashSubField { get; private set; }

		// 达成目标值
		public int FinishValue { get; private set; }

		// 完成任务可获得的威望值
		public int Power { get; private set; }

		// 是否是渐进任务
		public int IsGradual { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Type = ConvertUtils.GetDictStringNotNull("type", jsonData);
			OrderNum = ConvertUtils.GetDictIntNotNull("orderNum", jsonData);
			FinishType = ConvertUtils.GetDictStringNotNull("finishType", jsonData);
			// FinishHash and FinishHashSubField are optional strings read with GetDictString,
			// while FinishType and FinishValue are required. The hash pair is stored as given and
			// not checked against FinishType.
			FinishHash = ConvertUtils.GetDictString("finishHash", jsonData);
			FinishHashSubField = ConvertUtils.GetDictString("finishHashSubField", jsonData);
			FinishValue = ConvertUtils.GetDictIntNotNull("finishValue", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
			IsGradual = ConvertUtils.GetDictIntNotNull("isGradual", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			// Name is read with the plain GetDictString, unlike the NotNull reader most other
			// config types use for their localized name.
			Name = ConvertUtils.GetDictString("name", jsonDataI18n);
        }
    }
}
