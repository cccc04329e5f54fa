/*
 * Holds the system mail identifiers, covering alliance membership and leadership changes,
 * purchases, rescue, event rewards and rankings, chat bans, announcements and account binding.
 * They are read from one JSON object. Each constructor passes that object to _init, which fills
 * every private-set string property by looking up its camel-case key with
 * ConvertUtils.GetDictStringNotNull. _initI18n is invoked by two constructors but assigns nothing.
 */
namespace config {

public sealed class SystemMailIds : BaseConfig
{

    /// <summary>
    /// Gives both helpers null. The values that result are whatever
    /// ConvertUtils.GetDictStringNotNull returns for a null object.
    /// </summary>
    public SystemMailIds() {
        _init(null);
        _initI18n(null);
    }
    /// <summary>
    /// Does not call _initI18n, which makes no difference to the properties because that method is
    /// empty.
    /// </summary>
    public SystemMailIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    /// <summary>
    /// _init sets every identifier before _initI18n runs, and _initI18n does not touch them.
    /// </summary>
    public SystemMailIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 回复GM或GS消息提示 @json整型
    /// </summary>
    public string GmMailId { get; private set; }
    /// <summary>
    /// 加入联盟时系统邮件 @json整型
    /// </summary>
    public string JoinUnionId { get; private set; }
    /// <summary>
    /// 邀请联盟时系统邮件 @json整型
    /// </summary>
    public string UnionInviteId { get; private set; }
    /// <summary>
    /// 新玩家欢迎邮件 @json整型
    /// </summary>
    public string WelcomeId { get; private set; }
    /// <summary>
    /// 发送购买系统邮件 @json整型
    /// </summary>
    public string PurchaseId { get; private set; }
    /// <summary>
    /// 发送购买月卡系统邮件 @json整型
    /// </summary>
    public string PurchaseMonthId { get; private set; }
    /// <summary>
    /// 营救什么玩家 @json整型
    /// </summary>
    public string RescuedRoleId { get; private set; }
    /// <summary>
    /// 营救奖励什么样的 @json整型
    /// </summary>
    public string RescuedRewardId { get; private set; }
    /// <summary>
    /// 个人限时活动奖励邮件 @json整型
    /// </summary>
    public string PersonalEventAwardId { get; private set; }
    /// <summary>
    /// 联盟限时活动奖励邮件 @json整型
    /// </summary>
    public string UnionEventAwardId { get; private set; }
    /// <summary>
    /// 个人限时活动排名 @json整型
    /// </summary>
    public string PersonalEventRankAwardId { get; private set; }
    /// <summary>
    /// 联盟限时活动排名 @json整型
    /// </summary>
    public string UnionEventRankAwardId { get; private set; }
    /// <summary>
    /// 弹劾联盟邮件 @json整型
    /// </summary>
    public string ReplaceLeaderId { get; private set; }
    /// <summary>
    /// 传呈盟主联盟邮件 @json整型
    /// </summary>
    public string TransferLeaderId { get; private set; }
    /// <summary>
    /// 被踢出联盟 @json整型
    /// </summary>
    public string BeKickedId { get; private set; }
    /// <summary>
    /// 解散联盟邮件 @json整型
    /// </summary>
    public string DisbandUnionId { get; private set; }
    /// <summary>
    /// 撤销已有的集结 @json整型
    /// </summary>
    public string CancelRallyId { get; private set; }
    /// <summary>
    /// 被遣返邮件 @json整型
    /// </summary>
    public string BeSentBackId { get; private set; }
    /// <summary>
    /// 被大赦玩家，发送被大赦邮件 @json整型
    /// </summary>
    public string AmnestyId { get; private set; }
    /// <summary>
    /// 挖掘者你找到宝藏啦 @json整型
    /// </summary>
    public string DigTreasureId { get; private set; }
    /// <summary>
    /// 禁言 @json整型
    /// </summary>
    public string ForbidChatId { get; private set; }
    /// <summary>
    /// 解除禁言 @json整型
    /// </summary>
    public string UnForbidChatId { get; private set; }
    /// <summary>
    /// 游戏的更新及维护公告 @json整型
    /// </summary>
    public string UpdateAnnouncementId { get; private set; }
    /// <summary>
    /// 绑定账号 @json整型
    /// </summary>
    public string BindingAccountId { get; private set; }

    /// <summary>
    /// The only place the properties are assigned. The key for each is its name with a lower-case
    /// first letter, for example GmMailId reads "gmMailId". Renaming a property without updating
    /// its key here would leave it reading the old entry.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        GmMailId = ConvertUtils.GetDictStringNotNull("gmMailId", jsonData);
        JoinUnionId = ConvertUtils.GetDictStringNotNull("joinUnionId", jsonData);
        UnionInviteId = ConvertUtils.GetDictStringNotNull("unionInviteId", jsonData);
        WelcomeId = ConvertUtils.GetDictStringNotNull("welcomeId", jsonData);
        PurchaseId = ConvertUtils.GetDictStringNotNull("purchaseId", jsonData);
        PurchaseMonthId = ConvertUtils.GetDictStringNotNull("purchaseMonthId", jsonData);
        RescuedRoleId = ConvertUtils.GetDictStringNotNull("rescuedRoleId", jsonData);
        RescuedRewardId = ConvertUtils.GetDictStringNotNull("rescuedRewardId", jsonData);
        PersonalEventAwardId = ConvertUtils.GetDictStringNotNull("personalEventAwardId", jsonData);
        UnionEventAwardId = ConvertUtils.GetDictStringNotNull("unionEventAwardId", jsonData);
        // The event award and event rank award identifiers come in personal and alliance pairs,
        // each with its own key, so all four can differ.
        PersonalEventRankAwardId = ConvertUtils.GetDictStringNotNull("personalEventRankAwardId", jsonData);
        UnionEventRankAwardId = ConvertUtils.GetDictStringNotNull("unionEventRankAwardId", jsonData);
        ReplaceLeaderId = ConvertUtils.GetDictStringNotNull("replaceLeaderId", jsonData);
        TransferLeaderId = ConvertUtils.GetDictStringNotNull("transferLeaderId", jsonData);
        BeKickedId = ConvertUtils.GetDictStringNotNull("beKickedId", jsonData);
        DisbandUnionId = ConvertUtils.GetDictStringNotNull("disbandUnionId", jsonData);
        CancelRallyId = ConvertUtils.GetDictStringNotNull("cancelRallyId", jsonData);
        BeSentBackId = ConvertUtils.GetDictStringNotNull("beSentBackId", jsonData);
        AmnestyId = ConvertUtils.GetDictStringNotNull("amnestyId", jsonData);
        DigTreasureId = ConvertUtils.GetDictStringNotNull("digTreasureId", jsonData);
        ForbidChatId = ConvertUtils.GetDictStringNotNull("forbidChatId", jsonData);
        // The key keeps the inner capital, "unForbidChatId", so a JSON entry spelled
        // "unforbidChatId" would not match.
        UnForbidChatId = ConvertUtils.GetDictStringNotNull("unForbidChatId", jsonData);
        UpdateAnnouncementId = ConvertUtils.GetDictStringNotNull("updateAnnouncementId", jsonData);
        BindingAccountId = ConvertUtils.GetDictStringNotNull("bindingAccountId", jsonData);
    }

    /// <summary>
    /// Has no body, so no localized text is read for system mail.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
