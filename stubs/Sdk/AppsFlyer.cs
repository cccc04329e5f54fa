// Stand-in for the AppsFlyer SDK (global AppsFlyer class): attribution tracking; calls are accepted and do nothing.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static void trackEvent(string eventName, string eventValue) { }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }

    public static void setCustomerUserID(string id) { }
}
