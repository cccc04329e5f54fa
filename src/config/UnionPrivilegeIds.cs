/*
 * Config record mapping each union privilege to its id string, with nineteen properties read from
 * JSON keys that match the property names in camelCase. It keeps the same three-constructor
 * pattern as the other union id records, so ConfigHash and ConfigList can build it by reflection.
 * The property comments give each id's meaning; the string values are whatever the config data
 * supplies.
 */
using LitJson;

namespace config
{
	/// <summary>
	/// 工会荣誉id
	/// </summary>
	public sealed class UnionPrivilegeIds : BaseConfig
	{
		/// <summary>
		/// Parameterless constructor needed by the new() constraint on the config containers. It
		/// passes null to both init methods, so every property is still assigned through
		/// ConvertUtils.
		/// </summary>
		public UnionPrivilegeIds()
		{
			this._init(null);
			this._initI18n(null);
		}
		
		/// <summary>
		/// Chosen by reflection when a container is built from one JsonData; the localisation step
		/// is skipped.
		/// </summary>
		public UnionPrivilegeIds(JsonData jsonData)
		{
			this._init(jsonData);
		}

		/// <summary>
		/// Chosen when a container also gets a localisation object; that object's matching entry,
		/// or an empty JsonData, arrives as the second argument.
		/// </summary>
		public UnionPrivilegeIds(JsonData jsonData, JsonData jsonDataI18n)
		{
			this._init(jsonData);
			this._initI18n(jsonDataI18n);
		}
	
		/// <summary>
		/// 变更工会旗帜
		/// </summary>
		public string ChangeUnionFlagId { get; private set; }

		/// <summary>
		/// 更改工会名称和简称
		/// </summary>
		public string EditUnionNameAndTagId { get; private set; }

		/// <summary>
		/// 选择工会语言
		/// </summary>
		public string ChooseUnionLanguageId { get; private set; }

		/// <summary>
		/// 共享工会。
		/// </summary>
		public string ShareUnionId { get; private set; }

		/// <summary>
		/// 编辑工会简介
		/// </summary>
		public string EditUnionIntroId { get; private set; }

		/// <summary>
		/// 编辑工会公告
		/// </summary>
		public string EditUnionAnnouncementId { get; private set; }

		/// <summary>
		/// 提拔会员。
		/// </summary>
		public string PromoteMembersId { get; private set; }

		/// <summary>
		/// 降低成员评级。
		/// </summary>
		public string DemoteMembersId { get; private set; }

		/// <summary>
		/// 踢会员出会
		/// </summary>
		public string KickMembersId { get; private set; }

		/// <summary>
		/// 创建工会城堡
		/// </summary>
		public string CreateUnionCastleId { get; private set; }

		/// <summary>
		/// 设置招募和申请。
		/// </summary>
		public string OpenRecruitmentAndApplicationsId { get; private set; }

		/// <summary>
		/// 删除艦队外交資訊。
		/// </summary>
		public string DeleteDiplomacyMessagesId { get; private set; }

		/// <summary>
		/// 研究工会科技
		/// </summary>
		public string ResearchUnionTechnologyId { get; private set; }

		/// <summary>
		/// 召唤漩涡。
		/// </summary>
		public string SummonVortexId { get; private set; }

		/// <summary>
		/// 管理会员申请
		/// </summary>
		public string ManageApplicationsId { get; private set; }

		/// <summary>
		/// 邀请加入工会
		/// </summary>
		public string InviteToUnionId { get; private set; }

		/// <summary>
		/// 给工会发送邮件
		/// </summary>
		public string SendUnionMailId { get; private set; }

		/// <summary>
		/// 查看队伍位置(不可多选)
		/// </summary>
		public string ShowUnionLocationId { get; private set; }

		/// <summary>
		/// 查看队伍在线状态(不可多选)
		/// </summary>
		public string ShowUnionOnlineId { get; private set; }

		/// <summary>
		/// Each line reads one key with ConvertUtils.GetDictStringNotNull. A new privilege needs a
		/// property plus a line here, spelled exactly as the key appears in the data, because that
		/// key string is the only link between the data and the property.
		/// </summary>
		private void _init(JsonData jsonData)
		{
			this.ChangeUnionFlagId = ConvertUtils.GetDictStringNotNull("changeUnionFlagId", jsonData);
			this.EditUnionNameAndTagId = ConvertUtils.GetDictStringNotNull("editUnionNameAndTagId", jsonData);
			this.ChooseUnionLanguageId = ConvertUtils.GetDictStringNotNull("chooseUnionLanguageId", jsonData);
			this.ShareUnionId = ConvertUtils.GetDictStringNotNull("shareUnionId", jsonData);
			this.EditUnionIntroId = ConvertUtils.GetDictStringNotNull("editUnionIntroId", jsonData);
			this.EditUnionAnnouncementId = ConvertUtils.GetDictStringNotNull("editUnionAnnouncementId", jsonData);
			this.PromoteMembersId = ConvertUtils.GetDictStringNotNull("promoteMembersId", jsonData);
			this.DemoteMembersId = ConvertUtils.GetDictStringNotNull("demoteMembersId", jsonData);
			this.KickMembersId = ConvertUtils.GetDictStringNotNull("kickMembersId", jsonData);
			this.CreateUnionCastleId = ConvertUtils.GetDictStringNotNull("createUnionCastleId", jsonData);
			this.OpenRecruitmentAndApplicationsId = ConvertUtils.GetDictStringNotNull("openRecruitmentAndApplicationsId", jsonData);
			this.DeleteDiplomacyMessagesId = ConvertUtils.GetDictStringNotNull("deleteDiplomacyMessagesId", jsonData);
			this.ResearchUnionTechnologyId = ConvertUtils.GetDictStringNotNull("researchUnionTechnologyId", jsonData);
			this.SummonVortexId = ConvertUtils.GetDictStringNotNull("summonVortexId", jsonData);
			this.ManageApplicationsId = ConvertUtils.GetDictStringNotNull("manageApplicationsId", jsonData);
			this.InviteToUnionId = ConvertUtils.GetDictStringNotNull("inviteToUnionId", jsonData);
			this.SendUnionMailId = ConvertUtils.GetDictStringNotNull("sendUnionMailId", jsonData);
			this.ShowUnionLocationId = ConvertUtils.GetDictStringNotNull("showUnionLocationId", jsonData);
			this.ShowUnionOnlineId = ConvertUtils.GetDictStringNotNull("showUnionOnlineId", jsonData);
		}

		/// <summary>
		/// This record has no localised fields, so the data is not read.
		/// </summary>
		private void _initI18n(JsonData jsonDataI18n)
		{
		}
	}
}
