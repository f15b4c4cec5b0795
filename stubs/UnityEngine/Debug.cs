// Stand-in for Unity's Debug (no Unity here): logs go to the player's output (Player.Out), warnings and errors
// marked as such; an exception prints its type, message and where it was thrown.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Player.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Player.Print("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Player.Print("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            int end = trace.IndexOf('\n');
            Player.Print(exception.GetType().Name + ": " + exception.Message + (trace.Length > 0 ? " (" + (end < 0 ? trace : trace.Substring(0, end)).Trim() + ")" : ""));
        }
    }
}
