using System.Collections.Generic;

namespace QBImportTable
{
    /// <summary>
    /// The numbered strings the Import form loads: the settings key and value of the last import
    /// run (as Import.StartProcess writes them), its prompts, and the Act! field type names that
    /// SetValue/SetCValue convert by.
    /// </summary>
    internal static class ComDLL
    {
        private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
        {
            { 468, "Memo" },
            { 480, "Character" },
            { 481, "Date" },
            { 482, "Currency" },
            { 483, "Number" },
            { 484, "Decimal" },
            { 527, "QSales" },
            { 542, "Software\\JaltaTec Software" },
            { 543, "Create Fields" },
            { 544, "The fields are in place. Import the QuickBooks data now?" },
        };

        public static string loadString(int id)
        {
            string text;
            if (Texts.TryGetValue(id, out text))
                return text;
            throw new KeyNotFoundException("String " + id + " is not in the Import form's string table.");
        }
    }
}
