using System;
using System.IO;


namespace DorleTro.API.Manager
{
    public sealed class ApiLogger
    {
        /// <summary>
        /// Created eagerly on first access to the type, so the constructor (and a new session
        /// header) runs once per process.
        /// </summary>
        static readonly ApiLogger instance = new ApiLogger();
        public static ApiLogger GetInstance => instance;

        static string xmlFileName;
        static int maxAgeLogFile;
        static string fullPath;
        static string logFileFullPath;

        #region constructor

        /// <summary>
        /// Initialize the class. This will only be called once per object instance
        /// </summary>
        ApiLogger()
        {
            xmlFileName = "ApiManager";
            maxAgeLogFile = 30;

            // The folder depends on the current user, so each Windows profile keeps separate logs.
            fullPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DorleTro\\Logs";
            RegenLogFile();
        }
        #endregion

        #region Configuration
        public void RegenLogFile()
        {
            // Check for directory exists, if not make it
            try
            {
                if (!Directory.Exists(fullPath))
                {
                    Directory.CreateDirectory(fullPath);
                }

                // The file name carries the date, so a session started on a new day gets a new
                // file, while later sessions that day append to the same one.
                logFileFullPath = fullPath + "/" + GetLogFileName();
                string startString = "*** " + xmlFileName + " ***";


                // Check for existance of log file, create if not there
                if (!File.Exists(logFileFullPath))
                {


                    // try loading completely new log file
                    File.Create(logFileFullPath).Close();
                    File.WriteAllText(logFileFullPath, startString);
                    // Old files are pruned only when a new daily file is created, so cleanup runs
                    // at most once per day per user.
                    DeleteOldLogFiles();
                    // A blank line separates this session's output from the previous session's in
                    // the same file.
                    File.AppendAllText(logFileFullPath, Environment.NewLine);
                }
                else
                {
                    File.AppendAllText(logFileFullPath, Environment.NewLine);
                }

                WriteLog("***New Session*** started", ApiLogLevel.INFO);
            }
            catch
            {
                // no error handling. It if fails then it will just use the default settings
            }
        }

        void DeleteOldLogFiles()
        {
            // Every file in the folder is checked, but only those starting with the log prefix are
            // ever deleted.
            string[] fileEntries = Directory.GetFiles(fullPath);
            foreach (string filePath in fileEntries)
            {
                // Age is measured by creation time, not by the date in the name. A file created 31
                // days ago goes; one created 29 days ago stays.
                DateTime fileDate = File.GetCreationTime(filePath);
                string fileName = Path.GetFileName(filePath);
                try
                {
                    int days = maxAgeLogFile;
                    double dayz = Convert.ToDouble(days);

                    DateTime extendedDate = DateTime.Now - TimeSpan.FromDays(dayz);
                    if (fileDate < extendedDate &&
                        fileName.StartsWith(xmlFileName + "_", true, new System.Globalization.CultureInfo("en-US")))
                    {
                        File.Delete(filePath);
                    }
                }
                catch
                {
                    // skip files that cannot be removed
                }
            }
        }

        /// <summary>
        /// Get the log file name for the current date
        /// </summary>
        /// 
        /// <returns></returns>
        /// 
        string GetLogFileName()
        {
            string currFile = "";
            try
            {

                DateTime now = DateTime.Now;

                // Month and day have no leading zeros, so 5 March 2024 gives
                // "ApiManager_3-5-2024.log". Names do not sort by date.
                currFile = xmlFileName + "_" +
                now.Date.Month + "-" + now.Date.Day + "-" + now.Date.Year +
                ".log";
            }
            catch (Exception)
            {
                // nothing to do...let it keep rolling
            }
            return currFile;
        }
        #endregion

        #region Write Methods
        /// <summary>
        /// Write text to the log
        /// </summary>
        /// 
        /// <param name="text"></param>
        /// <param name="level"></param>
        /// 
        void WriteLog(string text, ApiLogLevel level)
        {
            // All failures are swallowed, so logging can never throw into the caller.
            try
            {

                // normalize line breaks
                text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

                // prefix error shortcut
                string logTypeStr = "[" + level.ToString() + "]\t";

                // timestamp it....this is the front of each log
                DateTime aDate = DateTime.Now;

                string header = "[" + aDate.ToShortDateString()
                                + " @ " + aDate.ToLongTimeString() + "]\t";

                // Each line opens the file in append mode and closes it again, so nothing stays
                // open between calls.
                using (StreamWriter r = new StreamWriter(logFileFullPath, true))
                {
                    r.WriteLine(header + logTypeStr + text);
                    r.Close();
                }
            }
            catch
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Write info level logs to file and console or visual studio
        /// </summary>
        /// 
        /// <param name="text"></param>
        public void Log(string text)
        {
            WriteLog(text, ApiLogLevel.INFO);
        }

        /// <summary>
        /// Writes at the specified log level to file and console or visual studio
        /// </summary>
        /// 
        /// <param name="text"></param>
        /// <param name="level"></param>
        public void Log(string text, ApiLogLevel level)
        {
            WriteLog(text, level);
        }

        /// <summary>
        /// Writes at error level unless another level is given.
        /// </summary>
        public void LogError(string text, ApiLogLevel level = ApiLogLevel.ERROR)
        {
            WriteLog(text, level);
        }

        /// <summary>
        /// Writes at debug level.
        /// </summary>
        public void Debug(string text)
        {
            WriteLog(text, ApiLogLevel.DEBUG);
        }

        #endregion
    }
}
