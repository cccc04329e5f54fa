/*
 * Holds the goods identifiers used for in-game actions and items such as summons, teleport cards
 * and speed-ups, read from a single JSON object. Every constructor runs _init. _init pulls each
 * identifier out of the JSON through ConvertUtils.GetDictStringNotNull and stores it in a property
 * with a private setter, so the values are fixed once construction ends. The parameterless
 * constructor passes null to both helpers, and the two-argument form also hands its second object
 * to _initI18n. Each identifier is held as a string, even though its summary tags it as a JSON
 * integer.
 */
namespace config {

/// <summary>
/// Sealed and derived from BaseConfig. It has the same three-constructor shape and the same _init
/// and _initI18n pair as the other ID tables in this namespace.
/// </summary>
public sealed class GoodsIds : BaseConfig
{

    /// <summary>
    /// Builds an instance with no source data. Both helpers receive null, so what each property
    /// holds depends on how ConvertUtils.GetDictStringNotNull treats a null JSON object.
    /// </summary>
    public GoodsIds() {
        _init(null);
        _initI18n(null);
    }
    /// <summary>
    /// Reads only the main data. _initI18n is not called here, and because its body is empty the
    /// result matches the two-argument form.
    /// </summary>
    public GoodsIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    /// <summary>
    /// _init assigns every property first. _initI18n reads and sets nothing, so the second argument
    /// has no effect on any property.
    /// </summary>
    public GoodsIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 正常召唤ID @json整型
    /// </summary>
    public string NormalCallGoodsId { get; private set; }
    /// <summary>
    /// 高级召唤ID @json整型
    /// </summary>
    public string AdvanceCallGoodsId { get; private set; }
    /// <summary>
    /// 宝石抽取ID @json整型
    /// </summary>
    public string ExtractGemGoodsId { get; private set; }
    /// <summary>
    /// 转生ID @json整型
    /// </summary>
    public string HeroQualityGoodsId { get; private set; }
    /// <summary>
    /// 立即灭火 @json整型
    /// </summary>
    public string ExtinguishFireGoodsId { get; private set; }
    /// <summary>
    /// 自杀 @json整型
    /// </summary>
    public string SuicideGoodsId { get; private set; }
    /// <summary>
    /// 立即处死 @json整型
    /// </summary>
    public string CompleteKillGoodsId { get; private set; }
    /// <summary>
    /// 立即救出 @json整型
    /// </summary>
    public string ReviveGoodsId { get; private set; }
    /// <summary>
    /// 刷新内政任务 @json整型
    /// </summary>
    public string RefreshInteriorTaskGoodsId { get; private set; }
    /// <summary>
    /// 刷新联盟任务 @json整型
    /// </summary>
    public string RefreshUnionTaskGoodsId { get; private set; }
    /// <summary>
    /// 天赋洗点 @json整型
    /// </summary>
    public string ResetTalentPointGoodsId { get; private set; }
    /// <summary>
    /// 解锁造型锁 @json整型
    /// </summary>
    public string LockPrisonerFigureGoodsId { get; private set; }
    /// <summary>
    /// 立即清除 @json整型
    /// </summary>
    public string ClearEquipmentMemoryGoodsId { get; private set; }
    /// <summary>
    /// 记忆残片 @json整型
    /// </summary>
    public string QualityFragmentGoodsId { get; private set; }
    /// <summary>
    /// 改名 @json整型
    /// </summary>
    public string ChangeNameGoodsId { get; private set; }
    /// <summary>
    /// 建筑加速 @json整型
    /// </summary>
    public string AcceleratedGoodsId { get; private set; }
    /// <summary>
    /// 行军加快 @json整型
    /// </summary>
    public string OneHourTrainSpeedUpGoodsId { get; private set; }
    /// <summary>
    /// 封印加速 @json整型
    /// </summary>
    public string OneHourHealSpeedUpGoodsId { get; private set; }
    /// <summary>
    /// 急速归来 @json整型
    /// </summary>
    public string ArmyRecallGoodsId { get; private set; }
    /// <summary>
    /// 转盘币 @json整型
    /// </summary>
    public string WheelCoinsGoodsId { get; private set; }
    /// <summary>
    /// 随机传送卡 @json整型
    /// </summary>
    public string RandomTeleportId { get; private set; }
    /// <summary>
    /// 高级传送卡 @json整型
    /// </summary>
    public string AdvanceTeleportId { get; private set; }
    /// <summary>
    /// 王国传送卡 @json整型
    /// </summary>
    public string KingdomTeleportId { get; private set; }
    /// <summary>
    /// 新手传送卡 @json整型
    /// </summary>
    public string NoviceTeleportId { get; private set; }
    /// <summary>
    /// 铁铲 @json整型
    /// </summary>
    public string UnionShovelId { get; private set; }

    /// <summary>
    /// This is the only method that sets the properties. Each key is the property name with its
    /// first letter lower-cased, for example AdvanceTeleportId comes from "advanceTeleportId". The
    /// lookup matches exact strings, so renaming a property or a JSON key means changing both
    /// places. The assignments don't depend on each other, so their order doesn't matter.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        NormalCallGoodsId = ConvertUtils.GetDictStringNotNull("normalCallGoodsId", jsonData);
        AdvanceCallGoodsId = ConvertUtils.GetDictStringNotNull("advanceCallGoodsId", jsonData);
        ExtractGemGoodsId = ConvertUtils.GetDictStringNotNull("extractGemGoodsId", jsonData);
        HeroQualityGoodsId = ConvertUtils.GetDictStringNotNull("heroQualityGoodsId", jsonData);
        ExtinguishFireGoodsId = ConvertUtils.GetDictStringNotNull("extinguishFireGoodsId", jsonData);
        SuicideGoodsId = ConvertUtils.GetDictStringNotNull("suicideGoodsId", jsonData);
        CompleteKillGoodsId = ConvertUtils.GetDictStringNotNull("completeKillGoodsId", jsonData);
        ReviveGoodsId = ConvertUtils.GetDictStringNotNull("reviveGoodsId", jsonData);
        RefreshInteriorTaskGoodsId = ConvertUtils.GetDictStringNotNull("refreshInteriorTaskGoodsId", jsonData);
        RefreshUnionTaskGoodsId = ConvertUtils.GetDictStringNotNull("refreshUnionTaskGoodsId", jsonData);
        ResetTalentPointGoodsId = ConvertUtils.GetDictStringNotNull("resetTalentPointGoodsId", jsonData);
        LockPrisonerFigureGoodsId = ConvertUtils.GetDictStringNotNull("lockPrisonerFigureGoodsId", jsonData);
        ClearEquipmentMemoryGoodsId = ConvertUtils.GetDictStringNotNull("clearEquipmentMemoryGoodsId", jsonData);
        QualityFragmentGoodsId = ConvertUtils.GetDictStringNotNull("qualityFragmentGoodsId", jsonData);
        ChangeNameGoodsId = ConvertUtils.GetDictStringNotNull("changeNameGoodsId", jsonData);
        AcceleratedGoodsId = ConvertUtils.GetDictStringNotNull("acceleratedGoodsId", jsonData);
        OneHourTrainSpeedUpGoodsId = ConvertUtils.GetDictStringNotNull("oneHourTrainSpeedUpGoodsId", jsonData);
        OneHourHealSpeedUpGoodsId = ConvertUtils.GetDictStringNotNull("oneHourHealSpeedUpGoodsId", jsonData);
        ArmyRecallGoodsId = ConvertUtils.GetDictStringNotNull("armyRecallGoodsId", jsonData);
        WheelCoinsGoodsId = ConvertUtils.GetDictStringNotNull("wheelCoinsGoodsId", jsonData);
        // The four teleport identifiers and UnionShovelId end in Id rather than GoodsId, and their
        // keys follow that shorter form. For example, the key is "randomTeleportId", not
        // "randomTeleportGoodsId".
        RandomTeleportId = ConvertUtils.GetDictStringNotNull("randomTeleportId", jsonData);
        AdvanceTeleportId = ConvertUtils.GetDictStringNotNull("advanceTeleportId", jsonData);
        KingdomTeleportId = ConvertUtils.GetDictStringNotNull("kingdomTeleportId", jsonData);
        NoviceTeleportId = ConvertUtils.GetDictStringNotNull("noviceTeleportId", jsonData);
        UnionShovelId = ConvertUtils.GetDictStringNotNull("unionShovelId", jsonData);
    }

    /// <summary>
    /// Empty, so no localized data is read for this table, even when the two-argument constructor
    /// passes an object.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
