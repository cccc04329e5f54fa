// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics, Firebase.Messaging): analytics and push services;
// calls are accepted and do nothing, and no token or message ever arrives.
using System;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        static readonly FirebaseApp instance = new FirebaseApp();

        FirebaseApp() { }

        public static FirebaseApp DefaultInstance { get { return instance; } }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        /// <summary>
        /// Both arguments are discarded here, so a Parameter carries nothing, unlike the SDK's
        /// Parameter, which keeps the name and value to send with the event.
        /// </summary>
        public Parameter(string parameterName, string parameterValue) { }
    }

    public static class FirebaseAnalytics
    {
        public static readonly string EventLogin = "login";
        public static readonly string ParameterPrice = "price";
        public static readonly string ParameterCurrency = "currency";

        public static void LogEvent(string name) { }

        public static void LogEvent(string name, params Parameter[] parameters) { }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived { add { } remove { } }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived { add { } remove { } }
    }
}
