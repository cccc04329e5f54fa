// Stand-in for the Facebook SDK (Facebook.Unity): a sign-in service that never signs in. FB is never initialised
// (FB.IsInitialized stays false); log-in and Graph calls answer at once with an error.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; }

        public string UserId { get; }
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            object v;
            if (dictionary != null && dictionary.TryGetValue(key, out v) && v is T)
            {
                value = (T)v;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    public static class FB
    {
        const string Unavailable = "Facebook is not available";

        class Result : ILoginResult, IGraphResult
        {
            public string Error { get { return Unavailable; } }
            public bool Cancelled { get { return false; } }
            public string RawResult { get { return ""; } }
            public IDictionary<string, object> ResultDictionary { get { return new Dictionary<string, object>(); } }
        }

        public static bool IsInitialized { get { return false; } }

        public static bool IsLoggedIn { get { return false; } }

        /// <summary>
        /// The permissions list is ignored here, where the SDK requests those read permissions from
        /// the user before calling back.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null) callback(new Result());
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (callback != null) callback(new Result());
        }

        public static void LogOut() { }

        /// <summary>
        /// Nothing is recorded here, whereas the SDK's LogPurchase sends the purchase amount,
        /// currency and parameters as an app event.
        /// </summary>
        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) { }
    }
}
