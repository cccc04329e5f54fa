// Stand-in for UnityEngine.Debug (Unity engine): log lines go to the console (Console.Out).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }

        /// <summary>
        /// Warnings and errors go to standard output with a text prefix, not to a separate log type
        /// as in Unity.
        /// </summary>
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }

        public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }

        public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
