/*
 * Thin wrappers that take object arguments, cast them to their real types and make one call each
 * on a string, on a QuickBooks request or on a message box. A wrong argument type fails with an
 * InvalidCastException at the cast.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.PickLists;
using Act.Framework.Roles;
using Act.Framework.Users;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Shared;
using Act.UI.Core;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using Keystroke.InteropQBFC8;
using Newtonsoft.Json.Linq;
using PrivaNia;
using QBImportTable.Classes;
using QBImportTable;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class Import
    {
        internal static object CreateMsgSetRequest(object sessionManager, short Version)
        {
            // The session must be a QBFC8 QBSessionManager; the returned request set is passed
            // back as object.
            return QBCore.NewQBMsgSetRequest((Keystroke.InteropQBFC8.QBSessionManager)sessionManager, Version);
        }

        internal static object ReplaceString(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

        /// <summary>
        /// e must implement IAttributesRqSet, such as a request set's Attributes.
        /// </summary>
        internal static void SetOnError(object e, ENRqOnError g) { ((IAttributesRqSet)e).OnError = g; }

        internal static DialogResult ShowMessage(object text)
        {
            return System.Windows.Forms.MessageBox.Show((string)text);
        }

        /// <summary>
        /// The == string comparison is ordinal and treats two nulls as equal.
        /// </summary>
        internal static bool StringEquals(object e, object g) { return (string)e == (string)g; }

        /// <summary>
        /// Substring throws when start plus length goes past the end, for example start 3 and
        /// length 5 on a 6-character text.
        /// </summary>
        internal static object SubstringOf(object text, int start, int length) => ((string)text).Substring(start, length);

        /// <summary>
        /// Unlike StringEquals, this throws a NullReferenceException when e is null.
        /// </summary>
        internal static bool TextEquals(object e, object g) => ((string)e).Equals((string)g);

    }
}
