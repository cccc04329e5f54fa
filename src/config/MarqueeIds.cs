/*
 * Reads three marquee identifiers from a JSON object in _init, with each key being the property
 * name with a lower-case first letter. It keeps them as strings behind private setters.
 */
namespace config {

public sealed class MarqueeIds : BaseConfig
{

    public MarqueeIds() {
        _init(null);
        _initI18n(null);
    }
    public MarqueeIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    public MarqueeIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 跑马灯临时ID @json整型
    /// </summary>
    public string TemporaryId { get; private set; }
    /// <summary>
    /// 召唤英雄跑马灯 @json整型
    /// </summary>
    public string SummonHeroId { get; private set; }
    /// <summary>
    /// 洗沙漏跑马灯 @json整型
    /// </summary>
    public string TempleEventId { get; private set; }

    /// <summary>
    /// The lookups match exact strings, so the JSON must spell "templeEventId" exactly for
    /// TempleEventId to pick up its value.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        TemporaryId = ConvertUtils.GetDictStringNotNull("temporaryId", jsonData);
        SummonHeroId = ConvertUtils.GetDictStringNotNull("summonHeroId", jsonData);
        TempleEventId = ConvertUtils.GetDictStringNotNull("templeEventId", jsonData);
    }

    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
