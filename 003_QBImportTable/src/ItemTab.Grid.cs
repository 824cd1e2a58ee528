/*
 * Fills a DevExpress grid with rows from the items custom table and handles the grid's events.
 * Rows come from SQL built on the table's physical name: in List mode every row with an internal
 * ID, otherwise only the rows tied to the current contact. Double-clicking a row resolves its item
 * entity, then its linked transaction record, and opens one of two dialogs depending on the
 * transaction type. The menu handlers collect row Guids (selected rows, a group's descendant rows,
 * or all filtered rows), find the contacts linked to those items, and show them as the current
 * contact lookup. Every grid read assumes column 0 of a data row holds the entity Guid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI.Core;
using QBImportTable.Classes;
using QBImportTable.Forms;
using DorleTro.API.Manager;
using DorleTro.Shared.Payments;
using EVLEVAN.Logging;
using DevExpress.Utils.Extensions;

using MessageBoxState = DevExpress.Utils.Forms.MessageBoxState;
using Act.UI;

namespace QBImportTable
{
    public sealed partial class ItemTab : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadGridData(bool force = false)
        {
            // Any exception is logged through ActTrace and swallowed, so a failed load leaves
            // whatever data source the grid already had.
            try
            {
                // Loading normally needs an application, a visible control and an open database;
                // force skips these three conditions but not the QSalesDataTable null check below.
                bool canLoad = actApplication != null && Visible && actApplication.ActFramework.IsDatabaseOpen();

                if ((canLoad || force) && ActHelper.Instance.QSalesDataTable != null)
                {
                    string sql = "";

                    // List mode shows every item row with a non-null fd_QBInternalID except
                    // payment transactions, in a single query.
                    if (_itemTabType == ItemTabType.List)
                    {
                        sql = "SELECT * FROM " + ActHelper.Instance.QSalesItemsTable.PhysicalName + " WHERE " + ActHelper.Instance.QSalesItemsTable.PhysicalName + ".[fd_QBInternalID] is not null ";
                        // The enum is formatted by member name, so the column is compared with the
                        // text "Payment".
                        sql += string.Format("AND [fd_TransactionType] <> '{0}'", TransactionType.Payment);

                        // Only the first table of the returned DataSet is bound.
                        DataTable table = lookupEngine.LookupRecordsWithQuery(sql).Tables[0];

                        bindingSource1.DataSource = table;
                        policiesDataGridView.DataSource = bindingSource1;
                    }
                    else
                    {
                        // Contact mode runs two queries: first it reads every item row whose
                        // fd_ContactID equals the current contact's ID. This path needs a current
                        // contact.
                        sql = string.Format("SELECT * FROM {0} WHERE {1}.[fd_ContactID] = '{2}'", ActHelper.Instance.QSalesItemsTable.PhysicalName, ActHelper.Instance.QSalesItemsTable.PhysicalName, actApplication.ApplicationState.CurrentContact.ID);

                        DataTable idTable = lookupEngine.LookupRecordsWithQuery(sql).Tables[0];

                        // Field<Guid>(0) requires column 0 of each row to be a non-null Guid.
                        List<Guid> envelopeIds = idTable.AsEnumerable().Select(x => x.Field<Guid>(0)).ToList();

                        if (envelopeIds.Count != 0)
                        {
                            // The second query re-reads those rows by matching fd_ID against the
                            // collected Guids, adding the internal ID and payment filters. With
                            // ids a and b it ends "is not null AND (T.[fd_ID] = 'a' OR T.[fd_ID] =
                            // 'b') AND [fd_TransactionType] <> 'Payment'".
                            sql = "SELECT * FROM " + ActHelper.Instance.QSalesItemsTable.PhysicalName + " WHERE " + ActHelper.Instance.QSalesItemsTable.PhysicalName + ".[fd_QBInternalID] is not null AND (";

                            for (var i = 0; i < envelopeIds.Count; i++)
                            {
                                sql += string.Format("{0}.[fd_ID] = '{1}'", ActHelper.Instance.QSalesItemsTable.PhysicalName, envelopeIds[i]);

                                // OR goes between terms only, never after the last, so the
                                // parenthesised list stays well formed.
                                if (i != envelopeIds.Count - 1)
                                {
                                    sql += " OR ";
                                }
                            }

                            sql += ")";
                            sql += string.Format(" AND [fd_TransactionType] <> '{0}'", TransactionType.Payment);

                            DataTable table = lookupEngine.LookupRecordsWithQuery(sql).Tables[0];

                            bindingSource1.DataSource = table;
                            policiesDataGridView.DataSource = bindingSource1;
                        }
                        else
                        {
                            // With no rows for the contact the grid is unbound rather than given
                            // an empty table; bindingSource1 still holds its previous table.
                            policiesDataGridView.DataSource = null;
                        }
                    }

                    // Runs after both binding and unbinding, so the label always reflects the new
                    // state.
                    ApplyVisualEditEntityState();
                }
            }
            catch (Exception exception)
            {
                ActTrace.Log(ActTrace.GetCurrentMethodName(), exception.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ApplyVisualEditEntityState()
        {
            // Shows the focused row handle as text, which is negative for group rows or when no
            // data row is focused.
            labelControl2.Text = gridView.FocusedRowHandle.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                int currentRow = gridView.FocusedRowHandle;

                // Negative handles are group rows or no focus; only data rows open a dialog.
                if (currentRow >= 0)
                {
                    Guid currentId = (Guid)gridView.GetDataRow(currentRow)[0];
                
                    // FirstOrDefault yields null when no item has this Guid, and the click then
                    // does nothing.
                    CustomSubEntity policy = ActHelper.Instance.QSalesItemsTable.GetCustomEntitiesByID(new SortCriteria[0], new[] { currentId }).FirstOrDefault();

                    if (policy != null)
                    {
                        // The current contact's fd_QBInternalID, or null if the field is empty, is
                        // passed to EditTransactionForm.
                        string item = ActHelper.Instance.fd_QBInternalID.GetValue(actApplication.ApplicationState.CurrentContact)?.ToString();
                        // The item's qm_CustomEntityId column holds, as text, the Guid of its
                        // transaction record in QSalesDataTable. Guid.Parse throws on a null or
                        // malformed value, and the catch below reports that.
                        string transactionDataId = policy.Fields["qm_CustomEntityId", FieldNameType.Column] as string;
                        CustomSubEntity transactionData = ActHelper.Instance.QSalesDataTable.GetCustomEntitiesByID(new SortCriteria[0], new[] { Guid.Parse(transactionDataId) }).FirstOrDefault();
                        string transactionType = transactionData.Fields["qm_TransactionType", FieldNameType.Column] as string;

                        // The stored type text must exactly match an enum member name, or
                        // Enum.Parse throws.
                        var type = (TransactionType)Enum.Parse(typeof(TransactionType), transactionType);

                        // Invoice, CreditMemo and PurchaseOrder open InvoiceDetailPretty with the
                        // record cast to Policy (null if it is not one); other types load into
                        // EditTransactionForm first. Both dialogs are disposed when they close.
                        if (type == TransactionType.Invoice || type == TransactionType.CreditMemo || type == TransactionType.PurchaseOrder)
                        {
                            using (InvoiceDetailPretty screen = new InvoiceDetailPretty(actApplication, ActHelper.Instance.QSalesDataDescriptor, transactionData as Policy))
                            {
                                screen.ShowDialog();
                            }
                        }
                        else
                        {
                            using (EditTransactionForm screen = new EditTransactionForm(item, true, transactionFormType))
                            {
                                screen.LoadTransaction(transactionData);
                                screen.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.HandleException());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Keeps the focused-row label in step after the filter changes the visible rows.
            ApplyVisualEditEntityState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewContactforExistingMenuItemOnClick(object sender, ItemClickEventArgs eventArgs)
        {
            try
            {
                // Each selected handle is read as a data row whose column 0 is the item Guid.
                int[] selectedItems = gridView.GetSelectedRows();

                if (selectedItems.Length > 0)
                {
                    List<Guid> entityIds = new List<Guid>();
                    // A set, so a contact linked to several selected items is looked up once.
                    HashSet<Guid> contactIds = new HashSet<Guid>();

                    foreach (int item in selectedItems)
                    {
                        Guid currentId = (Guid)gridView.GetDataRow(item)[0];
                        entityIds.Add(currentId);
                    }

                    var envelopes = ActHelper.Instance.QSalesItemsTable.GetCustomEntitiesByID(new SortCriteria[0], entityIds.ToArray());

                    // A null entity list ends the action with no change to the contact view.
                    if (envelopes == null) return;

                    foreach (ContactList contactList in envelopes.Select(envelope => envelope.GetContacts(new SortCriteria[0])))
                    {
                        contactIds.AddRange(contactList.Select(x => x.ID).ToList());
                    }

                    ContactList contacts = ActHelper.Instance.ActFwk.Contacts.GetContactsByID(new SortCriteria[0], contactIds.ToArray());

                    // The old lookup is cleared first, so these contacts replace the current
                    // results instead of adding to them.
                    ActHelper.Instance.UIApp.UILookupManager.ClearLookupResults();
                    actApplication.UILookupManager.LookupContacts(contacts);

                    // More than one contact opens the list view; one, zero or a null list opens
                    // the detail view.
                    if (contacts?.Count > 1) actApplication.UIContactManager.ShowListView();
                    else actApplication.UIContactManager.ShowDetailView();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.HandleException(), MessageBoxState.GeneralErrorStateMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView_SortGroup(object sender, EventArgs e)
        {
            ApplyVisualEditEntityState();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Custom menus apply only in List mode; other modes keep the grid's default behaviour.
            if (_itemTabType != ItemTabType.List)
            {
                return;
            }

            GridView view = sender as GridView;

            if (e.HitInfo.HitTest == GridHitTest.RowCell)
            {
                // A right-click on a data cell shows the bar manager's popupMenu at the click's
                // screen position.
                popupMenu.ShowPopup(barManager, view.GridControl.PointToScreen(e.Point));
            }

            if (e.MenuType == GridMenuType.Group)
            {
                // Group menus get a first item labelled with the group value; for a group value X
                // it reads "Lookup Contacts for 'X'". The group row handle is stored in Tag for
                // the click handler.
                DXMenuItem lookupItem = new DXMenuItem("Lookup Contacts for '" + gridView.GetGroupRowValue(e.HitInfo.RowHandle)?.ToString() + "'", addItemsToEnvelopeToolStripMenuItem_Click);
                lookupItem.Tag = e.HitInfo.RowHandle;
                lookupItem.BeginGroup = true;
                e.Menu.Items.Insert(0, lookupItem);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addItemsToEnvelopeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu item's tag holds the group row the menu was opened on.
                DXMenuItem menuItem = sender as DXMenuItem;
                // Falls back to the focused row handle when the sender is not a menu item carrying
                // an int tag.
                int groupRowHandle = menuItem != null && menuItem.Tag is int ? (int)menuItem.Tag : gridView.FocusedRowHandle;
                var selectedItems = GetChildRows(gridView, groupRowHandle);
                LookupOnContacts(selectedItems);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.HandleException(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Shared by the group lookup and the filtered-rows lookup. It returns true only when the
        /// entity lookup gives null and nothing is shown, and false after the contacts are
        /// displayed; callers ignore the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LookupOnContacts(HashSet<Guid> ids)
        {
            HashSet<Guid> contactIds = new HashSet<Guid>();

            var entities = ActHelper.Instance.QSalesItemsTable.GetCustomEntitiesByID(new SortCriteria[0], ids.ToArray());

            if (entities == null) return true;

            foreach (var entity in entities)
            {
                ContactList contactList = entity.GetContacts(new SortCriteria[0]);
                contactIds.AddRange(contactList.Select(x => x.ID).ToList());
            }

            ContactList contacts = ActHelper.Instance.ActFwk.Contacts.GetContactsByID(new SortCriteria[0],
                contactIds.ToArray());

            ActHelper.Instance.UIApp.UILookupManager.ClearLookupResults();
            actApplication.UILookupManager.LookupContacts(contacts);

            if (contacts?.Count > 1) actApplication.UIContactManager.ShowListView();
            else actApplication.UIContactManager.ShowDetailView();

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HashSet<Guid> GetChildRows(GridView view, int groupRowHandle)
        {
            HashSet<Guid> ids = new HashSet<Guid>();
            // Walks the group's direct children by index, using the grid's handles rather than the
            // underlying table.
            var childCount = view.GetChildRowCount(groupRowHandle);

            for (int i = 0; i < childCount; i++)
            {
                int childRowHandle = view.GetChildRowHandle(groupRowHandle, i);

                // Nested groups recurse, so data rows at every depth are gathered. A group with
                // two subgroups of three rows each yields six Guids, and the set collapses any
                // repeats.
                if (view.IsGroupRow(childRowHandle))
                {
                    ids.UnionWith(GetChildRows(view, childRowHandle));
                    continue;
                }

                DataRow row = view.GetDataRow(childRowHandle);

                ids.Add((Guid)row[0]);
            }

            return ids;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void gridView_FindFilterChanged(object sender, EventArgs e)
        {
            // Opening the find panel expands every group so matches are visible; closing it
            // collapses them all again.
            if (gridView.IsFindPanelVisible)
                gridView.ExpandAllGroups();
            else
                gridView.CollapseAllGroups();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void selectItemsToCreateInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HashSet<Guid> ids = new HashSet<Guid>();

            // Walks every row that passes the current filter, in sorted order, so the lookup
            // covers all shown rows, not just the selected ones. Each entry is a DataRowView
            // because the grid is bound to a DataTable.
            foreach (DataRowView rowView in gridView.DataController.GetAllFilteredAndSortedRows())
            {
                ids.Add((Guid)rowView[0]);
            }

            LookupOnContacts(ids);
        }

        #region Configuration Menu Actions

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportWizardConfigurationEvent(object sender, EventArgs e)
        {
            using (ReportWizardForm wizard = new ReportWizardForm())
            {
                // TopMost keeps the wizard above the host window while it is modal.
                wizard.TopMost = true;
                wizard.ShowDialog();
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
