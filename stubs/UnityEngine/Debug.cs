// Stand-in for UnityEngine.Debug: writes to standard output (and keeps the lines for the tests).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.WriteLog(Text(message)); }
        public static void LogWarning(object message) { Engine.WriteLog("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.WriteLog("Error: " + Text(message)); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Engine.Exceptions.Add(exception);
            Engine.WriteLog("Exception: " + exception.GetType().Name + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
        }

        /// <summary>
        /// Draws nothing here; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
