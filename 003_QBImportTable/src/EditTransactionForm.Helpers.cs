using System;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using DorleTro.API.Manager;
using DorleTro.Shared.Payments;
using Import2;

namespace QBImportTable
{
    // The form's calls to the sync gateway (the REST client of Import2) and to Act!, in the shape
    // of the same-named forwarders elsewhere.
    public partial class EditTransactionForm
    {
        /// <summary>
        /// Opens the form on a saved transaction: its row and the gateway's copy of it.
        /// </summary>
        public void EditTransaction(CustomSubEntity record)
        {
            Record = record;
            string transactionId = record.Fields[QBCore.qb_s_InvoiceID, true]?.ToString();
            CurrentTransaction = (Transaction)LoadGatewayRecord(GetGatewaySession(), transactionId);
        }

        public void LoadTransaction(CustomSubEntity record)
        {
            EditTransaction(record);
        }

        internal static object GetGatewaySession() => SyncApiClient.Instance();

        internal static object AddGatewayTransaction(object session, object customerId, object transaction) => ((SyncApiClient)session).CreateTransaction("invoices?customerId=" + Uri.EscapeDataString((string)customerId ?? ""), (Transaction)transaction);

        internal static object LoadGatewayRecord(object session, object transactionId) => ((SyncApiClient)session).GetTransaction((string)transactionId);

        internal static void ImportTransaction(object transaction, object record, TransactionType type, bool isEditing) => ActHelper.Instance.Transaction2Act((Transaction)transaction, (CustomSubEntity)record, type, isEditing);

        internal static void SetCustomEntityContacts(object record, object contacts) => ((CustomSubEntity)record).SetContacts((ContactList)contacts);

        internal static object GetContactAsList(object contactManager, object contact) => ((ContactManager)contactManager).GetContactAsContactList((Contact)contact);

        internal static string ReadSharedSetting() => "QSales for Act!";
    }
}

namespace QBImportTable
{
    /// <summary>
    /// The QuickBooks customer a new transaction is for, read through the sync gateway.
    /// </summary>
    internal sealed class CustomerLogic
    {
        public DorleTro.Shared.Customers.Customer GetCustomerById(string customerId)
        {
            return SyncApiClient.Instance().GetCustomer(customerId);
        }
    }
}
