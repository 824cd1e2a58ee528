/*
 * Forwards two calls for the form: a text look-up by integer id through the shared string table,
 * and a property write through a descriptor passed as a plain object.
 */
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using Keystroke.InteropQBFC8;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class ContactLink
    {
        /// <summary>
        /// InitializeComponent calls this for tab text, combo items and grid field names, so the
        /// table is read while the form is built.
        /// </summary>
        internal string GetResourceString(int id)
        {
            // A null result passes through as null; a non-string result throws
            // InvalidCastException.
            return (string)StringResources.StringTable.Lookup(id);
        }

        /// <summary>
        /// The descriptor must be a PropertyDescriptor, or the cast throws.
        /// </summary>
        internal static void SetPropertyValue(object descriptor, object component, object value)
        {
            ((PropertyDescriptor)descriptor).SetValue(component, value);
        }

    }
}
