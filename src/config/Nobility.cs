/*
 * Describes one nobility level. _init reads the id, power, march count, pack code and next-level
 * id from the main LitJson data, and _initI18n reads the localized level name from the i18n data.
 * Levels refer to each other only through the NextNobility string; nothing here resolves that id
 * to another object.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Nobility.json
	public sealed class Nobility : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Nobility()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Nobility(LitJson.JsonData jsonData)
        {
            // Name is not read here and stays null.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Nobility(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		// 公爵等级
		public string Id { get; private set; }

		// i18n 等级名称
		public string Name { get; private set; }

		// 威望
		public int Power { get; private set; }

		// 同时行军队列数量
		public int MarchNumber { get; private set; }

		// 礼包代码 
		public string NobilityPack { get; private set; }

		// 下一等级
		public string NextNobility { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			Power = ConvertUtils.GetDictIntNotNull("power", jsonData);
			MarchNumber = ConvertUtils.GetDictIntNotNull("marchNumber", jsonData);
			// The pack code and next-level id use the plain GetDictString, unlike the NotNull
			// fields above, so they are the parts of a record treated as optional.
			NobilityPack = ConvertUtils.GetDictString("nobilityPack", jsonData);
			NextNobility = ConvertUtils.GetDictString("nextNobility", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Name = ConvertUtils.GetDictStringNotNull("name", jsonDataI18n);
        }
    }
}
