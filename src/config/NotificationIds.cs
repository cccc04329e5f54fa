/*
 * Holds the notification identifiers for push and alert events, covering finished building,
 * research and training, enemy scouting and attacks, shield expiry, rallies, prisoner events, mail
 * and returning troops. Every constructor sends its JSON object to _init. _init reads each
 * identifier through ConvertUtils.GetDictStringNotNull under the property's camel-case name and
 * stores it as a string behind a private setter. _initI18n is called by the parameterless and
 * two-argument constructors but sets nothing.
 */
namespace config {

public sealed class NotificationIds : BaseConfig
{

    /// <summary>
    /// Passes null to both helpers. The resulting values depend on how
    /// ConvertUtils.GetDictStringNotNull handles a missing object.
    /// </summary>
    public NotificationIds() {
        _init(null);
        _initI18n(null);
    }
    /// <summary>
    /// Skips _initI18n. Since that method is empty, the instance ends up the same as one built with
    /// an i18n object.
    /// </summary>
    public NotificationIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    /// <summary>
    /// _init runs before _initI18n, but only _init assigns anything.
    /// </summary>
    public NotificationIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 完成建筑 @json整型
    /// </summary>
    public string CompleteBuildingId { get; private set; }
    /// <summary>
    /// 完成科技 @json整型
    /// </summary>
    public string CompleteTechnologyId { get; private set; }
    /// <summary>
    /// 完成征兵 @json整型
    /// </summary>
    public string CompleteRecruitId { get; private set; }
    /// <summary>
    /// 完成治疗 @json整型
    /// </summary>
    public string CompleteHealId { get; private set; }
    /// <summary>
    /// 完成锻造 @json整型
    /// </summary>
    public string CompleteForgeId { get; private set; }
    /// <summary>
    /// 资源满 @json整型
    /// </summary>
    public string ResourceFullId { get; private set; }
    /// <summary>
    /// 领取在线奖励 @json整型
    /// </summary>
    public string OnlineAwardId { get; private set; }
    /// <summary>
    /// 体力回满 @json整型
    /// </summary>
    public string StaminaFullId { get; private set; }
    /// <summary>
    /// 敌军侦察 @json整型
    /// </summary>
    public string EnemyScoutId { get; private set; }
    /// <summary>
    /// 敌军攻击 @json整型
    /// </summary>
    public string EnemyAttackId { get; private set; }
    /// <summary>
    /// 受到超级矿集结 @json整型
    /// </summary>
    public string EnemyRallyId { get; private set; }
    /// <summary>
    /// 保护罩快消失 @json整型
    /// </summary>
    public string ProtectEndSoonId { get; private set; }
    /// <summary>
    /// 保护罩消失了 @json整型
    /// </summary>
    public string ProtectEndId { get; private set; }
    /// <summary>
    /// 联盟礼包推送 @json整型
    /// </summary>
    public string UnionGiftId { get; private set; }
    /// <summary>
    /// 王城被攻击 @json整型
    /// </summary>
    public string UnionCastleBeAttackedId { get; private set; }
    /// <summary>
    /// 盟友超矿集结 @json整型
    /// </summary>
    public string AllyShortTimeRallyId { get; private set; }
    /// <summary>
    /// 被盟友超矿集结 @json整型
    /// </summary>
    public string AllyBeShortTimeRalliedId { get; private set; }
    /// <summary>
    /// 野蛮人集结 @json整型
    /// </summary>
    public string BarbarianRallyId { get; private set; }
    /// <summary>
    /// 野蛮怪Boss打开下线推送 @json整型
    /// </summary>
    public string OpenVortexId { get; private set; }
    /// <summary>
    /// 俘虏可以被处死邮件 @json整型
    /// </summary>
    public string PrisonerCouldKillId { get; private set; }
    /// <summary>
    /// 俘虏中毒推送 @json整型
    /// </summary>
    public string PrisonerPoisonedId { get; private set; }
    /// <summary>
    /// 君主被处决推送 @json整型
    /// </summary>
    public string LordBeReleasedId { get; private set; }
    /// <summary>
    /// 君主被营救推送 @json整型
    /// </summary>
    public string LordBeRescuedId { get; private set; }
    /// <summary>
    /// 限时活动开启推送 @json整型
    /// </summary>
    public string TempleEventBeginningId { get; private set; }
    /// <summary>
    /// 联盟邮件推送 @json整型
    /// </summary>
    public string UnionMailId { get; private set; }
    /// <summary>
    /// 玩家发送个人邮件 @json整型
    /// </summary>
    public string PersonMailId { get; private set; }
    /// <summary>
    /// 部队归来通知 @json整型
    /// </summary>
    public string TroopsReturnId { get; private set; }

    /// <summary>
    /// The only writer of the properties. Each line pairs a property with its name lower-cased at
    /// the first letter, for example TroopsReturnId with "troopsReturnId". A key that does not
    /// match the JSON spelling exactly reads a different entry.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        CompleteBuildingId = ConvertUtils.GetDictStringNotNull("completeBuildingId", jsonData);
        CompleteTechnologyId = ConvertUtils.GetDictStringNotNull("completeTechnologyId", jsonData);
        CompleteRecruitId = ConvertUtils.GetDictStringNotNull("completeRecruitId", jsonData);
        CompleteHealId = ConvertUtils.GetDictStringNotNull("completeHealId", jsonData);
        CompleteForgeId = ConvertUtils.GetDictStringNotNull("completeForgeId", jsonData);
        ResourceFullId = ConvertUtils.GetDictStringNotNull("resourceFullId", jsonData);
        OnlineAwardId = ConvertUtils.GetDictStringNotNull("onlineAwardId", jsonData);
        // StaminaFullId also appears on NPCTipIds under the same key. It is a separate value here
        // because it comes from this table's JSON object.
        StaminaFullId = ConvertUtils.GetDictStringNotNull("staminaFullId", jsonData);
        EnemyScoutId = ConvertUtils.GetDictStringNotNull("enemyScoutId", jsonData);
        EnemyAttackId = ConvertUtils.GetDictStringNotNull("enemyAttackId", jsonData);
        EnemyRallyId = ConvertUtils.GetDictStringNotNull("enemyRallyId", jsonData);
        // ProtectEndSoonId and ProtectEndId use distinct keys, "protectEndSoonId" and
        // "protectEndId", so the two shield notifications can be given different identifiers.
        ProtectEndSoonId = ConvertUtils.GetDictStringNotNull("protectEndSoonId", jsonData);
        ProtectEndId = ConvertUtils.GetDictStringNotNull("protectEndId", jsonData);
        UnionGiftId = ConvertUtils.GetDictStringNotNull("unionGiftId", jsonData);
        UnionCastleBeAttackedId = ConvertUtils.GetDictStringNotNull("unionCastleBeAttackedId", jsonData);
        // AllyShortTimeRallyId and AllyBeShortTimeRalliedId differ only in wording, so take care
        // to keep each key on its own line when editing.
        AllyShortTimeRallyId = ConvertUtils.GetDictStringNotNull("allyShortTimeRallyId", jsonData);
        AllyBeShortTimeRalliedId = ConvertUtils.GetDictStringNotNull("allyBeShortTimeRalliedId", jsonData);
        BarbarianRallyId = ConvertUtils.GetDictStringNotNull("barbarianRallyId", jsonData);
        OpenVortexId = ConvertUtils.GetDictStringNotNull("openVortexId", jsonData);
        PrisonerCouldKillId = ConvertUtils.GetDictStringNotNull("prisonerCouldKillId", jsonData);
        PrisonerPoisonedId = ConvertUtils.GetDictStringNotNull("prisonerPoisonedId", jsonData);
        LordBeReleasedId = ConvertUtils.GetDictStringNotNull("lordBeReleasedId", jsonData);
        LordBeRescuedId = ConvertUtils.GetDictStringNotNull("lordBeRescuedId", jsonData);
        TempleEventBeginningId = ConvertUtils.GetDictStringNotNull("templeEventBeginningId", jsonData);
        // UnionMailId also exists on PersonMailIds. Each class reads its own JSON object, so the
        // two values are unrelated.
        UnionMailId = ConvertUtils.GetDictStringNotNull("unionMailId", jsonData);
        PersonMailId = ConvertUtils.GetDictStringNotNull("personMailId", jsonData);
        TroopsReturnId = ConvertUtils.GetDictStringNotNull("troopsReturnId", jsonData);
    }

    /// <summary>
    /// Has no body, so the i18n argument does not change any notification identifier.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
