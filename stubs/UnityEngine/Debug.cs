// Stand-in for Unity's Debug: each log call writes one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        private static void Write(string prefix, object message)
        {
            Console.Out.WriteLine(prefix + message);
        }
    }
}
