/*
 * Holds one account record's fields for the service as a value type nested in Service1.
 */
using System.ServiceProcess;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        public struct QBAccountCache{
public bool SkipMe;
public string QBAccountNumber;
public string Company;
public string Fullname;
public string MatchCrit;
public string Type;
public string ParentGuid;
        }
    }
}
