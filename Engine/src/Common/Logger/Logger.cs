using System;
using System.Diagnostics;

namespace Common.Logger
{
    /// <summary>
    /// Writes log entries to the trace listeners.
    /// </summary>
    internal static class Logger
    {
        public static void Log(LogLevel level, string message, Exception ex)
        {
            Trace.WriteLine($"{DateTime.Now:O} [{level}] {message} {ex}");
        }
    }
}
