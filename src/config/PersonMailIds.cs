/*
 * Reads two personal-mail identifiers, one for mail to a player and one for mail to allies, from a
 * JSON object in _init. It stores them as strings behind private setters.
 */
namespace config {

public sealed class PersonMailIds : BaseConfig
{

    public PersonMailIds() {
        _init(null);
        _initI18n(null);
    }
    public PersonMailIds(LitJson.JsonData jsonData) {
        _init(jsonData);
    }
    public PersonMailIds(LitJson.JsonData jsonData, LitJson.JsonData jsonDataI18n) {
        _init(jsonData);
        _initI18n(jsonDataI18n);
    }
    /// <summary>
    /// 玩家发的个人邮件 @json整型
    /// </summary>
    public string UserMailId { get; private set; }
    /// <summary>
    /// 玩家发的个人对盟友邮件 @json整型
    /// </summary>
    public string UnionMailId { get; private set; }

    /// <summary>
    /// Keys are the property names with a lower-case first letter. UnionMailId here is separate
    /// from the NotificationIds property of the same name.
    /// </summary>
    private void _init(LitJson.JsonData jsonData){
        UserMailId = ConvertUtils.GetDictStringNotNull("userMailId", jsonData);
        UnionMailId = ConvertUtils.GetDictStringNotNull("unionMailId", jsonData);
    }

    private void _initI18n(LitJson.JsonData jsonDataI18n){
    }

    
}
}
