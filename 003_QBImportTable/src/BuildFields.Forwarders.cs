/*
 * One-line forwarders the field builder form calls; here, reading the text of a control passed as
 * an object.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.Roles;
using Act.Framework.Users;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI.Core;
using Act.UI;
using Keystroke.InteropQBFC8;
using Newtonsoft.Json.Linq;
using PrivaNia;
using QBImportTable.Classes;
using QBImportTable;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class BuildFields
    {
        /// <summary>
        /// The argument must be a Control: another type throws InvalidCastException, and null
        /// passes the cast but throws NullReferenceException when Text is read.
        /// </summary>
        internal static string GetControlText(object control)
        {
            return ((Control)control).Text;
        }

    }
}
