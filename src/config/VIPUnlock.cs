/*
 * Maps one VIP unlock entry. _init reads the id and the required unlock level from the main
 * LitJson data, and _initI18n reads the localized description. The constructors differ only in
 * which of the two readers they run.
 */
using UnityEngine;

namespace config
{ 
	// 对应 VIPUnlock.json
	public sealed class VIPUnlock : BaseConfig
	{
        /// <summary>
        /// 编辑器模式
        /// </summary>
        public VIPUnlock()
        {
            _init(null);
			_initI18n(null);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        public VIPUnlock(LitJson.JsonData jsonData)
        {
            // Description stays null because the i18n reader is skipped.
            _init(jsonData);
        }

        /// <summary>
        /// 反射模式
        /// </summary>
        /// <param name="jsonData">json数据</param>
        /// <param name="jsonDataI18n">json数据 国际化</param>
        public VIPUnlock(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n)
        {
            _init(jsonData);
			_initI18n(jsonDataI18n);
        }


		public string Id { get; private set; }

		// i18n 功能开发
		public string Description { get; private set; }

		// 解锁对应VIP等级
		public int UnlockLevel { get; private set; }




		private void _init(LitJson.JsonData jsonData)
		{
			Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
			// UnlockLevel is stored as read, with no range check.
			UnlockLevel = ConvertUtils.GetDictIntNotNull("unlockLevel", jsonData);
		}

		private void _initI18n(LitJson.JsonData jsonDataI18n)
		{
			Description = ConvertUtils.GetDictStringNotNull("description", jsonDataI18n);
        }
    }
}
