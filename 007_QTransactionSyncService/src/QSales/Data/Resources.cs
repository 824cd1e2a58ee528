/*
 * Keeps the check-import log texts in a fixed dictionary behind StringSet, whose GetString has the
 * shape of a resource manager's call.
 */
using System.Collections.Generic;

namespace QSales.Data
{
    /// <summary>
    /// The named log steps of the check import (Service1.Checks.cs), read through
    /// ResourceManager.GetString(name) as from a resource file.
    /// </summary>
    internal static class Resources
    {
        internal static readonly StringSet ResourceManager = new StringSet(new Dictionary<string, string>
        {
            { "strStep12", "Processing Sync Checks.." },
            { "strStep13", "No checks in the date range" },
            { "strStep14", "Checks: " },
            { "strStep15", "Checks remaining: " },
        });

        internal sealed class StringSet
        {
            private readonly Dictionary<string, string> strings;

            internal StringSet(Dictionary<string, string> strings)
            {
                this.strings = strings;
            }

            internal string GetString(string name)
            {
                string text;
                // TryGetValue avoids the indexer's KeyNotFoundException: an unknown name such as
                // "strStep16" gives null.
                return strings.TryGetValue(name, out text) ? text : null;
            }
        }
    }
}
