/*
 * Sets up a Windows Forms user control that shows custom sub-entity records in a DevExpress grid.
 * Initialize reads the email template settings, picks a country code, wires host events, finds the
 * sub-entity manager and then builds the grid. The grid is built in a fixed order: field
 * descriptors, columns, saved filter state, data. The order matters because AddGridColumns reads
 * the entityFields list that LoadFieldDescriptors fills. RestoreGridState and
 * CEntityAliasFromDisplay are used after setup and rely on the fields that Initialize assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Diagnostics;
using Act.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable
{
    public sealed partial class QBTab: UserControl
    {
        #region non generated
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(ActApplication actApplication, CustomEntityDescriptor descriptor)
        {
            // A null descriptor leaves the control fully uninitialized, with no manager, columns
            // or event handlers.
            if (descriptor == null)
                return;

            try {
                    // The settings file is expected to hold the template on its first line and the
                    // subject on its second. Any error while reading it is ignored, and Template
                    // and SubjectLine keep whatever they held before.
                    var reader = new System.IO.StreamReader(EmailSettingsPath);
                    // Every '=' character is stripped from the line, not just a leading one. If
                    // the file has fewer lines, ReadLine returns null and Replace throws, which
                    // the catch below absorbs.
                    Template = reader.ReadLine().Replace("=", "");
                    SubjectLine = reader.ReadLine().Replace("=", "");
                    reader.Close();

            }
            catch (Exception e)
            {
            }

            try
            {
                // When nobody is logged on, the method stops here before any event wiring or grid
                // setup.
                if (!actApplication.ActFramework.IsLoggedOn)
                    return;
                QBCountry = "US";
                try {
                    // string.Format turns a null registry result into an empty string, and
                    // File.Exists returns false for that, so the code keeps "US".
                    var IsCanada = System.IO.File.Exists(string.Format("{0}", ReadRegistryValue()));
                    if (IsCanada)
                        QBCountry = "CA";
                } catch { }
                try
                {

                    _actApp = actApplication;
                    this.descriptor = descriptor;
                    // Only a detail tab follows the current contact and visibility changes.
                    // Removing each handler before adding it means a repeated Initialize call does
                    // not attach the same handler twice.
                    if (TabType == TabType.Detail)
                    {
                        _actApp.CurrentContactChanged -= OnGridRefresh;
                        _actApp.CurrentContactChanged += OnGridRefresh;
                        this.VisibleChanged -= HandleVisibleChanged;
                        this.VisibleChanged += HandleVisibleChanged;
                    }
                    _actApp.BeforeLogoff += HandleClosed;
                    LoadEmail();

                    // This loop reassigns only the parameter. this.descriptor was already set
                    // above to the descriptor passed in, so CEntityAliasFromDisplay still uses
                    // that one. If several sub-entities are named "QB Sales", the last one wins;
                    // if none is, the passed descriptor is used.
                    CustomEntityDescriptor[] subEntities = actApplication.ActFramework.CustomEntities.GetCustomSubEntities(RecordType.Contact);
                    foreach (CustomEntityDescriptor subEntity in subEntities)
                        if (subEntity.DisplayName == "QB Sales")
                            descriptor = subEntity;

                    manager = ((CustomEntityManager)actApplication.ActFramework.CustomEntities).GetSubEntityManager<Policy>(descriptor);
                    qb_s_InvoiceID = ConFedTab(descriptor, "qb_s_InvoiceID");
                    qb_s_Type = ConFedTab(descriptor, "qb_s_Type");
                    qb_s_DuteDate = ConFedTab(descriptor, "qb_s_dueDate");
                    qb_d_ItemDesc = ConFedTab(descriptor, "qb_d_ItemDesc");
                    qb_d_ItemNum = ConFedTab(descriptor, "qb_d_ItemNum");
                    qb_d_Qty = ConFedTab(descriptor, "qb_d_Qty");
                    qb_d_Price = ConFedTab(descriptor, "qb_d_Price");
                    qb_s_Number = ConFedTab(descriptor, "qb_s_Number");
                    qb_s_ShipDate = ConFedTab(descriptor, "qb_s_ShipDate");

                    // These four calls must run in this order, because columns are built from
                    // entityFields and data loads into those columns.
                    LoadFieldDescriptors();
                    AddGridColumns();
                    LoadFilterState();
                    LoadGridData();
                }
                catch (Exception e)
                {
                    // A failure anywhere in setup ends Initialize quietly, leaving the grid partly
                    // built.
                    return;
                }
            }
            catch (Exception ex)
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadFieldDescriptors()
        {
            // Each lookup below takes the first field with that display name. A name with no
            // matching field adds a null entry, so the list always has 17 entries, in this fixed
            // order.
            List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor> mutableEntityFieldDescriptorList = manager.GetFields().ToList<Act.Framework.MutableEntities.MutableEntityFieldDescriptor>();
            this.entityFields = new List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor>();
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "sys_date_added"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_Type"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_Number"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_2"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_3"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_dueDate"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_total"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_subtotal"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_6"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_7"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_8"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_9"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_10"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_11"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_field_12"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_InvoiceID"));
            this.entityFields.Add(mutableEntityFieldDescriptorList.FirstOrDefault(x => x.DisplayName == "qb_s_ShipDate"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddGridColumns()
        {
            // One column is added per entry, so the grid's column order matches the order of
            // entityFields. Both Name and FieldName are the field alias, which binds the column to
            // the alias-keyed data, and the display name is used as the caption.
            for (int index = 0; index < this.entityFields.Count; ++index)
            {
                MutableEntityFieldDescriptor fieldDescriptor = this.entityFields[index];
                this.gridView.Columns.Add(new GridColumn() { Visible = true, Name = fieldDescriptor.Alias, FieldName = fieldDescriptor.Alias, Caption = fieldDescriptor.DisplayName });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreGridState(object e, EventArgs g)
        {
            try
            {
                // While the control is visible and focused, the data is reloaded. Otherwise the
                // current layout and filter are saved so they can be restored later. Any exception
                // from either path is ignored.
                if (this.Visible && this.Focused)
                {
                    this.LoadGridData();
                }
                else
                {
                    this.SaveGridLayout();
                    StoreFilterState();
                }
            }
            catch
            {

            }
        }

        #endregion non generated


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CEntityAliasFromDisplay(string display)
        {
            try
            {
                // A new manager is fetched for this.descriptor on each call instead of reusing the
                // manager field. For example, a display of "qb_s_Type" returns the alias of the
                // first field whose display name matches exactly.
                CustomSubEntityManager<Policy> entityManager = ((CustomEntityManager)_actApp.ActFramework.CustomEntities).GetSubEntityManager<Policy>(this.descriptor);
                if (entityManager == null)
                    return (string)null;
                CustomEntityFieldDescriptor[] fieldDescriptorArray = entityManager.GetFields();
                for (int index = 0; index < fieldDescriptorArray.Length; ++index)
                {
                    if (fieldDescriptorArray[index].DisplayName == display)
                        return fieldDescriptorArray[index].Alias;
                }
            }
            catch
            {
                // The result is null in three cases: the manager is unavailable, no field matches,
                // or the lookup throws.
                return (string)null;
            }
            return (string)null;
        }
    }
}
