// Stand-in for QuickBooks reached through QBFC 8 (Keystroke.InteropQBFC8, the interop of QBFC8Lib):
// the session manager. A "company file" is an XML file holding the QuickBooks lists and
// transactions as qbXML *Ret elements (see CompanyFile.cs). BeginSession opens it; an empty path
// means the file QuickBooks has open, which this stand-in reads from the environment variable
// QBFC_OPEN_COMPANY_FILE. Failures are COMExceptions with a message, as QBFC reports them.
namespace Keystroke.InteropQBFC8
{
    using System;
    using System.Runtime.InteropServices;

    public enum ENOpenMode
    {
        omSingleUser = 0,
        omMultiUser = 1,
        omDontCare = 2,
    }

    public partial interface IQBSessionManager
    {
        void OpenConnection(string AppID, string AppName);
        void BeginSession(string qbFile, ENOpenMode openMode);
        void EndSession();
        void CloseConnection();
    }

    public partial interface QBSessionManager : IQBSessionManager
    {
    }

    public partial class QBSessionManagerClass : QBSessionManager
    {
        /// <summary>The setting naming the company file QuickBooks has open (used for an empty path).</summary>
        public const string OpenCompanyFileVariable = "QBFC_OPEN_COMPANY_FILE";

        internal string AppID { get; private set; }
        internal string AppName { get; private set; }
        internal bool IsConnected { get; private set; }

        /// <summary>The company file of the current session; null outside a session.</summary>
        internal CompanyFile Company { get; private set; }

        public QBSessionManagerClass()
        {
        }

        public virtual void OpenConnection(string AppID, string AppName)
        {
            if (IsConnected)
            {
                throw Error(QBError.ConnectionAlreadyOpen, "A connection is already open.");
            }
            if (string.IsNullOrEmpty(AppName))
            {
                throw Error(QBError.InvalidAppName, "The application name is missing.");
            }
            this.AppID = AppID ?? "";
            this.AppName = AppName;
            IsConnected = true;
        }

        public virtual void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!IsConnected)
            {
                throw Error(QBError.NotConnected, "OpenConnection must be called before BeginSession.");
            }
            if (Company != null)
            {
                throw Error(QBError.SessionAlreadyBegun, "A session is already in progress.");
            }

            string path = qbFile;
            if (string.IsNullOrEmpty(path))
            {
                path = Environment.GetEnvironmentVariable(OpenCompanyFileVariable);
                if (string.IsNullOrEmpty(path))
                {
                    throw Error(QBError.NoCompanyFileOpen, "Could not start QuickBooks: no company file is open in QuickBooks.");
                }
            }
            if (!System.IO.File.Exists(path))
            {
                throw Error(QBError.CompanyFileNotFound, "Could not find the QuickBooks company data file \"" + path + "\".");
            }
            try
            {
                Company = CompanyFile.Open(path);
            }
            catch (System.Xml.XmlException e)
            {
                throw Error(QBError.CompanyFileNotFound, "The file \"" + path + "\" is not a QuickBooks company file: " + e.Message);
            }
        }

        public virtual void EndSession()
        {
            if (Company == null)
            {
                throw Error(QBError.NoSession, "No session is in progress.");
            }
            Company = null;
        }

        public virtual void CloseConnection()
        {
            Company = null;
            IsConnected = false;
        }

        /// <summary>The company file of the session; throws as QBFC does when no session is open.</summary>
        internal CompanyFile RequireCompany()
        {
            if (Company == null)
            {
                throw Error(QBError.NoSession, "BeginSession must be called before sending requests.");
            }
            return Company;
        }

        internal static COMException Error(int hresult, string message)
        {
            return new COMException(message, hresult);
        }
    }

    /// <summary>The HRESULTs the stand-in reports (QBFC's error codes are 0x8004xxxx).</summary>
    internal static partial class QBError
    {
        internal const int NotConnected = unchecked((int)0x80040401);
        internal const int ConnectionAlreadyOpen = unchecked((int)0x80040402);
        internal const int InvalidAppName = unchecked((int)0x80040403);
        internal const int NoSession = unchecked((int)0x80040404);
        internal const int SessionAlreadyBegun = unchecked((int)0x80040405);
        internal const int NoCompanyFileOpen = unchecked((int)0x80040408);
        internal const int CompanyFileNotFound = unchecked((int)0x80040409);
    }
}
