using System.ServiceProcess;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Start values of the transaction text fields and of the line columns that gain one row per
        /// line: empty, as SyncBill's twin code starts them.
        /// </summary>
        private const string BlankLine = "";
        private const string XMLNullChar = "";
        private const string XMLNull = "";
        private const string DefaultNote = "";
        private const string DefaultDoubleNA = "";
        private const string DefaultString = "";

        /// <summary>
        /// The profile's QuickBooks company file: LoadRegistrySettings stores it as
        /// qbCompanyFile, the sessions open it as companyFilePath and qbFilePath.
        /// </summary>
        private static string qbCompanyFile;
        private static string companyFilePath { get { return qbCompanyFile; } }
        private static string qbFilePath { get { return qbCompanyFile; } }
    }
}
