/*
 * Restores the import form's saved options from the settings file at ImportSettingsPath, mapping
 * each line of the file, by position, to one control. LoadSettings reads 31 lines in a fixed order
 * through ReadSettingsLine. It strips the resource-1020 text from each line with RemoveText and
 * either compares the result with a decoded resource value or copies it into a text box. Each line
 * sits in its own try block, so a failure on one setting leaves that control as it was and the
 * remaining lines are still read. Loading stays true for the whole pass.
 */
using System.Windows.Forms;
using System.IO;

namespace QBImportTable
{
    public partial class Import :System.Windows.Forms.Form
    {
        /// <summary>
        /// The NoInlining option keeps the JIT from inlining this method into its callers, so it
        /// always runs as its own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadSettings()
        {
            // Set before any control is changed and cleared only at the end of the method. It
            // stays true while every Set* call below runs.
            Loading=true;
            try
            {
                // If the file cannot be opened, the constructor throws straight to the outer
                // catch. No control is touched, and execution still reaches the reset of Loading
                // at the end.
                StreamReader e=new StreamReader(ImportSettingsPath);
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(75080));
                    if (flag)
                    {
                        SetDefaultChecked(rad_QuickbooksAct, true);
                    }
                    else
                    {
                        SetDefaultChecked(rad_ActQuickbooks, true);
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(42724));
                    if (flag)
                    {
                        SetDefaultChecked(rad_AllContacts, true);
                    }
                    else
                    {
                        SetDefaultChecked(rad_CurrentLookup, true);
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(75116));
                    SetCheckEditChecked(chk_CoreSync, flag);
                }
                catch
                {
                }
                try
                {
                    RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), "");
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Invoices, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(42724));
                    if (flag)
                    {
                        SetDefaultChecked(rad_Invoice_All, true);
                    }
                    else
                    {
                        SetDefaultChecked(rad_Invoice_Completed, true);
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_CreditMemo, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_SalesReceipts, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_SalesOrders, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Bill, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Check, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Credit, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_CreditCardCharge, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Estimate, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Contacts, flag);
                }
                catch
                {
                }
                try
                {
                    SetText(txt_ConDays, RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""));
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Payments, flag);
                }
                catch
                {
                }
                try
                {
                    SetText(txt_PayDays, RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""));
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Pref_CompanyLink, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(63244));
                    if (flag)
                    {
                        SetDefaultChecked(rad_PrefContactNameNormal, true);
                    }
                    else
                    {
                        SetDefaultChecked(rad_PrefContactNameReverse, true);
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_Pref_JobRoll, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    if (flag)
                    {
                        SetCheckBoxChecked(chk_IncludePending, true);
                        QBCore.pref_IncludePending=true;
                    }
                    else
                    {
                        SetCheckBoxChecked(chk_IncludePending, false);
                        QBCore.pref_IncludePending=false;
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    if (flag)
                    {
                        SetCheckBoxChecked(chk_CDSContactEmail, true);
                        QBCore.pref_CDSContactEmail=true;
                    }
                    else
                    {
                        SetCheckBoxChecked(chk_CDSContactEmail, false);
                        QBCore.pref_CDSContactEmail=false;
                    }
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_ItemSync, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_ACTQBpref, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_PO, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_RefreshRange, flag);
                }
                catch
                {
                }
                try
                {
                    SetText(txt_RefreshRange, RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""));
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckEditChecked(chk_CDSCustom, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_IncludeSalesTax, flag);
                }
                catch
                {
                }
                try
                {
                    bool flag=TextEquals(RemoveText(ReadSettingsLine(e), DecodeResourceString(1020), ""), DecodeResourceString(46208));
                    SetCheckBoxChecked(chk_MultiJob, flag);
                }
                catch
                {
                }
                // The reader is closed only after all 31 reads. If this call throws, the outer
                // catch absorbs it and Loading is still reset below.
                CloseSettingsReader(e);
            }
            catch
            {
            }
            // Reached on every path, whether the file opened or not, because the outer catch
            // swallows any exception and falls through to this line.
            Loading=false;
        }
    }
}
