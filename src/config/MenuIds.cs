/*
 * Maps fourteen menu actions to identifiers read from one JSON object; the actions include
 * details, upgrade, garrison and occupy. The constructors route the data into _init, which fills
 * each private-set property from its camel-case key with ConvertUtils.GetDictStringNotNull. Only
 * the parameterless and two-argument constructors reach _initI18n, which has no body.
 */
namespace config {

public sealed class MenuIds : BaseConfig
{

    /// <summary>
    /// With no data, each property's value depends on what ConvertUtils.GetDictStringNotNull
    /// returns for a null object.
    /// </summary>
    public MenuIds() {
        _init(null);
        _initI18n(null);
    }
    public MenuIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    public MenuIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 详细信息id @json整型
    /// </summary>
    public string DetailId { get; private set; }
    /// <summary>
    /// 前往升级id @json整型
    /// </summary>
    public string UpgradeId { get; private set; }
    /// <summary>
    /// 立即升级id @json整型
    /// </summary>
    public string InstantId { get; private set; }
    /// <summary>
    /// 加速id @json整型
    /// </summary>
    public string AccelerateId { get; private set; }
    /// <summary>
    /// 造型Id @json整型
    /// </summary>
    public string AppearanceId { get; private set; }
    /// <summary>
    /// 任命Id @json整型
    /// </summary>
    public string AppointId { get; private set; }
    /// <summary>
    /// 查询Id @json整型
    /// </summary>
    public string HelpId { get; private set; }
    /// <summary>
    /// 驻防id @json整型
    /// </summary>
    public string GarrisonId { get; private set; }
    /// <summary>
    /// 赠送Id @json整型
    /// </summary>
    public string LargessId { get; private set; }
    /// <summary>
    /// 管理营房id @json整型
    /// </summary>
    public string PrisonerId { get; private set; }
    /// <summary>
    /// 阵型Id @json整型
    /// </summary>
    public string FormationId { get; private set; }
    /// <summary>
    /// 查看玩家Id @json整型
    /// </summary>
    public string ViewId { get; private set; }
    /// <summary>
    /// 占领Id @json整型
    /// </summary>
    public string OccupyId { get; private set; }
    /// <summary>
    /// 征伐Id @json整型
    /// </summary>
    public string EradicateId { get; private set; }

    /// <summary>
    /// The assignments are independent, so their order does not matter. To add a menu entry, add a
    /// new property plus a line here whose key is the property name with its first letter
    /// lower-cased. For example, EradicateId reads "eradicateId".
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        DetailId = ConvertUtils.GetDictStringNotNull("detailId", jsonData);
        UpgradeId = ConvertUtils.GetDictStringNotNull("upgradeId", jsonData);
        InstantId = ConvertUtils.GetDictStringNotNull("instantId", jsonData);
        AccelerateId = ConvertUtils.GetDictStringNotNull("accelerateId", jsonData);
        AppearanceId = ConvertUtils.GetDictStringNotNull("appearanceId", jsonData);
        AppointId = ConvertUtils.GetDictStringNotNull("appointId", jsonData);
        // The key follows the property name exactly, so HelpId is read from "helpId". Renaming the
        // property alone would leave this line reading the old key.
        HelpId = ConvertUtils.GetDictStringNotNull("helpId", jsonData);
        GarrisonId = ConvertUtils.GetDictStringNotNull("garrisonId", jsonData);
        LargessId = ConvertUtils.GetDictStringNotNull("largessId", jsonData);
        PrisonerId = ConvertUtils.GetDictStringNotNull("prisonerId", jsonData);
        FormationId = ConvertUtils.GetDictStringNotNull("formationId", jsonData);
        ViewId = ConvertUtils.GetDictStringNotNull("viewId", jsonData);
        OccupyId = ConvertUtils.GetDictStringNotNull("occupyId", jsonData);
        EradicateId = ConvertUtils.GetDictStringNotNull("eradicateId", jsonData);
    }

    /// <summary>
    /// Has no body, so the i18n object passed by the two-argument constructor is not read.
    /// </summary>
    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
