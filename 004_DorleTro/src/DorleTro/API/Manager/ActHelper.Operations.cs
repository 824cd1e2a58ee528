/*
 * Reads and writes records in an Act! database for the QuickBooks integration: it rebuilds a
 * transaction's sales-item rows, manages the primary-contact flag across contacts that share a
 * QuickBooks ID, logs into Act! when needed, and processes recurring invoices. Transaction and
 * item methods work on QSalesItemsTable and QSalesRecurTable. Contact methods build Act! lookup
 * criteria on the fd_QBInternalID and fd_PrimaryContact field descriptors. Raw SQL goes through
 * lookupEngine. LogintoActIfNeeded uses the shared isLoginPending flag so that concurrent callers
 * wait instead of starting a second LogOn.
 */
using System;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Newtonsoft.Json;
using DorleTro.Shared.Payments;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using DorleTro.Shared;
using System.Net.Http;
using System.Data;
using System.ComponentModel;
using Act.Framework.ComponentModel;
using Act.Framework.SupplementalFiles;
using System.Web;
using QBImportTable.Classes;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// Transaction 2 Act
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Transaction2Act(Transaction tx, CustomSubEntity en, TransactionType type, bool isEditing)
        {
            //Get/set Items
            if (isEditing)
            {
                // The link field is found by a case-insensitive display-name match, and its rows
                // are matched against the entity's Id as a string. When editing, every existing
                // sales-item row tied to this transaction is deleted before WriteTransactionFields
                // runs. When not editing, nothing is deleted.
                var q_SI_TransId = QSalesItemsTable.GetMutableEntityFieldDescriptors().FirstOrDefault(x => x.DisplayName.ToLower() == "x_3b370252_5451_42e7_a529_3b650ada29cf");
                var SalesItems = QSalesItemsTable.GetCustomEntities(new SortCriteria[] { }, new IFilterCriteria[] { new ComparisonFilterCriteria(q_SI_TransId, Act.Framework.ComparisonFilterCriteria.Operation.EqualTo, en.Id.ToString()) });
                if (SalesItems != null)
                    foreach (var s in SalesItems)
                        QSalesItemsTable.DeleteCustomEntity(s);
            }

            // This runs in both cases, after any deletion has finished.
            WriteTransactionFields(tx, en, type);
        }

        /// <summary>
        /// Get Act! Transaction Items
        /// Pos: Returns items list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomEntityList<CustomSubEntity> GetTransactionItems(Guid Id)
        {
            // This uses the same link-field lookup as Transaction2Act, so the rows that method
            // deletes are the ones returned here.
            var q_SI_TransId = QSalesItemsTable.GetMutableEntityFieldDescriptors().FirstOrDefault(x => x.DisplayName.ToLower() == "x_3b370252_5451_42e7_a529_3b650ada29cf");
            var q_SI_order = QSalesItemsTable.GetMutableEntityFieldDescriptors().FirstOrDefault(x => x.DisplayName.ToLower() == "order");
            // Rows are filtered to the given transaction Id and sorted ascending by the field
            // displayed as "order", so items come back in their stored sequence.
            var items = QSalesItemsTable.GetCustomEntities(new SortCriteria[] { new SortCriteria(q_SI_order, System.ComponentModel.ListSortDirection.Ascending) }, new IFilterCriteria[] { new ComparisonFilterCriteria(q_SI_TransId, ComparisonFilterCriteria.Operation.EqualTo, Id.ToString()) });
            return items;
        }

        /// <summary>
        /// Log into Act!
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogintoActIfNeeded(string pad_path, string user_name, string user_pass)
        {
            try
            {
                // The criteria column is built and then discarded. Any exception goes only to the
                // console and does not stop the login attempt below.
                ActFwk.Lookups.GetCriteriaColumn(fd_QBInternalID);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            try
            {
                var loggedIn = false;
                // If another caller has set isLoginPending, this polls once a second until that
                // login clears the flag. It then returns without checking IsLoggedOn itself.
                while (isLoginPending)
                {
                    loggedIn = true;
                    System.Threading.Thread.Sleep(1000);
                }
                if (loggedIn)
                    return;
                if (ActFwk.IsLoggedOn == false)
                {
                    // The flag is raised before LogOn, so callers arriving during the logon wait
                    // instead of starting a second one.
                    isLoginPending = true;
                    logger.LogError("Act! is not running. May need to log in.");
                    ActFwk.LogOn(pad_path, user_name, user_pass);
                    logger.LogError("LOGGED INTO ACT!");
                    isLoginPending = false;
                }
            }
            catch (Exception ex)
            {
                logger.LogError(ex.ToString());
                // The flag is cleared on failure too. Otherwise waiting callers would poll
                // forever.
                isLoginPending = false;
            }
        }

        /// <summary>
        /// Get Layouts folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLayoutsFolder()
        {
            string layouts = ActFwk.SupplementalFileManager.Workgroup.GetTypePath(Act.Framework.SupplementalFiles.SupplementalType.ldml, true);
            // A trailing backslash is added only if one is missing. For example, "...\Layouts"
            // becomes "...\Layouts\", while "...\Layouts\" is left as it is, so callers can append
            // a file name directly.
            if (layouts.Substring(layouts.Length - 1, 1) != @"\")
                layouts += @"\";
            return layouts;
        }

        /// <summary>
        /// Get Contacts by QB ID
        /// Pre: id is not null
        /// Pos: Returns a contact or null
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactList GetContactsByQbId(string id)
        {
            //build criteria
            CriteriaColumn crit_col = ActFwk.Lookups.GetCriteriaColumn(fd_QBInternalID);
            // A single equality criterion on the QuickBooks ID field. The list can hold several
            // contacts that share one ID.
            Criteria[] criteria = new Criteria[] {
                        //Criteria f/ QB ID
                        new Criteria(LogicalOperator.None, 0, 0, crit_col, OperatorEnum.EqualTo, id)};

            //Execute Query
            ContactList c = ActFwk.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(new Act.Shared.Collections.SortCriteria[] { });
            return c;
        }

        /// <summary>
        /// Get Contacts with NO primary contact.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactList GetContactsWithoutPrimaryContact()
        {
            //build criteria

            CriteriaColumn crit_pc = ActFwk.Lookups.GetCriteriaColumn(fd_PrimaryContact);
            CriteriaColumn crit_qbid = ActFwk.Lookups.GetCriteriaColumn(fd_QBInternalID);
            // The two criteria are joined by And. A contact matches only if its QuickBooks ID is
            // not empty and its primary-contact flag is false. Contacts with no QuickBooks ID are
            // excluded even when unflagged.
            Criteria[] criteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, crit_qbid, OperatorEnum.IsNotEmpty, value: ValueEnum._Null_)
                                                    , new Criteria(LogicalOperator.None, 0, 0, crit_pc, OperatorEnum.EqualTo, ValueEnum._False_)
                                                    };

            //Execute Query
            ContactList c = ActFwk.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(new Act.Shared.Collections.SortCriteria[] { });
            return c;
        }

        /// <summary>
        /// Customer has primary contact?
        /// Pre: id is not null
        /// Pos: Return true if the customer has primary contact, false otherwise
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DoesCustomerHavePrimaryContact(string id)
        {
            //build criteria
            CriteriaColumn crit_qbid = ActFwk.Lookups.GetCriteriaColumn(fd_QBInternalID);
            CriteriaColumn crit_pc = ActFwk.Lookups.GetCriteriaColumn(fd_PrimaryContact);
            // A match needs both the given QuickBooks ID and a primary-contact flag of true.
            Criteria[] criteria = new Criteria[] {
                //Criteria f/ QB ID
                new Criteria(LogicalOperator.And, 0, 0, crit_qbid, OperatorEnum.EqualTo, id),
                new Criteria(LogicalOperator.None, 0, 0, crit_pc, OperatorEnum.EqualTo, ValueEnum._True_)
                            };

            //Execute Query
            var contacts = ActFwk.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(new Act.Shared.Collections.SortCriteria[] { });
            // A null result and an empty list both give false.
            if (contacts == null)
                return false;

            if (((ContactList)contacts).Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Make given contact a primary contact.
        /// Pre: contact is not null
        /// Pos: Sets the contact as primary contact
        /// </summary>
        /// <param name="primaryContact"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MakePrimaryContact(Contact primaryContact)
        {
            // A missing or empty QuickBooks ID means there is no group to update, so the method
            // returns without changing anything.
            var accId = fd_QBInternalID.GetValue(primaryContact)?.ToString();
            if (String.IsNullOrEmpty(accId))
                return;
            CriteriaColumn crit_qbid = ActFwk.Lookups.GetCriteriaColumn(fd_QBInternalID);
            var criteria = new Criteria[] {
                //Criteria f/ QB ID
                new Criteria(LogicalOperator.None, 0, 0, crit_qbid, OperatorEnum.EqualTo, value: accId)};

            //Set each Contact
            foreach (Contact c in ActFwk.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(new Act.Shared.Collections.SortCriteria[] { }))
            {
                // Each contact sharing the QuickBooks ID is flagged, so among the returned
                // contacts only the one whose Id equals primaryContact.Id ends up true. For
                // example, with contacts A, B and C and B given, A and C are set false and B is
                // set true.
                if (c.Id.Equals(primaryContact.Id))
                    fd_PrimaryContact.SetValue(c, true);
                else
                    fd_PrimaryContact.SetValue(c, false);
                // Each contact is saved individually as soon as its flag is set.
                c.Update();
            }
        }

        /// <summary>
        /// Clear stage-ing tables.
        /// Pos: Table is purged
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearCustomTableData()
        {
            // The entity's _MRU companion table is emptied first, then the entity table itself.
            // Both statements build their table names from QSalesItemsTable's managed entity name.
            lookupEngine.ExecuteQuery("DELETE FROM " + QSalesItemsTable.ManagedEntity.Name + "_MRU");
            lookupEngine.ExecuteQuery("DELETE FROM " + QSalesItemsTable.ManagedEntity.Name);
        }

        /// <summary>
        /// Tabel total.
        /// Pre: qbId is not null
        /// Pos: contact payment totals are initialized.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunTableTotal(string qbId)
        {
            // A null or empty lookup result skips TableTotal.
            ContactList c = GetContactsByQbId(qbId);
            if (c != null && c.Count > 0)
                TableTotal(c);
        }

        /// <summary>
        /// Get Transaction Type.
        /// Pre: -
        /// Pos: Returns transaction type
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TransactionType GetTransactionType(CustomSubEntity en)
        {
            // The value is read through the field labelled "Type". Enum.Parse is case-sensitive
            // and throws if the text is null or names no TransactionType member.
            string str = en.Fields["Type", Act.Framework.MutableEntities.FieldNameType.Label] as String;
            return (TransactionType)Enum.Parse(typeof(TransactionType), str);
        }

        /// <summary>
        /// Returns null when the contact has no QuickBooks ID value, otherwise that value's string
        /// form.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetContactQbId(Contact contact)
        {
            return fd_QBInternalID.GetValue(contact)?.ToString();
        }

        /// <summary>
        /// Process Recurring Invoices.
        /// Pre: QSalesRecurTable is not null
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ProcessRecurringInvoices()
        {
            // A null QSalesRecurTable ends the run quietly, without logging.
            if (QSalesRecurTable == null)
                return;

            DataTable dt;
            // TOP 50 limits each call to at most 50 recurring records, so a larger backlog needs
            // repeated calls.
            var ds = lookupEngine.ExecuteQuery("SELECT TOP 50 id_row from " + QBSALESRECUR_TABLE_NAME);
            dt = ds == null ? null : ds.Tables[0];
            // A missing result set and an empty table are both logged with the same message, and
            // processing stops.
            if (dt == null || dt.Rows.Count == 0)
            {
                logger.LogError("Some tables are missing. Recurring invoices cannot be processed.");
                return;
            }

            foreach (DataRow row in dt.Rows)
            {
                // The first column (id_row) is cast directly to Guid.
                var ID = (Guid)row[0];
                // The record is fetched by its ID, and the first element of the returned list is
                // passed on for processing.
                CustomSubEntity customSubEntity = QSalesRecurTable.GetCustomEntitiesByID(null, new Guid[] { ID })[0];
                ProccessRecurringInvoiceRecord(customSubEntity);
            }
        }

    }
}
