using System.Collections.Generic;

namespace LocalizedStrings
{
    /// <summary>
    /// The service's string table: each id is the byte offset of its text in the original table of
    /// [4-byte length][UTF-16 text] records, so the next id minus this one is 4 + 2 x the length.
    /// Texts are worked out from where the code uses them. Compiled in Bootstrap (001), which the
    /// service (007) and the plug-in (003) reference, with the Logger that reads it.
    /// </summary>
    public static class StringResourceLookup
    {
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            // Logger: date/time separator of an entry (also the blank default of several text fields)
            { 2570, " " },
            // Logger and customer notes: the line-break marker, written out as a real new line
            { 20008, "<LINE_BREAK/>" },
            // Logger: the day's log file, its header, first entry and name parts
            { 26764, "\\" },
            { 26770, "Log created for " },
            { 26806, " - QuickBooks to Act! sync." },
            { 26864, "\r\n" },
            { 26872, "Log file opened for today's sync." },
            { 26942, "_SyncLog_" },
            { 26964, "en-US" },
            { 26978, "-" },
            { 26984, ".log" },
            // Logger: an entry is "[date time] - [LEVEL] - text"
            { 26996, " [" },
            { 27004, "] - " },
            { 27016, "[" },
            { 27022, "] -" },
            // Logger: the log file prefix, and the log folder under the user's application data
            { 27032, "QTransactSync" },
            { 27062, "\\BelneRel\\QB Transaction Sync" },
        };

        public static string eEiVr8vVPE(int id)
        {
            return table[id];
        }

        public static string GetString(int id)
        {
            return table[id];
        }
    }
}
