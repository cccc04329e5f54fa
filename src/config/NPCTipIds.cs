/*
 * Holds fourteen NPC tip identifiers, such as those for building, research and troop queues or a
 * full stamina bar, read from one JSON object. _init fills every property by looking up its
 * camel-case key through ConvertUtils.GetDictStringNotNull, and the private setters keep the
 * values fixed after construction. _initI18n runs from two of the constructors but does nothing.
 * Values are stored as strings.
 */
namespace config {

public sealed class NPCTipIds : BaseConfig
{

    /// <summary>
    /// Both helpers get null here, so the result rests entirely on
    /// ConvertUtils.GetDictStringNotNull's handling of a null object.
    /// </summary>
    public NPCTipIds() {
        _init(null);
        _initI18n(null);
    }
    public NPCTipIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    /// <summary>
    /// The i18n object is passed on but never read, because _initI18n is empty.
    /// </summary>
    public NPCTipIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 建筑队列 @json整型
    /// </summary>
    public string BuildingQueueId { get; private set; }
    /// <summary>
    /// 科研队列 @json整型
    /// </summary>
    public string TechnologyQueueId { get; private set; }
    /// <summary>
    /// 装饰队列 @json整型
    /// </summary>
    public string ArmorUpgradeId { get; private set; }
    /// <summary>
    /// 征兵队列 @json整型
    /// </summary>
    public string RecruitSoldierId { get; private set; }
    /// <summary>
    /// 作战锻造 @json整型
    /// </summary>
    public string GetSoldierId { get; private set; }
    /// <summary>
    /// 木材军火 @json整型
    /// </summary>
    public string GetResourceId { get; private set; }
    /// <summary>
    /// 任命 @json整型
    /// </summary>
    public string AppointHeroId { get; private set; }
    /// <summary>
    /// 联盟捐献 @json整型
    /// </summary>
    public string DonateUnionTechnologyId { get; private set; }
    /// <summary>
    /// 召唤英雄 @json整型
    /// </summary>
    public string SummonHeroId { get; private set; }
    /// <summary>
    /// 治疗伤兵 @json整型
    /// </summary>
    public string HealWoundedSoldierId { get; private set; }
    /// <summary>
    /// 伤残兵源 @json整型
    /// </summary>
    public string GetWoundedSoldierId { get; private set; }
    /// <summary>
    /// 离线奖励 @json整型
    /// </summary>
    public string GetAFKAwardId { get; private set; }
    /// <summary>
    /// 军队队列 @json整型
    /// </summary>
    public string TroopsQueueId { get; private set; }
    /// <summary>
    /// 体力回复满 @json整型
    /// </summary>
    public string StaminaFullId { get; private set; }

    /// <summary>
    /// Each property reads the key equal to its name with a lower-case first letter, e.g.
    /// GetAFKAwardId from "getAFKAwardId". The capital letters after the first must match the JSON
    /// exactly.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        BuildingQueueId = ConvertUtils.GetDictStringNotNull("buildingQueueId", jsonData);
        TechnologyQueueId = ConvertUtils.GetDictStringNotNull("technologyQueueId", jsonData);
        ArmorUpgradeId = ConvertUtils.GetDictStringNotNull("armorUpgradeId", jsonData);
        RecruitSoldierId = ConvertUtils.GetDictStringNotNull("recruitSoldierId", jsonData);
        GetSoldierId = ConvertUtils.GetDictStringNotNull("getSoldierId", jsonData);
        GetResourceId = ConvertUtils.GetDictStringNotNull("getResourceId", jsonData);
        AppointHeroId = ConvertUtils.GetDictStringNotNull("appointHeroId", jsonData);
        DonateUnionTechnologyId = ConvertUtils.GetDictStringNotNull("donateUnionTechnologyId", jsonData);
        // SummonHeroId also exists on MarqueeIds, but each class reads it from its own JSON
        // object. The two values are separate and can differ.
        SummonHeroId = ConvertUtils.GetDictStringNotNull("summonHeroId", jsonData);
        HealWoundedSoldierId = ConvertUtils.GetDictStringNotNull("healWoundedSoldierId", jsonData);
        GetWoundedSoldierId = ConvertUtils.GetDictStringNotNull("getWoundedSoldierId", jsonData);
        GetAFKAwardId = ConvertUtils.GetDictStringNotNull("getAFKAwardId", jsonData);
        TroopsQueueId = ConvertUtils.GetDictStringNotNull("troopsQueueId", jsonData);
        // StaminaFullId shares its name and key with the NotificationIds property. The two stay
        // independent because each comes from a different JSON object.
        StaminaFullId = ConvertUtils.GetDictStringNotNull("staminaFullId", jsonData);
    }

    /// <summary>
    /// Empty, so no localized field is set for this table.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
