/*
 * Converts a string to a typed value and writes it into an Act contact or company field, and
 * exposes two settings-file paths under the user's roaming application data folder. SetValue and
 * SetCValue each compare the type argument with strings from DecodeString, choose a conversion
 * (none, ParseDateTime, ParseInt or ParseDecimal2), and hand the result to SetDescriptorValue.
 * Every branch swallows exceptions, so a failed parse or write is dropped silently. A type
 * matching no branch is ignored.
 */
using Act.Framework;
using Act.Framework.Companies;
using System;
using System.IO;
using System.Windows.Forms;

namespace QBImportTable
{
    partial class QBCore : Act.UI.IPlugin
    {

        /// <summary>
        /// Branches are tested in order and only the first match runs; the first and last branches
        /// each accept either of two decoded names.
        /// </summary>
        public void SetValue(Act.Framework.Contacts.ContactFieldDescriptor CFD, Act.Framework.Contacts.Contact con, string val, string type)
        {
            try
            {
                // This branch passes the raw string through without conversion.
                if (AreStringsEqual(type, DecodeString(55332)) || AreStringsEqual(type, DecodeString(16680)))
                {
                    try
                    {
                        // The inner try catches a failed conversion or write for this branch; the
                        // outer try also covers exceptions from DecodeString or the comparisons.
                        SetDescriptorValue(CFD, con, val);
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(15978)))
                {
                    try
                    {
                        // The parse runs before SetDescriptorValue, so an unparseable string
                        // throws here and the field is never written.
                        SetDescriptorValue(CFD, con, ParseDateTime(val));
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(1838)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, ParseInt(val));
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(55354)) || AreStringsEqual(type, DecodeString(55372)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, ParseDecimal2(val));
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
        /// Mirrors SetValue branch for branch on a company descriptor, so a change to one type
        /// mapping must be repeated in both.
        /// </summary>
        public void SetCValue(CompanyFieldDescriptor CFD, Company con, string val, string type)
        {
            try
            {
                if (AreStringsEqual(type, DecodeString(55332)) || AreStringsEqual(type, DecodeString(16680)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, val);
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(15978)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, ParseDateTime(val));
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(1838)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, ParseInt(val));
                    }
                    catch
                    {
                    }
                }
                else if (AreStringsEqual(type, DecodeString(55354)) || AreStringsEqual(type, DecodeString(55372)))
                {
                    try
                    {
                        SetDescriptorValue(CFD, con, ParseDecimal2(val));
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
        /// The relative part holds a subfolder, so the file sits in QSalesSetting inside
        /// application data; nothing here creates that folder.
        /// </summary>
        public string ImportSettingsPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"QSalesSetting\ImportSettings.txt");

        /// <summary>
        /// Unlike ImportSettingsPath, this file sits directly in the application data folder.
        /// </summary>
        public string RebarSettingsPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "qb_reBar.act");
    }
}
