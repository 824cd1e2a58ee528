/*
 * Adds a fixed set of custom fields to an Act database if they are missing, and offers the alias
 * lookups and the layout-file picker the form uses. BuildOp logs on with the form's credentials
 * and then locks the schema. BuildCustomEntityFields assumes Framework is already logged on. Both
 * take a schema-change lock before any field is added, and both unlock and log off when done.
 * Every field is first looked up by alias and created only when that lookup returns null, so
 * running either method again adds only what is still missing. The static lookups read
 * QBCore._act.ActFramework or QBCore.QSalesDataTable and return null when no alias matches.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using Act.Framework.Database;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

namespace QBImportTable
{
    public partial class BuildFields : XtraForm
    {
        /// <summary>
        /// Logs on as the user typed in the form, against the same host and database that
        /// QBCore._act.ActFramework has open. It then adds three opportunity fields and one
        /// product/service field whenever their alias lookup returns null.
        /// </summary>
        public void BuildOp()
        {
            lbl_status.Text = "Company open. Building fields.";
            PumpMessages();

            // Open Company, then lock it while the fields are built
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.ActFramework.Database.HostName, QBCore._act.ActFramework.Database.DatabaseName);
            // The schema lock must be taken before any Fields change. The matching UnlockDatabase
            // below runs only if execution reaches the end of the method.
            Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);

            try
            {
                // Each field has its own try block with an empty catch. A failed lookup or create
                // is ignored, and the next field is still attempted.
                bool OppFENull = (OppFed("QB_InvId", Framework) is null) ? true : false;

                if (OppFENull)
                {
                    // Create Field w/ Alias QB_InvId
                    CreateOppCharField("QB_InvId", Framework);
                }
            }
            catch
            {

            }

            try
            {
                bool OppFENull = (OppFed("QB_Flush", Framework) is null) ? true : false;

                if (OppFENull)
                {
                    // Create Field w/ Alias QB_Flush
                    CreateOppCharField("QB_Flush", Framework);
                }
            }
            catch
            {

            }

            try
            {
                bool OppFENull = (OppFed("QB_NotProcessed", Framework) is null) ? true : false;

                if (OppFENull)
                {
                    // Create Field w/ Alias QB_NotProcessed
                    CreateOppCharField("QB_NotProcessed", Framework);
                }
            }
            catch
            {

            }

            try
            {
                // The existence check uses the alias QB_ItemFullName. The create call receives
                // both QB_S.ListID and QB_ItemFullName, so the check and the create share only the
                // second name.
                bool ProdFENull = (ProdServFed("QB_ItemFullName", Framework) is null) ? true : false;

                if (ProdFENull)
                {
                    // Create Field w/ Alias QB_ItemFullName
                    CreateProdServCharField("QB_S.ListID", "QB_ItemFullName", Framework);
                }
            }
            catch
            {

            }

            // Release Lock
            Framework.Database.UnlockDatabase();
            // The lock is released before logging off. This leaves the database unlocked for the
            // next session.
            Framework.LogOff();
        }

        /// <summary>
        /// Unlike BuildOp, this method does not call LogOn, so Framework must already be logged on.
        /// It still calls LogOff in its finally block. A successful run leaves the session closed.
        /// </summary>
        public void BuildCustomEntityFields()
        {
            lbl_status.Text = "Company open. Building fields.";
            PumpMessages();
            Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);

            try
            {
                // All the checks share the outer try. An exception in any lookup or create skips
                // every later field and goes straight to the catch that shows the message.
                if (SOFed("QB_InvoiceRef") is null)
                {
                    lbl_status.Text = "Creating QB_InvoiceRef Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_InvoiceRef", 50);    // 50
                }

                if (SOFed("QB_BillingAddress") is null)
                {
                    lbl_status.Text = "Creating QB_BillingAddress Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_BillingAddress", 50);    // 50
                }

                if (SOFed("QB_ShippingAddress") is null)
                {
                    lbl_status.Text = "Creating QB_ShippingAddress Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_ShippingAddress", 253);    // 253
                }

                if (SOFed("QB_AccountsReceivable") is null)
                {
                    lbl_status.Text = "Creating QB_AccountsReceivable Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_AccountsReceivable", 50);    // 50
                }

                if (SOFed("QB_ARAccount") is null)
                {
                    lbl_status.Text = "Creating QB_ARAccount Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_ARAccount", 50);    // 50
                }

                if (SOFed("QB_Status") is null)
                {
                    lbl_status.Text = "Creating QB_Status Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCharField("QB_Status", 50);    // 50
                }

                if (SOFed("QB_Deleted") is null)
                {
                    lbl_status.Text = "Creating QB_Deleted Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateFieldDate("QB_Deleted");
                }

                if (SOFed("QB_TxnDate") is null)
                {
                    lbl_status.Text = "Creating QB_TxnDate Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateFieldDate("QB_TxnDate");
                }

                if (SOFed("QB_ARRefundTxnDate") is null)
                {
                    lbl_status.Text = "Creating QB_ARRefundTxnDate Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateFieldDate("QB_ARRefundTxnDate");
                }

                // CompFed searches QBCore._act.ActFramework.Companies, not Framework. The
                // existence check therefore reads the shared instance, while the create helpers
                // below receive no framework argument.
                if (CompFed("QB_InvoiceRef") is null)
                {
                    lbl_status.Text = "Creating QB_InvoiceRef Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_InvoiceRef");
                }

                if (CompFed("QB_BillingAddress") is null)
                {
                    lbl_status.Text = "Creating QB_BillingAddress Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_BillingAddress");
                }

                if (CompFed("QB_ARAccount") is null)
                {
                    lbl_status.Text = "Creating QB_ARAccount Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_ARAccount", 50);    // 50
                }

                if (CompFed("QB_Status") is null)
                {
                    lbl_status.Text = "Creating QB_Status Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_Status", 50);    // 50
                }

                if (CompFed("QB_ShippingAddress") is null)
                {
                    lbl_status.Text = "Creating QB_ShippingAddress Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_ShippingAddress", 253);    // 253
                }

                if (CompFed("QB_AccountsReceivable") is null)
                {
                    lbl_status.Text = "Creating QB_AccountsReceivable Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompCharField("QB_AccountsReceivable");
                }

                if (CompFed("QB_Deleted") is null)
                {
                    lbl_status.Text = "Creating QB_Deleted Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompFieldDate("QB_Deleted");
                }

                if (CompFed("QB_TxnDate") is null)
                {
                    lbl_status.Text = "Creating QB_TxnDate Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompFieldDate("QB_TxnDate");
                }

                if (CompFed("QB_ARRefundTxnDate") is null)
                {
                    lbl_status.Text = "Creating QB_ARRefundTxnDate Field.";
                    PumpMessages();
                    // Build necessary fields

                    CreateCompFieldDate("QB_ARRefundTxnDate");
                }

                if (SOFed("QB_Remarks") is null)
                {
                    lbl_status.Text = "Building Failed Message field.";
                    PumpMessages();
                    // Build Memo field

                    CreateMemoField("QB_Remarks");
                }

                if (CompFed("QB_Remarks") is null)
                {
                    lbl_status.Text = "Building Failed Message field.";
                    PumpMessages();
                    // Build Memo Company field

                    CreateCompMemoField("QB_Remarks");
                }

                if (SOFed("QB_ErrorLink") is null)
                {
                    lbl_status.Text = "Building Error Link field.";
                    PumpMessages();
                    // Build Memo field

                    CreateMemoField("QB_ErrorLink");
                }

                if (CompFed("QB_ErrorLink") is null)
                {
                    lbl_status.Text = "Building Error Link field.";
                    PumpMessages();
                    // Build Memo Company field

                    CreateCompMemoField("QB_ErrorLink");
                }

                if (SOFed("QB_SOType") is null)
                {
                    lbl_status.Text = "Building SOType field.";
                    PumpMessages();

                    CreateCharField("QB_SOType", 60);    // 60
                }

                // Stays null when no contact custom entity has the display name QB_UPDATE_NOTES, and then
                // the update-note field is not built.
                CustomEntityDescriptor QB_UPDATE_NOTES = null;

                try
                {
                    // An exception while reading the contact custom-entity descriptors is
                    // swallowed here. QB_UPDATE_NOTES then stays null, and the update-note step is
                    // skipped.
                    CustomEntityDescriptor[] cedArr = Framework.CustomEntities.GetCustomEntityDescriptors(RecordType.Contact);

                    // The loop does not stop at a match, so if several descriptors share the
                    // name, the last one wins.
                    for (int i = 0; i < cedArr.Length; i++)
                    {
                        if (cedArr[i].DisplayName.Equals("QB_UPDATE_NOTES"))
                        {
                            QB_UPDATE_NOTES = cedArr[i];
                        }
                    }
                }
                catch
                {

                }

                // The update-note field is built only when the update-notes table is found; the
                // unlock and LogOff run in the finally below on every path.
                if (!(QB_UPDATE_NOTES is null))
                {
                    try
                    {
                        lbl_status.Text = "Building Update Notes field.";
                        PumpMessages();
                        // Build Update Note field

                        FieldDescriptor updateNotes = new FieldDescriptor("QB_UpdateNote", "QB_UpdateNote", QB_UPDATE_NOTES, FieldDataType.Memo);
                        // AllowBlank set to true lets records in the table leave QB_UpdateNote
                        // empty.
                        updateNotes.AllowBlank = true;

                        // Errors from Fields.Add are swallowed, so the status still moves on to
                        // "Syncing Changes" even if the field was not added.
                        Framework.Fields.Add(updateNotes);
                    }
                    catch
                    {

                    }

                    lbl_status.Text = "Syncing Changes";
                    PumpMessages();
                    // Sync Changes
                }
            }
            catch (Exception ex)
            {
                // Only the message text reaches the user; the exception is not rethrown. The
                // finally block runs next either way.
                lbl_status.Text = "Building fields failed: " + ex.Message;
            }
            finally
            {
                // Placing the unlock in finally releases the schema lock on success, on a caught
                // exception and on an early exit alike.
                Framework.Database.UnlockDatabase();
                Framework.LogOff();
            }
        }

        // Opportunity field search
        public static string FindOpportunityField(string OppAlias)
        {
            // Scans the opportunity field descriptors for the first whose Alias equals OppAlias
            // and returns that field's DisplayName. For example, an alias of QB_Flush returns the
            // display name of the field built in BuildOp. If nothing matches, or OppAlias is null,
            // the result is null.
            MutableEntityFieldDescriptor[] fdArr = QBCore._act.ActFramework.Opportunities.GetOpportunityFieldDescriptors();
            string tmp = null;

            for (int i = 0; i < fdArr.Length; i++)
            {
                // string.Equals is an ordinal, case-sensitive comparison, so "qb_flush" does not
                // match "QB_Flush". A null argument simply compares false.
                if (fdArr[i].Alias.Equals(OppAlias))
                {
                    tmp = fdArr[i].DisplayName;
                    break;
                }
            }
            return tmp;
        }

        // Contact field search
        public static ContactFieldDescriptor FindContactField(string F)
        {
            // Same scan as FindOpportunityField over contact fields, except that it returns the
            // whole descriptor instead of its display name.
            ContactFieldDescriptor[] cfdArr = QBCore._act.ActFramework.Contacts.GetContactFieldDescriptors();
            ContactFieldDescriptor tmp = null;

            for (int i = 0; i < cfdArr.Length; i++)
            {
                if (cfdArr[i].Alias.Equals(F))
                {
                    tmp = cfdArr[i];
                    break;
                }
            }
            return tmp;
        }

        // Company field search
        public static CompanyFieldDescriptor CompFed(string F)
        {
            // Returns the first company field descriptor whose Alias matches F exactly, or null.
            // Callers treat null as "field missing, create it".
            CompanyFieldDescriptor[] cfdArr = QBCore._act.ActFramework.Companies.GetCompanyFieldDescriptors();
            CompanyFieldDescriptor tmp = null;

            for (int i = 0; i < cfdArr.Length; i++)
            {
                if (cfdArr[i].Alias.Equals(F))
                {
                    tmp = cfdArr[i];
                    break;
                }
            }
            return tmp;
        }

        // Custom Table Field search
        public static string ConFedTab(string DisplayName)
        {
            // The parameter is compared against each field's Alias, not its DisplayName. The
            // matching field's DisplayName is what gets returned, so passing an alias yields its
            // display name.
            CustomEntityFieldDescriptor[] cfdt = QBCore.QSalesDataTable.GetFields();
            string tmp = null;

            for (int i = 0; i < cfdt.Length; i++)
            {
                if (cfdt[i].Alias.Equals(DisplayName))
                {
                    tmp = cfdt[i].DisplayName;
                    break;
                }
            }
            return tmp;
        }

        public void btn_Layout_Click(object sender, EventArgs e)
        {
            string qbTabName;

            // The InitialDirectory is a relative path, so it is resolved against the process's
            // current directory.
            OpenFileDialog file = new OpenFileDialog();
            file.Filter = "Layout File (*.lay)|*.lay";
            file.InitialDirectory = @"Visual Database(External)\Company Databases\Layouts";
            file.ShowDialog();

            qbTabName = "";

            // On cancel, FileNames is empty and qbTabName stays "". AddQBTabToLayout is still
            // called with that empty name.
            if (file.FileNames.Length != 0)
            {
                qbTabName = file.FileName;
            }

            // Call fct to add ">QuickBooks Integration" Tab Type to .Lay File
            AddQBTabToLayout(qbTabName, GetActProgramFolder() + @"\LicensePath");
        }

        /// <summary>
        /// Reads the ProgramFolder value under HKLM\SOFTWARE\ACT!\Swiftpage ACT!. Both the key and
        /// the value must exist. OpenSubKey returns null for a missing key, and GetValue returns
        /// null for a missing value; either way, the next member access throws a
        /// NullReferenceException.
        /// </summary>
        private string GetActProgramFolder()
        {
            string a;

            RegistryKey registryKey2 = Registry.LocalMachine;

            registryKey2 = registryKey2.OpenSubKey(@"SOFTWARE\ACT!\Swiftpage ACT!");

            a = registryKey2.GetValue("ProgramFolder").ToString();

            return a;
        }
    }
}
