using DevExpress.XtraGrid.Columns;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace QBImportTable
{
    public sealed partial class QBCTab : UserControl
    {
        /// <summary>
        /// Writes each column's caption and then its width to ColumnStatePath, overwriting the
        /// file, in on-screen order: the outer loop walks positions 0 to Count-1 and the inner loop
        /// finds the column at each one. Any column whose VisibleIndex falls outside that range is
        /// not written, and any exception is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StoreColumns()
        {
            try
            {
                // With no columns the existing file is left untouched rather than emptied.
                if (gridView.Columns.Count == 0)
                {
                    return;
                }

                StreamWriter streamWriter = new StreamWriter(ColumnStatePath, false);
                for (int visibleIndex = 0; visibleIndex < gridView.Columns.Count; visibleIndex++)
                {
                    for (int num = 0; num < gridView.Columns.Count; num++)
                    {
                        GridColumn column = gridView.Columns[num];
                        if (column.VisibleIndex != visibleIndex)
                        {
                            continue;
                        }

                        // One caption is written as a different fixed string; every other caption
                        // is written as it is.
                        if (column.Caption == FormatIntegerValue(30668))
                        {
                            streamWriter.WriteLine(FormatIntegerValue(1192));
                        }
                        else
                        {
                            streamWriter.WriteLine(column.Caption);
                        }
                        // Two lines per column, so three visible columns give six lines.
                        streamWriter.WriteLine(column.Width.ToString());
                    }
                }
                streamWriter.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on BeforeLogoff: saves the column layout and the filter first, then detaches all
        /// three handlers so no later event reloads or saves.
        /// </summary>
        private void HandleHostClosing(object e, EventArgs g)
        {
            try
            {
                StoreColumns();
                StoreFilterState();
                actApplication.CompanyChanged -= new EventHandler(HandleCompanyChanged);
                actApplication.BeforeLogoff -= new EventHandler(HandleHostClosing);
                this.VisibleChanged -= new EventHandler(HandleFilterChanged);
                descriptor = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Bound to VisibleChanged: the grid is reloaded when the control is shown, and its layout
        /// and filter are saved when it is hidden.
        /// </summary>
        private void HandleFilterChanged(object e, EventArgs g)
        {
            try
            {
                if (Visible)
                {
                    LoadGridData();
                }
                else
                {
                    StoreColumns();
                    StoreFilterState();
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// A company switch reloads the grid, with any failure swallowed.
        /// </summary>
        private void HandleCompanyChanged(object e, EventArgs g)
        {
            try
            {
                LoadGridData();
            }
            catch
            {
            }
        }
    }
}
