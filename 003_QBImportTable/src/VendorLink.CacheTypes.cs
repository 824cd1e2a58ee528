/*
 * Declares two nested structs on the VendorLink form, each holding an account number, company name
 * and MatchCrit string for one account or contact record.
 */
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class VendorLink : XtraForm
    {
        #region Structures

        public struct QBAccountCache
        {
            /// <summary>
            /// As a struct field, SkipMe is false in any default QBAccountCache until set.
            /// </summary>
            public bool SkipMe;
            public string QBAccountNumber;
            public string Company;
            public string Fullname;
            public string MatchCrit;
        }

        public struct ContactCache
        {
            public string Guid;
            public string QBAccountNumber;
            public string Company;
            public string Contact;
            public string MatchCrit;
        }

        #endregion
    }
}
