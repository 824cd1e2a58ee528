using System;

namespace StringResources
{
    // String table of UpdateDatabase and EmailSetup: the id is the byte offset of the text in the
    // table (the next id is this one + 4 + 2 x the text's length).
    internal static class Strings
    {
        internal static object n9mfHZGjix(int id)
        {
            switch (id)
            {
                // EmailSetup: control name, default user name, settings key and its value names
                case 70: return "m_tbUsername";
                case 512: return "";
                case 970: return "Software\\BelneRel\\QB Transaction Sync\\";
                case 1054: return "Email";
                case 1068: return "True";
                case 1080: return "False";
                case 1094: return "Auth";
                case 1106: return "Notify";
                case 1122: return "SmtpUser";
                case 1142: return "SmtpPword";
                case 1164: return "SmtpServer";
                case 1188: return "CC";
                case 1196: return "To";
                case 1204: return "BCC";
                case 1214: return "From";
                case 1226: return "Port";
                case 1238: return "SSL";
                case 1248: return "TRUE";
                // UpdateDatabase: registry key, captions, messages, file dialog
                case 1710: return "Software\\BelneRel\\QB Transaction Sync";
                case 4194: return "QuickBooks Configuration";
                case 4280: return "Value:";
                case 5022: return "Web Check";
                case 5336: return "Enable";
                case 6794: return "QB Transaction Sync Settings";
                case 7454: return "Verifying Act! login, please wait...";
                case 7530: return "Invalid user name or password";
                case 7592: return "Software\\BelneRel";
                case 7634: return "True";
                case 7646: return "False";
                case 7660: return "Settings saved successfully.";
                case 7720: return "pad";
                case 7730: return "Act! Database (*.pad)|*.pad";
                default: throw new ArgumentOutOfRangeException(nameof(id));
            }
        }
    }
}
