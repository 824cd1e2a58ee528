namespace QBImportTable
{
    /// <summary>
    /// Texts of the toolbar's split buttons and messages (QBCore.LookupButtons.cs).
    /// </summary>
    internal static class Strings
    {
        // A line of the Customize settings file (Customize.SaveConfig writes each box's Checked)
        // that hides its button.
        public const string Config_HiddenValue = "False";
        public const string Title_ActToQB = "QuickSales to Quickbooks";
        public const string Title_QBToAct = "Quickbooks to QuickSales";
        public const string Message_ActToQB_PushingData = "The Act! contacts' changes are being sent to QuickBooks.";
        public const string Message_QBToAct_PullingData = "The QuickBooks customers are being brought into Act!.";
        public const string Title_LookupJobs = "Child &Jobs";
        public const string Title_LookupParents = "Parent &Customers";
        public const string Title_LookupItems = "QB It&ems";
        public const string Title_LookupTransaction = "QB &Transactions";
        public const string Exception_GroupLookupCanceledorNotFound = "No matching records were found.";
    }

    /// <summary>
    /// Markers of the Import form's settings file, as LoadQBRefresh reads it.
    /// </summary>
    internal static class ImportConstants
    {
        public static readonly string ENCRYPT_STRING = StringResources.StringTable.GetString(1020);
        public static readonly string TRUE_STRING = StringResources.StringTable.GetString(46208);
        public const string WEEKS_BACK = "30";
    }

    /// <summary>
    /// The qbXML version the plug-in asks for (NewQBMsgSetRequest's major version, as every caller passes).
    /// </summary>
    internal static class EnumQB
    {
        public const short SalesReceiptRetType = 6;
    }
}

namespace QBImportTable.Services
{
    using System.Windows.Forms;

    /// <summary>
    /// A question to the user: caption first, then the text.
    /// </summary>
    internal static class DialogBox
    {
        public static DialogResult Show(string caption, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace QBImportTable.Utilities
{
    /// <summary>
    /// Gives the Act! window its own views back when another explorer-bar group is chosen: the
    /// plug-in's hosted list form steps behind them.
    /// </summary>
    internal static class ViewLayoutHelper
    {
        public static void ArrangeMdiViews()
        {
            QBCore.HideHostForm();
        }
    }
}

namespace QIF.Lib.QuickBookQBFC
{
    using System.Collections.Generic;

    /// <summary>
    /// The toolbar's captions by key; a key with no text here gives the caption passed with it.
    /// </summary>
    internal static class Language
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "Labels.QBImportTable.PluginVersion", "QSales for Act! version" },
            { "Labels.QBImportTable.SetMapping", "Customize" },
            { "Labels.QBImportTable.UpgradeLicense", "Upgrade" },
            { "Labels.QBImportTable.UpgradePrompt", "Upgrade your licence" },
        };

        public static string GetText(string key)
        {
            return GetText(key, key);
        }

        public static string GetText(string key, string defaultText)
        {
            string text;
            return Texts.TryGetValue(key, out text) ? text : defaultText;
        }
    }
}
