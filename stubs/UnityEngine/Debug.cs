// Stand-in for the Unity engine (not the engine): Debug, the logger (one line per call with its level, on stdout).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert = 1. This stub leaves it out.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void LogException(Exception exception, Object context);
    }

    public class Logger : ILogger
    {
        static readonly object Gate = new object();
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;

        // Unity's order: Error < Warning < Log; Exception always passes.
        public bool IsLogTypeAllowed(LogType t) => logEnabled && (t == LogType.Exception || filterLogType == LogType.Exception || t <= filterLogType);
        public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) Write(logType, message?.ToString() ?? "Null"); }
        public void LogException(Exception e, Object context) { if (logEnabled) Write(LogType.Exception, e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Replace(Environment.NewLine, " | ")); }

        static void Write(LogType t, string msg)
        {
            // Each message goes to standard output as one line, with its level in brackets and its
            // newlines escaped. Unity writes to its console and log file instead.
            string line = "[" + t + "] " + msg.Replace("\r", "").Replace("\n", " \\n ");
            lock (Gate) Console.Out.WriteLine(line);
        }
    }

    public static class Debug
    {
        public static ILogger logger { get; } = new Logger();
        public static void Log(object message) => logger.Log(LogType.Log, message);
        public static void LogWarning(object message) => logger.Log(LogType.Warning, message);
        public static void LogError(object message) => logger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => logger.LogException(exception, null);
    }
}
