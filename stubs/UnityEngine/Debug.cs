// Stand-in for the Unity engine: Debug. Each log call prints one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
