/*
 * Writes timestamped, level-tagged lines to a dated log file in a folder under the ApplicationData
 * special folder, through one shared instance. The static constructor sets the prefix, the 30-day
 * retention and the folder, then builds the instance, whose constructor calls RegenLogFile to
 * choose the current file. RegenLogFile writes a header and prunes old logs only when that file is
 * new. Log hands text to WriteEntry, which appends to the path kept in the static logFilePath
 * field, and errors in these steps are caught and dropped.
 */
using System;
using System.IO;

namespace QBImportTable.Classes
{
    public sealed partial class Logger
	{
        static Logger()
        {
            filePrefix = (string)GetResourceString(27032);
            retentionDays = 30;
            logFolder = (string)GetFolderPath(Environment.SpecialFolder.ApplicationData) + GetResourceString(27062);
            // This assignment must come last because the constructor runs RegenLogFile, which
            // reads filePrefix and logFolder, so an earlier call would build paths from null
            // fields.
            instance = new Logger();
        }
        public static Logger GetInstance
        {
            get {
                return instance;
            }
        }
        /// <summary>
        /// Recomputes logFilePath from today's date, so calling it on a later day moves further
        /// entries to a new file. An exception before the path is assigned leaves the previous path
        /// in place.
        /// </summary>
        public void RegenLogFile()
        {
            try {
            bool flag = !Directory.Exists(logFolder);
			if (flag)
			{
                Directory.CreateDirectory(logFolder);
			}
            logFilePath = logFolder + GetResourceString(26764) + BuildLogFileName();
            bool flag2 = !File.Exists(logFilePath);
			if (flag2)
			{
                // Close releases the handle from File.Create so that WriteAllText can open the
                // file, and WriteAllText then replaces the empty content with the header.
                File.Create(logFilePath).Close();
                string header = (string)GetResourceString(26770) + filePrefix + GetResourceString(26806);
                File.WriteAllText(logFilePath, header);
				this.DeleteOldLogs();
            }
                // Runs for both new and existing files, so every call appends this text and a
                // start entry.
                File.AppendAllText(logFilePath, (string)GetResourceString(26864));
				this.WriteEntry((string)GetResourceString(26872), LogLevel.INFO);
            } catch {
            }
        }
        public void Log(string text)
        {
            this.WriteEntry(text, LogLevel.INFO);
        }
        public void Log(string text, LogLevel level)
		{
            this.WriteEntry(text, level);
        }

        /// <summary>
        /// These wrappers cast each object argument to the type the underlying call needs, and a
        /// value of another type throws InvalidCastException.
        /// </summary>
        internal static bool DirectoryExists(object o) {
            return Directory.Exists((String) o);
        }
        internal static object CreateDirectory(object o) {
            return Directory.CreateDirectory((String) o);
        }
        internal static object GetResourceString(int o) {
            return LocalizedStrings.StringResourceLookup.Lookup(o);
        }
        internal static object ConcatThree(object o, object s, object t) {
            return ((String) o) + ((String) s) + ((String) t);
        }
        internal static bool FileExists(object o) {
            return File.Exists((String) o);
        }
        internal static object CreateFile(object o) {
            return File.Create((String) o);
        }
        internal static void CloseStream(object o) => ((Stream) o).Close();

        internal static void WriteFileText(object o, object s) {
            File.WriteAllText((String) o, (String) s);
        }
        internal static void AppendFileText(object o, object s) {
            File.AppendAllText((String) o, (String) s);
        }

        internal static object GetFiles(object o) {
            return Directory.GetFiles((String) o);
        }

        internal static DateTime GetCreationTime(object o) {
            return File.GetCreationTime((String) o);
        }
        internal static object GetFileName(object o) {
            return Path.GetFileName((String) o);
        }
        internal static DateTime GetNow() {
            return DateTime.Now;
        }
        internal static TimeSpan DaysToTimeSpan(double o) {
            return TimeSpan.FromDays(o);
        }
        internal static DateTime SubtractTime(DateTime o, TimeSpan s) {
            return o - s;
        }
        internal static bool IsEarlier(DateTime o, DateTime s) {
            return o < s;
        }
        internal static object ConcatTwo(object o, object s) {
            return ((String) o) + ((String) s);
        }

        internal static bool StartsWithCulture(object o, object s, bool t, object u) => ((String) o).StartsWith((String) s, t, (System.Globalization.CultureInfo) u);

        internal static void DeleteFile(object o) {
            File.Delete((String) o);
        }

        internal static object ConcatArray(object o) {
            return String.Concat((String[]) o);
        }
        internal static object ReplaceText(object o, object s, object t) => ((String) o).Replace((String) s, (String) t);
        internal static void WriteLineTo(object o, object s) => ((System.IO.TextWriter) o).WriteLine((String) s);
        internal static void CloseWriter(object o) => ((System.IO.TextWriter) o).Close();
        internal static object GetFolderPath(System.Environment.SpecialFolder o) {
            return System.Environment.GetFolderPath(o);
        }

		private Logger()
		{
            RegenLogFile();
        }

        /// <summary>
        /// Each file is checked in its own try block, so one failure does not stop the rest from
        /// being pruned.
        /// </summary>
        private void DeleteOldLogs()
		{
			FileInfo fileInfo = null;
			string[] files = Directory.GetFiles(logFolder);
			string[] array = files;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				fileInfo = new FileInfo(text);
				DateTime creationTime = fileInfo.CreationTime;
				string fileName = fileInfo.Name;
				try
				{
					// Uses creation time, not last write: with retentionDays at 30, a file created
					// 31 days ago matches and one created 29 days ago does not.
					bool flag = creationTime < DateTime.Now - TimeSpan.FromDays((double)retentionDays);
					if (flag)
					{
						// The ignoreCase argument is true, so files whose names start with the
						// prefix in any letter case are deleted.
						bool flag2 = fileName.StartsWith(filePrefix + GetResourceString(26942), true, new System.Globalization.CultureInfo((string)GetResourceString(26964)));
						if (flag2)
						{
                            File.Delete(text);
						}
					}
				}
				catch
				{
				}
			}
        }

        private string BuildLogFileName()
		{
			string result = "";
			try
			{
                DateTime now = DateTime.Now;
                // Month and day are not zero-padded, so 5 March 2024 gives 3, 5 and 2024 between
                // the joining resource strings. On failure the method returns the empty string.
                result = filePrefix + GetResourceString(26942) + now.Date.Month.ToString() + GetResourceString(26978) + now.Date.Day.ToString() + GetResourceString(26978) + now.Date.Year.ToString() + GetResourceString(26984);
			}
			catch
			{
			}
			return result;
		}

        /// <summary>
        /// Opens, appends and closes the file for each entry, so no handle stays open between
        /// calls. If logFilePath is still null, the StreamWriter constructor throws and the entry
        /// is lost.
        /// </summary>
        private void WriteEntry(string o, LogLevel s)
		{
			try
			{
                DateTime now = DateTime.Now;
                o = o.Replace((string)GetResourceString(20008), (string)GetResourceString(26864));
                string text = String.Concat(new string[]
				{
                    (string)GetResourceString(27016),
                    now.ToShortDateString(),
                    (string)GetResourceString(2570),
                    now.ToLongTimeString(),
                    (string)GetResourceString(27022),
				});
				string text2 = String.Concat(new string[]
				{
                    (string)GetResourceString(26996),
                    s.ToString(),
                    (string)GetResourceString(27004),
				});
				// Each line is the timestamp part, then the part holding the LogLevel name, then
				// the message after the replacement above.
				string str = text + text2 + o;
				StreamWriter streamWriter = new StreamWriter(logFilePath, true);
                streamWriter.WriteLine(str);
                streamWriter.Close();
            }
            catch
            {
            }
        }

		private static string filePrefix;

		private static int retentionDays;

		private static string logFolder;

		private static string logFilePath;

		private static readonly Logger instance;
    }
}
