/*
 * Makes sure a fixed set of 28 company fields exists in the database opened through the framework,
 * and creates each one that a lookup does not find. Build5Company logs on with the form's user
 * name and password and with the host and database names held by QBCore._act, then locks the
 * database for import. It then runs one check-then-create step per field through GetCompField and
 * CreateCompField. After the first 14 fields it unlocks, logs off, logs back on and locks again
 * before it handles the other 14, and it updates the form's status label along the way.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Shared;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class BuildFields : DevExpress.XtraEditors.XtraForm
    {
        #region Private Methods
        /// <summary>
        /// NoInlining keeps the JIT from folding this method into its caller, so the method keeps
        /// its own frame, for example in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Build5Company()
        {
            lbl_status.Text = "Getting Data from QuickBooks";
            // DoEvents pumps pending window messages so the new label text is painted before the
            // framework calls below block the thread; any other queued input on the form also runs
            // at this point.
            Application.DoEvents();

            // The log on must come before the lock, because the lock is taken through
            // Framework.Database of the session this call opens. The credentials come straight
            // from the text boxes and are not checked here, and a failed log on or lock is not
            // caught, so it leaves the method before any field is touched.
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            Framework.Database.LockDatabase(DatabaseLockReason.Import);

            #region Qbook
            // Each field has its own try block. A failed lookup or create for the first field is
            // shown in a message box; for the others it is dropped without any message, and the
            // loop moves on to the next field.
            // Because of this, the status text can still end on "Sync Complete" even when fields
            // were not created.
            try
            {
                // A null lookup result is what marks a field as absent. Example: if the ListID
                // field already exists, fieldmissing is false, CreateCompField is not called and
                // the label keeps its earlier text, so a second run creates nothing for the fields
                // the lookup finds.
                bool fieldmissing = GetCompField(TableHelp.Company.ListID) == null;
                if (fieldmissing)
                {
                    // The label is set only inside the missing branch, so when every field already
                    // exists it stays on the retrieval text until the first complete message.
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.ListID);
                }
            }
            catch (System.Exception ex)
            {
                // Passing this form as owner makes the box modal: the method waits here until the
                // user dismisses it, and the database stays locked meanwhile.
                System.Windows.Forms.MessageBox.Show(this, ex.Message);
            }

            try
            {
                // From here on each block has the same shape as the first but an empty catch, so
                // an exception from either the lookup or the create is discarded and leaves no
                // trace on the label.
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyName) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyName);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalCompanyName) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalCompanyName);
                }
            }
            catch { }

            try
            {
                // The five addressee fields and the five address line fields that follow are
                // handled one at a time in number order, and each is checked on its own, so a
                // failure in one does not stop the rest.
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddressee1) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddressee1);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddressee2) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddressee2);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddressee3) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddressee3);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddressee4) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddressee4);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddressee5) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddressee5);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddr1) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddr1);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddr2) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddr2);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddr3) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddr3);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddr4) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddr4);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressAddr5) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressAddr5);
                }
            }
            catch { }

            try
            {
                // City is the fourteenth and last field handled in the first session.
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressCity) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressCity);
                }
            }
            catch { }

            // This first complete message appears before the remaining 14 fields are processed, so
            // the label shows it while the session is reopened.
            lbl_status.Text = "Sync Complete";
            Application.DoEvents();

            // The session is closed and reopened with the same credentials and database names. The
            // unlock comes before the log off and the new lock after the new log on, the same
            // pairing as at the start, and none of these four calls is inside a try, so a failure
            // in any of them ends the method.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            Framework.Database.LockDatabase(DatabaseLockReason.Import);

            try
            {
                // The second session starts with the state of the company address, then goes on
                // through its postal code, country and note before the legal address fields.
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressState) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressState);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressPostalCode) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressPostalCode);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressCountry) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressCountry);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.CompanyAddressNote) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.CompanyAddressNote);
                }
            }
            catch { }

            try
            {
                // The legal address fields follow the same pattern as the company address ones:
                // five numbered lines, then city, state, postal code, country and note.
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressAddr1) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressAddr1);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressAddr2) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressAddr2);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressAddr3) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressAddr3);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressAddr4) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressAddr4);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressAddr5) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressAddr5);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressCity) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressCity);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressState) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressState);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressPostalCode) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressPostalCode);
                }
            }
            catch { }

            try
            {
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressCountry) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressCountry);
                }
            }
            catch { }

            try
            {
                // The legal address note is the last of the 28 fields. In this method each step
                // uses only its own field name, so the order of the blocks only sets the order in
                // which missing fields are created.
                bool fieldmissing = GetCompField(TableHelp.Company.LegalAddressNote) == null;
                if (fieldmissing)
                {
                    lbl_status.Text = "Creating QBook Company Fields";
                    Application.DoEvents();
                    CreateCompField(TableHelp.Company.LegalAddressNote);
                }
            }
            catch { }
            #endregion

            // Set no matter what the field steps did, since all of their errors are caught above.
            lbl_status.Text = "Sync Complete";
            Application.DoEvents();

            // The closing unlock and log off are reached because every field step catches its own
            // exceptions. They release the lock and the session opened by the second log on.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();
        }


        #endregion

        #region Private Actions
        #endregion

    }
}
