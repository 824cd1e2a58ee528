/*
 * Event handlers and helpers for the Import form. Loading the form reads or seeds a start
 * timestamp under the current user's registry key and shows the days elapsed since then. Buttons
 * that create fields or clear data first require isMasterUser to pass, and the import only starts
 * once CheckFields finds every QBCore field descriptor set and the user confirms. SetValue and
 * SetCValue write text onto contact or company fields, converting it by a type name. The
 * CheckExistingEntrySolo overloads find a sub-entity by invoice ID and report the outcome through
 * the shared ExistFlag field, which callers must read right after the call.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using DevExpress.LookAndFeel;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;
using DorleTro.Shared;
using Act.UI;
using QSales.Lic;
namespace QBImportTable
{
	public partial class Import : Form
	{
            /// <summary>
            /// Returns false and shows a message if any one of the QBCore descriptors the import
            /// depends on is still null, so StartProcess never runs with a missing field.
            /// </summary>
            public bool CheckFields()
        {
            bool funcback;
            // The do/while(false) body runs exactly once, and break exits it as soon as a missing
            // descriptor is found.
            do
            {
                if (QBCore.qb_d_isActive == null || 
                    QBCore.qb_s_Type == null || 
                    QBCore.qb_s_Date == null ||
                     QBCore.UnitOfMeasureField == null ||
                     QBCore.qb_d_Amount == null ||
                      QBCore.qb_s_Amount == null ||
                       QBCore.qb_d_Qty == null ||
                           QBCore.qb_s_Class == null ||
                             QBCore.qb_s_InvoiceID == null ||
                             QBCore.qb_d_ItemNum == null ||
                              QBCore.qb_d_ItemDesc == null ||
                               QBCore.qb_d_Price == null ||
                                   QBCore.qb_s_CustomerName == null ||
                                      QBCore.qb_s_Number == null ||
                                       QBCore.qb_s_PO == null ||
                                        QBCore.qb_s_Terms == null ||
                                         QBCore.qb_s_Rep == null ||
                                          QBCore.qb_s_ShipVia == null ||
                                          QBCore.qb_s_SalesTax == null ||
                                            QBCore.qb_s_BalanceRemaining == null ||
                                             QBCore.qb_s_DateModified == null ||
                                              QBCore.qb_s_DueDate == null ||
                                               QBCore.fd_QBInternalID == null)
                {
                    MessageBox.Show("Fields are not Created");
                    funcback = false;
                    break;
                }
                else funcback = true;
            } while (false);
            return funcback;
        }



		public void Import_Load(object sender, EventArgs e)
		{
            // Fallback start point: January 1 at 09:00, five years before the current year, used
            // only when nothing is stored yet.
            DateTime dateTime = new DateTime(DateTime.Now.Year - 5, 1, 1, 9, 0, 0);
            RegistryKey registryKey = Registry.CurrentUser;
            // The subkey is created first when absent, because OpenSubKey returns null for a
            // missing key and the writable open below would otherwise fail.
            bool flag5 = (registryKey.OpenSubKey(ComDLL.loadString(542)) == null);
            if (flag5)
            {
                registryKey.CreateSubKey(ComDLL.loadString(542)).Close();
            }
            registryKey = registryKey.OpenSubKey(ComDLL.loadString(542), true);
            object obj2 = registryKey.GetValue(ComDLL.loadString(527));
            // The stored value is read back as text, and a missing or empty value means this is
            // the first run.
            string b = obj2 != null ? obj2.ToString() : null;
            if (string.IsNullOrEmpty(b))
            {
                // The fallback date is saved as ticks, a long, so later runs parse it back with
                // Convert.ToInt64 and get the same instant.
                registryKey.SetValue(ComDLL.loadString(527), dateTime.Ticks);
            }
            else
            {
                dateTime = new DateTime(Convert.ToInt64(b));
            }
            // Whole days elapsed plus one, so the first day shows 1; a start point 10 days and 5
            // hours ago gives Days = 10 and displays 11.
            txt_Days.Text = (DateTime.Now.Subtract(dateTime).Days + 1).ToString();
        }


        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Settings are saved and the host window is re-enabled before closing; Close raises
            // FormClosing, which runs the same three steps again.
            StoreSettings();
            EnableWindow(actApplication);
            // DoEvents lets pending window messages be processed before the form goes away.
            Application.DoEvents();
            Close();
        }


        public void btn_Backup_Click(object sender, EventArgs e)
        {
           
        }






        /// <summary>
        /// Returns the text after the first colon, or the input unchanged when there is no colon:
        /// "Parts:Widget" gives "Widget" and "A:B:C" gives "B:C". An empty string returns empty,
        /// and a null input throws.
        /// </summary>
        public string CleanItem(string UnClean)
        {
            string Clean = "";
            int cpos = UnClean.IndexOf(':');
            if (cpos < 0)
            {
                return UnClean;
            }
            // Length - cpos - 1 is the count of characters after the colon, so a trailing colon
            // yields an empty string.
            Clean = UnClean.Substring(cpos + 1, UnClean.Length - cpos - 1);
            return Clean;
        }

        public string CleanBadNumeric(string UnClean)
        {
            try
            {
                return UnClean;
            }
            catch
            {
                return "NAN";
            }
        }



        public void btn_CreateFields_Click(object sender, EventArgs e)
		{
            // Only a master user may create fields; anyone else gets a silent return with no
            // message.
            bool flag = !isMasterUser(this.actApplication);
            if (flag)
            {
                return;
            }
            DialogResult dialogResult = MessageBox.Show(ComDLL.loadString(527), ComDLL.loadString(543), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            bool flag2 = (dialogResult == DialogResult.Yes);
            if (!flag2)
            {
                return;
            }
            // Field creation happens in the modal BuildFields dialog, which is disposed once it
            // closes.
            BuildFields formBuildFields = new BuildFields();
            formBuildFields.ShowDialog();
            formBuildFields.Dispose();
        }




        public void btn_Licensing_Click(object sender, EventArgs e)
        {
            Licensing formLicensing = new Licensing();
            formLicensing.ShowDialog();
            formLicensing.Dispose();
        }

        /// <summary>
        /// Runs on every close, including the one started by the Cancel button, so settings are
        /// stored and the host window re-enabled however the form is closed.
        /// </summary>
        public void Import_FormClosing(object sender, FormClosingEventArgs e)
        {
            StoreSettings();
            EnableWindow(actApplication);
            Application.DoEvents();
        }



        public void btn_QuickBooks_Click(object sender, EventArgs e)
        {
            // Every field descriptor must exist before anything is imported; CheckFields shows its
            // own message when one is missing.
            bool flag = !CheckFields();
            if (flag)
            {
                return;
            }
            // A second gate: the import starts only when the user answers Yes.
            bool flag2 = !(MessageBox.Show(ComDLL.loadString(544), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
            if (flag2)
            {
                return;
            }
            StartProcess();
        }

        public void btn_ClearData_Click(object sender, EventArgs e)
        {
            // Clearing data is limited to master users, and the ClearData dialog is given the
            // shared QBCore.descriptor.
            bool flag = !isMasterUser(this.actApplication);
            if (flag)
            {
                return;
            }
            ClearData wfClearData = new ClearData(QBCore.descriptor);
            wfClearData.ShowDialog();
            wfClearData.Dispose();
        }



        /// <summary>
        /// Writes val to a contact field, picking the conversion by comparing type with loaded
        /// strings: text as is, or as DateTime, decimal or double. A type that matches none writes
        /// nothing, and a failed conversion or write is swallowed so the field keeps its old value.
        /// </summary>
        public void SetValue(ContactFieldDescriptor CFD, Contact con, string val, string type)
        {
            try
            {
                if (type == ComDLL.loadString(480) || type == ComDLL.loadString(468))
                {
                    try
                    {
                        CFD.SetValue(con, val);
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(481))
                {
                    try
                    {
                        // Convert.ToDateTime parses with the current culture; a null val converts
                        // to DateTime.MinValue rather than failing.
                        CFD.SetValue(con, Convert.ToDateTime(val));
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(482))
                {
                    try
                    {
                        // Convert.ToDecimal turns a null val into 0, so a null still writes a zero
                        // here.
                        CFD.SetValue(con, Convert.ToDecimal(val));
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(483) || type == ComDLL.loadString(484))
                {
                    try
                    {
                        CFD.SetValue(con, Convert.ToDouble(val));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Company version of SetValue with the same type dispatch and the same silent handling of
        /// failures.
        /// </summary>
        public void SetCValue(CompanyFieldDescriptor CFD, Company con, string val, string type)
        {
            try
            {
                if (type == ComDLL.loadString(480) || type == ComDLL.loadString(468))
                {
                    try
                    {
                        CFD.SetValue(con, val);
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(481))
                {
                    try
                    {
                        CFD.SetValue(con, Convert.ToDateTime(val));
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(482))
                {
                    try
                    {
                        CFD.SetValue(con, Convert.ToDecimal(val));
                    }
                    catch
                    {
                    }
                }
                else if (type == ComDLL.loadString(483) || type == ComDLL.loadString(484))
                {
                    try
                    {
                        CFD.SetValue(con, Convert.ToDouble(val));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }






        /// <summary>
        /// Looks up, among the first contact's sub-entities, the one whose invoice ID equals
        /// accountid. ExistFlag ends as 1 when none matches or anything fails, 2 when the match's
        /// stored balance differs from BalRem or its stored modified date is earlier than dtms, and
        /// 3 otherwise. The match is returned for 2 and 3, null for 1.
        /// </summary>
        public CustomSubEntity CheckExistingEntrySolo(string BalRem, DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<CustomSubEntity> sopolicy)
        {
            // ExistFlag is reset on entry so a value left by an earlier call never carries over.
            this.ExistFlag = 1;
            try
            {
                // Only CList[0] is searched; an empty list throws here, and the outer catch turns
                // that into ExistFlag 1 and null.
                CustomEntityList<CustomSubEntity> customSubEntities = sopolicy.GetCustomSubEntities(CList[0], null);
                for (int i = 0; i < customSubEntities.Count; i++)
                {
                    if (customSubEntities[i].Fields[QBCore.qb_s_InvoiceID, true].ToString() == accountid)
                    {
                        try
                        {
                            // A balance field that cannot be read is ignored, and the check falls
                            // through to the date comparison.
                            try
                            {   
                                if (customSubEntities[i].Fields[QBCore.qb_s_BalanceRemaining, true].ToString() != BalRem)
                                {
                                    this.ExistFlag = 2;
                                    return customSubEntities[i];
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        // Unlike the balance read, a bad date here is not caught locally, so it
                        // ends in the outer catch with ExistFlag 1 and null even though an entry
                        // matched.
                        if (Convert.ToDateTime(customSubEntities[i].Fields[QBCore.qb_s_DateModified, true].ToString()) < dtms)
                        {
                            this.ExistFlag = 2;
                            return customSubEntities[i];
                        }
                        this.ExistFlag = 3;
                        return customSubEntities[i];
                    }
                }
                this.ExistFlag = 1;
                return null;
            }
            catch
            {
                this.ExistFlag = 1;
                return null;
            }
        }
        /// <summary>
        /// Same as the balance overload, with one more test: a stored active value that differs
        /// from Status also gives ExistFlag 2. The balance test runs first, then status, then date.
        /// </summary>
        public CustomSubEntity CheckExistingEntrySolo(string Status, string BalRem, DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<CustomSubEntity> sopolicy)
        {
            this.ExistFlag = 1;
            try
            {
                CustomEntityList<CustomSubEntity> customSubEntities = sopolicy.GetCustomSubEntities(CList[0], null);
                for (int i = 0; i < customSubEntities.Count; i++)
                {
                    if (customSubEntities[i].Fields[QBCore.qb_s_InvoiceID, true].ToString() == accountid)
                    {
                        try
                        {
                            
                                try
                                {
                                    if (customSubEntities[i].Fields[QBCore.qb_s_BalanceRemaining, true].ToString() != BalRem)
                                    {
                                        this.ExistFlag = 2;
                                    return customSubEntities[i];
                                }
                                }
                                catch
                                {
                                }
                            try
                            {
                                // The status comparison is skipped if reading the field throws, so
                                // the date check still decides.
                                if (customSubEntities[i].Fields[QBCore.qb_d_isActive, true].ToString() != Status)
                                {
                                    this.ExistFlag = 2;
                                    return customSubEntities[i];
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        if (Convert.ToDateTime(customSubEntities[i].Fields[QBCore.qb_s_DateModified, true].ToString()) < dtms)
                        {
                            this.ExistFlag = 2;
                            return customSubEntities[i];
                        }
                        this.ExistFlag = 3;
                        return customSubEntities[i];
                    }
                }
                this.ExistFlag = 1;
                return null;
            }
            catch
            {
                this.ExistFlag = 1;
                return null;
            }
        }



        /// <summary>
        /// Date-only overload: a match older than dtms gives ExistFlag 2, any other match gives 3,
        /// and no match or any exception gives 1 with null.
        /// </summary>
        public CustomSubEntity CheckExistingEntrySolo(DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<CustomSubEntity> sopolicy)
        {
            this.ExistFlag = 1;
            try
            {
                CustomEntityList<CustomSubEntity> customSubEntities = sopolicy.GetCustomSubEntities(CList[0], null);
                for (int i = 0; i < customSubEntities.Count; i++)
                {
                    if (customSubEntities[i].Fields[QBCore.qb_s_InvoiceID, true].ToString() == accountid)
                    {
                        // A stored modified date equal to dtms counts as current and yields 3.
                        if (Convert.ToDateTime(customSubEntities[i].Fields[QBCore.qb_s_DateModified, true].ToString()) < dtms)
                        {
                            this.ExistFlag = 2;
                            return customSubEntities[i];
                        }
                        this.ExistFlag = 3;
                        return customSubEntities[i];
                    }
                }
                this.ExistFlag = 1;
                return null;
            }
            catch
            {
                this.ExistFlag = 1;
                return null;
            }
        }

    }
}
