/*
 * Nested struct grouping five public strings; copies are by value, and unset fields stay null.
 */
using System.ServiceProcess;

namespace QTransactionSync.Service
{
  public partial class Service1 : ServiceBase
  {
    public struct ContactCache
    {
      public string Guid;
      public string QBAccountNumber;
      public string Company;
      public string Contact;
      public string MatchCrit;
    }
  }
}
