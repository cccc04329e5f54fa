/// <summary>
/// 管理客户端缓存Key的文件
/// 注：PlayerPrefs.GetString("Key")，如果没有Key对应的值，会返回空字符串""。不要用null做判断
/// </summary>
public static class PlayerPrefKey
{
    /// <summary>
    /// Saved values are looked up by these strings, so renaming a key loses whatever was stored
    /// under the old one.
    /// </summary>
    public const string UID = "uid";

    public const string PASSPORT = "passport";

    public const string BINDING_PASSPORT = "bindingPassport";

    public const string DEVICE_TOKEN = "deviceToken";

    /// <summary>
    /// 客户端配置数据
    /// </summary>
    public const string CONFIG = "config";

    /// <summary>
    /// 语言包键值前缀
    /// </summary>
    public const string CONFIG_I18N_PREFIX = "config_";

    /// <summary>
    /// 本地化语言
    /// </summary>
    public const string LOCALE = "locale";
}
