/*
 * Sends login and purchase events to Firebase Analytics, Facebook and AppsFlyer, and sends custom
 * AppsFlyer events and the AppsFlyer customer user ID. It works through one lazily created shared
 * instance. Init must run first for Firebase events to be logged. Before that, Firebase calls are
 * skipped, but Facebook and AppsFlyer are still called.
 */
using System.Collections.Generic;
using Facebook.Unity;
using Firebase.Analytics;
using UnityEngine.Purchasing;

public class AnalyticsService
{
    private Firebase.FirebaseApp firebaseApp;

    private static AnalyticsService _inst;

    public static AnalyticsService Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new AnalyticsService();
            }

            return _inst;
        }
    }

    public void Init()
    {
        firebaseApp = Firebase.FirebaseApp.DefaultInstance;
    }

    public void LogLogin()
    {
        if (firebaseApp != null)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
        }
        AppsFlyer.trackEvent("af_login", null);
    }

    public void LogPurchase(Product product, float dollarSetting)
    {
        // The price is formatted to two decimals once and reused everywhere. For example, 4.5
        // becomes "4.50", which goes as text to Firebase and AppsFlyer and is parsed back to a
        // float for Facebook.
        string price = dollarSetting.ToString("0.00");
        string currency = "USD";
        Firebase.Analytics.Parameter[] LogPurchaseParameterc =
            {
                new Firebase.Analytics.Parameter("product_id", product.definition.id),
                new Firebase.Analytics.Parameter(FirebaseAnalytics.ParameterPrice, price),
                new Firebase.Analytics.Parameter(FirebaseAnalytics.ParameterCurrency, currency)
            };
        if (firebaseApp != null)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("in_app_purchase", LogPurchaseParameterc);
        }
        FB.LogPurchase(float.Parse(price), currency);
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("af_content_id", product.definition.id);
        dict.Add("af_currency", currency);
        dict.Add("af_revenue", price);
        dict.Add("af_content_type", product.definition.id);
        AppsFlyer.trackRichEvent("af_purchase", dict);
    }

    /// <summary>
    /// AF自定义打点
    /// </summary>
    /// <param name="events">事件名</param>
    /// <param name="param">参数</param>
    public void AF_setCustomerLog(AF_CUSTOMER_EVENT events, Dictionary<string, string> param = null)
    {
        // A missing parameter set is replaced by an empty dictionary, so AppsFlyer always gets a
        // dictionary.
        if (param == null)
        {
            AppsFlyer.trackRichEvent(events.ToString(), new Dictionary<string, string>());
        }
        else
        {
            AppsFlyer.trackRichEvent(events.ToString(), param);
        }
    }

    /// <summary>
    /// AF用户id
    /// </summary>
    public void AF_setCustomerUserID(string serverId, int uid)
    {
        // The ID is "serverId,uid", with "0" used when there is no server ID. For example, uid 42
        // becomes "0,42".
        if (serverId == null)
        {
            AppsFlyer.setCustomerUserID("0," + uid);
        }
        else
        {
            AppsFlyer.setCustomerUserID(serverId + "," + uid);
        }
    }

}
