/*
 * Holds thirteen battle and activity report identifiers, covering gathering, scouting, attack and
 * defence, reinforcement, transport and royal-city occupation, read from one JSON object. _init
 * assigns every property from its camel-case key through ConvertUtils.GetDictStringNotNull, and
 * the private setters leave the values fixed afterwards. _initI18n is reachable from two
 * constructors but is empty. All values are strings.
 */
namespace config {

public sealed class ReportIds : BaseConfig
{

    /// <summary>
    /// With null passed in, each property's value comes from whatever
    /// ConvertUtils.GetDictStringNotNull yields for a null object.
    /// </summary>
    public ReportIds() {
        _init(null);
        _initI18n(null);
    }
    public ReportIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    /// <summary>
    /// The second object reaches _initI18n, which has no body, so only jsonData shapes the result.
    /// </summary>
    public ReportIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 采集报告 @json整型
    /// </summary>
    public string CollectReportId { get; private set; }
    /// <summary>
    /// 侦察报告 @json整型
    /// </summary>
    public string ScoutReportId { get; private set; }
    /// <summary>
    /// 玩家打玩家侦查报告 @json整型
    /// </summary>
    public string ScoutUserReportId { get; private set; }
    /// <summary>
    /// 被侦查报告 @json整型
    /// </summary>
    public string BeScoutReportId { get; private set; }
    /// <summary>
    /// 掠夺报告 @json整型
    /// </summary>
    public string HuntReportId { get; private set; }
    /// <summary>
    /// 进攻方报告 @json整型
    /// </summary>
    public string BattleAttackerReportId { get; private set; }
    /// <summary>
    /// 玩家打玩家进攻方战斗报告 @json整型
    /// </summary>
    public string UserBattleAttackerReportId { get; private set; }
    /// <summary>
    /// 防守方报告 @json整型
    /// </summary>
    public string BattleDefenderReportId { get; private set; }
    /// <summary>
    /// 防御方增援报告 @json整型
    /// </summary>
    public string BattleDefenderReinforceReportId { get; private set; }
    /// <summary>
    /// 运输报告 @json整型
    /// </summary>
    public string TransportReportId { get; private set; }
    /// <summary>
    /// 被运输报告不让看到资源 @json整型
    /// </summary>
    public string BeTransportReportId { get; private set; }
    /// <summary>
    /// 防守方（玩家打王城）报告 @json整型
    /// </summary>
    public string BattleOccupyDefenderReportId { get; private set; }
    /// <summary>
    /// 玩家被侦查（玩家打王城）报告 @json整型
    /// </summary>
    public string OccupyBeScoutReportId { get; private set; }

    /// <summary>
    /// Each key is the property name with its first letter lower-cased, e.g.
    /// BattleDefenderReinforceReportId reads "battleDefenderReinforceReportId". Because the
    /// assignments are independent, a new report type only needs a property and one line here.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        CollectReportId = ConvertUtils.GetDictStringNotNull("collectReportId", jsonData);
        ScoutReportId = ConvertUtils.GetDictStringNotNull("scoutReportId", jsonData);
        ScoutUserReportId = ConvertUtils.GetDictStringNotNull("scoutUserReportId", jsonData);
        BeScoutReportId = ConvertUtils.GetDictStringNotNull("beScoutReportId", jsonData);
        HuntReportId = ConvertUtils.GetDictStringNotNull("huntReportId", jsonData);
        BattleAttackerReportId = ConvertUtils.GetDictStringNotNull("battleAttackerReportId", jsonData);
        // UserBattleAttackerReportId and BattleAttackerReportId are read from different keys, so
        // player-against-player attacks can have their own report identifier.
        UserBattleAttackerReportId = ConvertUtils.GetDictStringNotNull("userBattleAttackerReportId", jsonData);
        BattleDefenderReportId = ConvertUtils.GetDictStringNotNull("battleDefenderReportId", jsonData);
        BattleDefenderReinforceReportId = ConvertUtils.GetDictStringNotNull("battleDefenderReinforceReportId", jsonData);
        TransportReportId = ConvertUtils.GetDictStringNotNull("transportReportId", jsonData);
        // BeTransportReportId uses its own key rather than sharing "transportReportId", so the
        // receiving side's report is configured separately.
        BeTransportReportId = ConvertUtils.GetDictStringNotNull("beTransportReportId", jsonData);
        BattleOccupyDefenderReportId = ConvertUtils.GetDictStringNotNull("battleOccupyDefenderReportId", jsonData);
        OccupyBeScoutReportId = ConvertUtils.GetDictStringNotNull("occupyBeScoutReportId", jsonData);
    }

    /// <summary>
    /// Empty, so no localized values are loaded for reports.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
