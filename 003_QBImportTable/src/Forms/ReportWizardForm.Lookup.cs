/*
 * Gathers the contacts linked to the rows a report grid currently shows and makes them the host
 * application's current contact list. Each row's key is read from the first column of the bound
 * DataTable. For sales item or sales data tables, the keys are resolved to custom sub-entities and
 * their related contacts are merged. For contact tables, the keys are used directly. The form also
 * releases its designer components when disposed.
 */
namespace QBImportTable.Forms {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Act.Framework.Contacts;
    using Act.Framework.CustomEntities;
    using Act.Shared.Collections;
    using DorleTro.API.Manager;

    partial class ReportWizardForm : DevExpress.XtraBars.Ribbon.RibbonForm {

        /// <summary> Collects the contacts behind the listed records and shows them as the current contact list.
        /// </summary>
        /// <param name="sender">
        ///             object - Required. The sender.
        ///         </param>
        /// <param name="e">
        ///             EventArgs - Required. Event arguments.
        ///         </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCreateLookup(object sender, EventArgs e) {
            // Accumulates contact IDs; a contact linked to several sales rows ends up here only
            // once.
            HashSet<Guid> IDs = new HashSet<Guid>();
            // The grid must be bound to a DataTable; any other data source ends the method
            // silently.
            DataTable dt = this.reportBindingSource.DataSource as DataTable;
            if (dt == null) {
                return;
            }
            // Column 0 of each row is read as a Guid key; Field<Guid> throws if that column holds
            // DBNull or a non-Guid value.
            List<Guid> rowIds = dt.AsEnumerable().Select(x => x.Field<Guid>(0)).ToList();
            if (rowIds != null && rowIds.Count > 0) {
                CustomEntityList<CustomSubEntity> cls2OrderList = null;
                // Only these three table types add IDs; any other type leaves the set empty and
                // reaches the message below.
                if (this.shownTableType == ReportTableType.SalesItems) {
                    cls2OrderList = ActHelper.Instance.QSalesItemsTable.GetCustomEntitiesByID(new SortCriteria[0], rowIds.ToArray());
                } else if (this.shownTableType == ReportTableType.SalesData) {
                    cls2OrderList = ActHelper.Instance.QSalesDataTable.GetCustomEntitiesByID(new SortCriteria[0], rowIds.ToArray());
                } else if (this.shownTableType == ReportTableType.Contacts) {
                    // For contact tables the row keys already are contact IDs, so no entity lookup
                    // is needed.
                    IDs.UnionWith(rowIds);
                }
                if (cls2OrderList != null && cls2OrderList.Count > 0) {
                    foreach (CustomSubEntity entity in cls2OrderList) {
                        IEnumerable<IData> related = (IEnumerable<IData>)entity.GetContacts(new SortCriteria[0]);
                        // An entity whose contact lookup returns null is skipped rather than
                        // failing the whole loop.
                        List<Guid> relIds = related?.Select(x => x.ID).ToList();
                        if (relIds != null) {
                            IDs.UnionWith(relIds);
                        }
                    }
                }
            }
            // An empty table, or sales rows with no linked contacts, shows a message and leaves
            // the current list unchanged.
            if (IDs.Count == 0) {
                MessageBox.Show("MessageBoxCreate");
                return;
            }
            ContactList contacts = (ContactList)_app.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], IDs.ToArray());
            _app.ApplicationState.SetCurrentContactList(contacts);
            _app.ApplicationWindow.ShowContactList();
            // The wizard stays open unless the user answers Yes, so the lookup can be rerun.
            if (MessageBox.Show("MessageBoxCreate2", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
                return;
            }
            this.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnOptionChanged(object sender, EventArgs e) {
        }

        /// <summary> Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///             bool - Required. true if managed resources should be disposed; otherwise, false.
        ///         </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // Components are only disposed on the managed path, not during finalization.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
