/*
 * Unwraps Act! objects handed around as plain object: GetActFramework turns the application into
 * its framework, and GetContacts takes that framework to its contact manager.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Framework;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using PrivaNia;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class EditTransactionForm
    {
        internal static object GetActFramework(object e)
        {
          // A wrong argument type throws InvalidCastException; null passes the cast and throws
          // NullReferenceException on the property read.
          var responseId = ((ActApplication)e).ActFramework;
          return responseId;
        }

        internal static object GetContacts(object framework) => ((Act.Framework.ActFramework)framework).Contacts;

    }
}
