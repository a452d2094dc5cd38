// Stand-in for the Windows event log, which Linux lacks (the framework's own EventLog throws
// PlatformNotSupportedException here). Sources are kept in memory, and each entry is written as one
// line to standard error.
using System.Collections.Concurrent;

namespace System.Diagnostics
{
    public enum EventLogEntryType
    {
        Error = 1,
        Warning = 2,
        Information = 4,
        SuccessAudit = 8,
        FailureAudit = 16
    }

    public static class EventLog
    {
        private static readonly ConcurrentDictionary<string, string> Sources = new ConcurrentDictionary<string, string>();

        public static bool SourceExists(string source) => Sources.ContainsKey(source);

        public static void CreateEventSource(string source, string logName) => Sources.TryAdd(source, logName);

        public static void WriteEntry(string source, string message, EventLogEntryType type, int eventID)
        {
            Sources.TryGetValue(source, out var logName);
            Console.Error.WriteLine($"{logName ?? "Application"}/{source} {type} {eventID}: {message.Replace("\n", " ")}");
        }
    }
}
