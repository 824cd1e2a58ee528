/*
 * Handles the policy grid's context menu and reload requests in the tab control. A right-click on
 * a data cell opens the popup menu. Its items act on the focused or selected rows, whose first
 * column holds the policy Guid used to fetch the entity from manager. One item opens that policy's
 * contacts in the host application; the other deletes policies and then reloads the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Act.Framework.Contacts;
using Act.Shared.Collections;

namespace QBImportTable
{
    public sealed partial class QBTab : UserControl
    {
        private void OnLoadGridRequested(object e, EventArgs g)
        {
            LoadGridData();
        }
        
        private void OnGridPopupMenuShowing(object e, PopupMenuShowingEventArgs g)
        {
            GridView view = e as GridView;
            // Only cell hits open the menu, so headers and empty space get none. The hit point is
            // in grid coordinates and is converted to screen coordinates for the bar manager.
            if (g.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                gridPopupMenu.ShowPopup(barManager, view.GridControl.PointToScreen(g.Point));
            }
        }
        
        private void OnAssignContactsClick(object e, ItemClickEventArgs g)
        {
            try
            {
                int focusedRowHandle = gridView.FocusedRowHandle;
                // A negative handle means no data row is focused, as with an empty grid or a group
                // row, so nothing happens.
                if (focusedRowHandle >= 0)
                {
                    DataRow drv = gridView.GetDataRow(focusedRowHandle);
                    Guid policyID1 = (Guid)drv[0];
                    var policy1 = manager.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { policyID1 }).FirstOrDefault();
                    ContactList creditContactList = policy1.GetContacts(new SortCriteria[] { });
                    _actApp.UILookupManager.LookupContacts(creditContactList);
                    // Two or more contacts open the list view; zero or one opens the detail view,
                    // so three contacts show as a list.
                    if (creditContactList != null && creditContactList.Count > 1)
                        _actApp.UIContactManager.ShowListView();
                    else
                        _actApp.UIContactManager.ShowDetailView();
                }
            }
            catch (Exception exception)
            {
                // Errors are only written to the trace, and only when the switch allows errors, so
                // the user sees no message.
                if (IsTraceError(GetSwitch()))
                    WriteTraceLine("Error in replicateMenu_ItemClick" + exception.ToString(), GetCategory(GetSwitch()), System.Diagnostics.TraceLevel.Error);
            }
        }
        
        private void OnDeletePolicyClick(object e, ItemClickEventArgs g)
        {
            try
            {
                bool flag = MessageBox.Show("Are you sure you want to delete this policy?", GetSharedApplication(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                if (flag)
                {
                    int[] selectedRows = gridView.GetSelectedRows();
                    int selectedRowsCount = selectedRows.Length;
                    if (selectedRowsCount >= 0)
                    {
                        // Rows are deleted one by one. If a deletion throws, the earlier ones stay
                        // deleted, and the catch shows the message without reloading the grid.
                        for (int i = 0; i < selectedRowsCount; i++)
                        {
                            DataRow drv = gridView.GetDataRow(selectedRows[i]);
                            Guid policyID = (Guid)drv[0];
                            Policy policy = manager.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { policyID }).FirstOrDefault();
                            manager.DeleteCustomEntity(policy);
                        }
                        // The count shown is the number of selected rows, so three selected rows
                        // report "3 policies deleted."
                        MessageBox.Show(string.Format("{0} policies deleted.", selectedRowsCount), GetSharedApplication(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        LoadGridData();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, GetSharedApplication(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
