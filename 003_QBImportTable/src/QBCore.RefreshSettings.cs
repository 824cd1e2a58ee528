/*
 * Loads the refresh settings from the line-based file at ImportSettingsPath into this class's
 * checkbox, preference and refresh-range fields. It reads one line per value in a fixed order.
 * Each value line has ImportConstants.ENCRYPT_STRING removed and is then compared with
 * ImportConstants.TRUE_STRING, and some lines are read only to keep the reader in step with the
 * layout. Every read sits in its own try/catch, so a missing, short or malformed file leaves the
 * affected fields at their current values instead of stopping the load. The refresh-range defaults
 * are applied only while QBRefreshLoaded is false, and that flag is set at the end.
 */
using System;
using System.Security.Cryptography;

namespace QBImportTable
{
    public partial class QBCore
    {
        /// <summary>
        /// Load all QuickBooks data objects that need to be refreshed
        /// </summary>
        public void LoadQBRefresh()
        {
            // The outer catch swallows anything that escapes the inner handlers, so the method
            // never throws to its caller; such an exception also skips the final QBRefreshLoaded
            // assignment.
            try
            {
                // On the first load, seed the refresh range so it has a value even when the file
                // cannot be opened or ends early. Later calls skip this and keep whatever the
                // previous load or the caller left in these fields.
                if (QBRefreshLoaded == false)
                {
                    // This default can be overwritten further down by the stored refresh-range
                    // line when that line exists.
                    txt_RefreshRange = ImportConstants.WEEKS_BACK;
                   
                    chk_RefreshRange = true;
                }

                // If the file cannot be opened, the catch after the using block skips every read
                // below but still falls through to set QBRefreshLoaded.
                try
                {
                    //open the stream
                    using (System.IO.StreamReader stream_ImportSettingsReader = new System.IO.StreamReader(ImportSettingsPath))
                    {
                        // The first three lines are consumed without being stored; they only
                        // advance the reader so that later reads land on the fields they belong
                        // to.
                        try
                        {
                            //Read the settings in the same order that they were created
                            stream_ImportSettingsReader.ReadLine();
                            stream_ImportSettingsReader.ReadLine();
                            stream_ImportSettingsReader.ReadLine();
                        }
                        catch { }

                        try
                        {
                            // The fourth line is also consumed without being stored; the first
                            // stored value is on the fifth line.
                            stream_ImportSettingsReader.ReadLine();
                        }
                        catch { }

                        try
                        {
                            // ReadLine returns null at the end of the stream, so Replace throws
                            // and the empty catch leaves chk_Invoices unchanged. For example, in a
                            // four-line file this read returns null, and every later read returns
                            // null as well, so all remaining fields keep their prior values. A
                            // present line that does not equal TRUE_STRING after stripping,
                            // including an empty line, sets the field to false.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Invoices = true;
                            }

                            else
                            {
                                chk_Invoices = false;
                            }
                        }
                        catch { }

                        try
                        {
                            // Each block consumes exactly one line, so the sequence of blocks is
                            // the file layout. Adding, removing or reordering a block shifts every
                            // later field onto the wrong line.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_PendingAll = true;
                            }

                            else
                            {
                                chk_PendingAll = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_CreditMemo = true;
                            }

                            else
                            {
                                chk_CreditMemo = false;
                            }
                        }
                        catch { }

                        try
                        {
                            // The same stripped-text comparison applies here and to each boolean
                            // field down to chk_PO.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_SalesReceipts = true;
                            }

                            else
                            {
                                chk_SalesReceipts = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_SalesOrders = true;
                            }

                            else
                            {
                                chk_SalesOrders = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Bill = true;
                            }

                            else
                            {
                                chk_Bill = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Check = true;
                            }

                            else
                            {
                                chk_Check = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Credit = true;
                            }

                            else
                            {
                                chk_Credit = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_CreditCardCharge = true;
                            }

                            else
                            {
                                chk_CreditCardCharge = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Estimate = true;
                            }

                            else
                            {
                                chk_Estimate = false;
                            }

                        }
                        catch { }

                        // These two lines are consumed but not stored. They must stay, because the
                        // next line belongs to chk_Payments.
                        try
                        {
                            //not set but loading so method doesn't crash
                            stream_ImportSettingsReader.ReadLine();
                            stream_ImportSettingsReader.ReadLine();
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_Payments = true;
                            }

                            else
                            {
                                chk_Payments = false;
                            }
                        }
                        catch { }

                        // One more line is skipped so that the next read lines up with
                        // pref_CompanyLink.
                        try
                        {
                            //not set but loading so method doesn't crash
                            stream_ImportSettingsReader.ReadLine();

                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_CompanyLink = true;
                            }

                            else
                            {
                                pref_CompanyLink = false;
                            }
                        }
                        catch { }

                        try
                        {
                            // Unlike the other preferences, this one is an integer with inverted
                            // mapping: a true line stores 0 and anything else stores 1. A missing
                            // line leaves the previous number.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_CustomerName = 0;
                            }
                            else
                            {
                                pref_CustomerName = 1;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_VendorRollup = true;
                            }

                            else
                            {
                                pref_VendorRollup = false;
                            }
                        }

                        catch { }

                        try
                        {
                            // From here to pref_CDSContactEmail, each preference follows the
                            // one-line true/false rule; the unstored line after
                            // pref_CDSContactEmail separates this group from the next.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_IncludePending = true;
                            }

                            else
                            {
                                pref_IncludePending = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_CDSContactEmail = true;
                            }

                            else
                            {
                                pref_CDSContactEmail = false;
                            }
                        }
                        catch { }
                        //end of round settings file

                        try
                        {
                            //reading this here so code doesn't crash thinking
                            //that there has been no more settings saved
                            stream_ImportSettingsReader.ReadLine();
                        }
                        catch { }

                        // The line read just above was a separator; this read is the first value
                        // of the next group.
                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                pref_QBACT = true;
                            }

                            else
                            {
                                pref_QBACT = false;
                            }
                        }
                        catch { }

                        try
                        {
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_PO = true;
                            }

                            else
                            {
                                chk_PO = false;
                            }
                        }
                        catch { }

                        try
                        {
                            // When this line is present, it replaces the first-load default set at
                            // the top; when it is missing, that default or the previous value
                            // remains.
                            if (stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "") == ImportConstants.TRUE_STRING)
                            {
                                chk_RefreshRange = true;
                            }
                            else
                            {
                                chk_RefreshRange = false;
                            }
                        }

                        catch { }

                        try
                        {
                            // The range is stored as the raw stripped text without any parsing or
                            // range check, so callers receive whatever the file holds, including
                            // an empty string.
                            txt_RefreshRange = stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, "");
                        }
                        catch
                        {
                            // Unlike the boolean fields, a missing line here resets the value
                            // instead of keeping the previous one. For example, a file that ends
                            // right after the refresh-range flag sets txt_RefreshRange back to
                            // WEEKS_BACK, even on a later load.
                            txt_RefreshRange = ImportConstants.WEEKS_BACK;
                        }

                        //start of another round of settings
                        try
                        {
                            //reading this here so code doesn't crash thinking
                            //that there has been no more settings saved
                            stream_ImportSettingsReader.ReadLine();
                        }
                        catch { }

                        // This value is parsed differently from the rest: Convert.ToBoolean
                        // accepts only the text forms of true and false, ignoring letter case and
                        // surrounding whitespace, rather than matching TRUE_STRING.
                        try
                        {
                            // Any other text throws a FormatException, and a missing line throws
                            // at Replace; in both cases the empty catch leaves chk_IncludeSalesTax
                            // unchanged.
                            chk_IncludeSalesTax = Convert.ToBoolean(stream_ImportSettingsReader.ReadLine().Replace(ImportConstants.ENCRYPT_STRING, ""));
                        }
                        catch { }
                    }
                }
                catch { }

                // This is reached whether or not the file opened and however many lines it had, so
                // the defaults at the top run only until the first load reaches this point.
                QBRefreshLoaded = true;
            }

            catch { }
        }

    }
}
