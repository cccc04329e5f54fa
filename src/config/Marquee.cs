/*
 * Describes one marquee message. _init reads the id and three integer timing fields (round,
 * interval, lastTime) from the main LitJson data, and _initI18n reads the displayed text from the
 * i18n object. The constructors choose which readers run. The values are fixed afterwards, since
 * the setters are private.
 */
using UnityEngine;

namespace config
{ 
	// 对应 Marquee.json
	public sealed class Marquee : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public Marquee()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public Marquee(LitJson.JsonData jsonData)
        {
            // Text stays null here; only the id and the timing fields are filled.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public Marquee(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		// 走马灯ID
		public string Id { get; private set; }

		// i18n 内容
		public string Text { get; private set; }

		// 轮次
		public int Round { get; private set; }

		// 间隔
		public int Interval { get; private set; }

		// 持续时间
		public int LastTime { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// All three timing values use the NotNull int reader and are stored as the JSON gives
			// them; nothing here converts units or checks ranges.
			Round = ConvertUtils.GetDictIntNotNull("round", jsonData);
			Interval = ConvertUtils.GetDictIntNotNull("interval", jsonData);
			LastTime = ConvertUtils.GetDictIntNotNull("lastTime", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Text = ConvertUtils.GetDictStringNotNull("text", jsonDataI18n);
        }
    }
}
