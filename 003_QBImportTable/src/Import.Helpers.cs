using System;
using System.IO;
using System.Windows.Forms;
using Act.UI;

namespace QBImportTable
{
    // One-line forwarders the Import form calls, in the shape of the same-named ones elsewhere.
    public partial class Import
    {
        internal static object ReadSettingsLine(object reader) => ((TextReader)reader).ReadLine();

        internal static void CloseSettingsReader(object reader) => ((TextReader)reader).Close();

        internal static int GetLength(object text) => ((string)text).Length;

        internal static object RemoveText(object text, object value, object replacement) => ((string)text).Replace((string)value, (string)replacement);

        // Puts a value read back from the settings file (or a status text) into the control.
        internal static void SetText(object control, object text) => ((Control)control).Text = (string)text;

        internal static void SetDefaultChecked(object radio, bool value) => ((RadioButton)radio).Checked = value;

        internal static void AddEnterHandler(object groupBox, EventHandler handler) => ((Control)groupBox).Enter += handler;

        // The designer's MaximizeBox = false of this fixed tool window.
        internal static void SetMaximizeBox(object form, bool value) => ((Form)form).MaximizeBox = value;

        // Whether the Act! user may run the administrative steps (create fields).
        internal static bool isMasterUser(object application) => DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(((ActApplication)application).ActFramework);

        // The mapping chosen in SetMapping is stored in the Act! pick lists: QBCore reads it back.
        private void StartMapping(SetMapping setMap)
        {
            LoadQBMaps();
        }

        // Gives the host window back its input when the form closes.
        internal static void EnableWindow(object application)
        {
            if (application != null)
                ((Form)application).Enabled = true;
        }
    }
}

namespace QBImportTable
{
    /// <summary>
    /// The event source name the import's log entries carry.
    /// </summary>
    internal static class QBCommon
    {
        public const string logEventSource = "QSales for Act!";
    }

    /// <summary>
    /// The import's error log: entries go to the shared log file.
    /// </summary>
    internal static class MyEventLog
    {
        public static void WriteEntry(string source, string message, Classes.LogLevel level)
        {
            Classes.Logger.GetInstance.Log(source + ": " + message, level);
        }
    }
}
