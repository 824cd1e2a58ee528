/*
 * Part of the Import form: it keeps the Act application passed to the constructor, builds the
 * designer controls and loads settings, and can wipe every custom sub-entity the given manager
 * returns for each contact. It also disposes the designer component container when the form is
 * disposed.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Keystroke.InteropQBFC8;


using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.Users;

using Act.Shared.Collections;
using Act.Shared.Diagnostics;

using Act.UI;
using Act.UI.Core;

using Infragistics.Shared;
using Infragistics.Win.UltraWinExplorerBar;
using System.Data.OleDb;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using System.Net.Http;
using Newtonsoft.Json;

namespace QBImportTable
{
    /// <summary>
    /// Summary description for Import
    /// </summary>
    public partial class Import : System.Windows.Forms.Form
    {
        public void ClearExistingEntries(CustomSubEntityManager<CustomSubEntity> manager, string InvoiceNumber)
        {
            lbl_status.Text = "Clearing Existing Entries";
            // Lets the form repaint so the status text shows before the loop over all contacts
            // runs.
            Application.DoEvents();

            ContactList contactList = actApplication.ActFramework.Contacts.GetContacts();
            for (int i = 0; i < contactList.Count; i++)
            {
                // Each contact's sub-entities are fetched separately, so the work grows with the
                // number of contacts.
                CustomEntityList<CustomSubEntity> customSubEntityList = manager.GetCustomSubEntities(contactList[i]);

                if (customSubEntityList.Count == 0)
                {
                    continue;
                }

                for (int j = 0; j < customSubEntityList.Count; j++)
                {
                    manager.DeleteCustomEntity(customSubEntityList[j]);
                }
            }
        }
        public Import(ActApplication ACT)
        {
            // The application reference is stored before anything else in the constructor runs.
            this.actApplication = ACT;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Settings load only after InitializeComponent, once the designer-created controls
            // exist.
            LoadSettings();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal, not from the
            // finalizer path.
            if (disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
