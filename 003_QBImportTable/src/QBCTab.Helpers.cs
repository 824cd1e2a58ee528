using System;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // One-line forwarders QBCTab calls, in the shape of the same-named ones in the other classes.
    public sealed partial class QBCTab
    {
        // The QuickBooks transaction rows of the company tab's sub-entity.
        private Act.Framework.CustomEntities.CustomSubEntityManager<Policy> manager;

        internal static object GetTraceCategory(object traceSwitch) => ((Act.Shared.Diagnostics.TraceSwitch)traceSwitch).Category;

        internal static void WriteTraceLine(object message, object category, System.Diagnostics.TraceLevel level) => Act.Shared.Diagnostics.Trace.WriteLine((string)message, (Act.Shared.Diagnostics.TraceCategory)category, level);

        internal static object GetContactFieldDescriptors4(object contactManager) => ((ContactManager)contactManager).GetContactFieldDescriptors();

        /// <summary>
        /// Opens the connection and a session on the company file QuickBooks has open.
        /// </summary>
        internal static void AppConnection(object sessionManager)
        {
            ((QBSessionManager)sessionManager).OpenConnection(QBCore.appName, QBCore.QBappName);
            ((QBSessionManager)sessionManager).BeginSession("", ENOpenMode.omDontCare);
        }

        /// <summary>
        /// A yes/no field value as the database writes it ("1", "True" or "Yes") read as a bool.
        /// </summary>
        internal static bool ConvertToBool(object value, Act.Framework.Database.DatabaseBoolConvertStyle style)
        {
            string text = ((string)value ?? "").Trim();
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(text, "yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}
