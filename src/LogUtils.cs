using UnityEngine;

/// <summary>
/// Log helpers: a message with arguments is a format string ("disconnect:{0}"), otherwise it is
/// logged as given.
/// </summary>
public static class LogUtils
{
    public static void D(object msg, params object[] args)
    {
        Debug.Log(_format(msg, args));
    }

    public static void E(object msg, params object[] args)
    {
        Debug.LogError(_format(msg, args));
    }

    private static object _format(object msg, object[] args)
    {
        if (args != null && args.Length > 0)
        {
            return string.Format(msg.ToString(), args);
        }
        return msg;
    }
}
