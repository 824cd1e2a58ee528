/*
 * Static forwarders that take DevExpress grid and WinForms objects typed as object, cast each one
 * to its concrete type, and read or set a single property or subscribe one event. They let setup
 * code configure a grid's appearances, options, columns and events and the host control's layout
 * without naming those types. A typical sequence fetches an appearance, sets a color, fetches its
 * Options and sets the matching Use flag. Every cast is direct: an argument of the wrong type
 * throws InvalidCastException, and a null target throws NullReferenceException when the member is
 * accessed.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QBImportTable
{
    public sealed partial class QBItemTab : UserControl
    {
        /// <summary>
        /// Color.FromArgb with three components yields a fully opaque color (alpha 255); each
        /// component must be 0 to 255, otherwise ArgumentException is thrown.
        /// </summary>
        internal static Color CreateColorFromArgb(int red, int green, int blue) => Color.FromArgb(red, green, blue);
        internal static void SetAppearanceBackColor(object appearance, Color color) => ((AppearanceObject)appearance).BackColor = color;
        internal static void SetAppearanceBorderColor(object appearance, Color color) => ((AppearanceObject)appearance).BorderColor = color;
        internal static void SetAppearanceForeColor(object appearance, Color color) => ((AppearanceObject)appearance).ForeColor = color;
        internal static object GetAppearanceOptions(object appearance) => ((AppearanceObject)appearance).Options;
        /// <summary>
        /// The Use flags on AppearanceOptions decide whether the matching appearance property is
        /// applied instead of the inherited or default value, so they pair with the setters above.
        /// </summary>
        internal static void SetUseBackColor(object options, bool value) => ((AppearanceOptions)options).UseBackColor = value;
        internal static void SetUseBorderColor(object options, bool value) => ((AppearanceOptions)options).UseBorderColor = value;
        internal static void SetUseForeColor(object options, bool value) => ((AppearanceOptions)options).UseForeColor = value;
        /// <summary>
        /// The appearance getters return the live AppearanceObject owned by the view's appearance
        /// collection, so changes made through the setters affect that view directly.
        /// </summary>
        internal static object GetColumnFilterButtonActiveAppearance(object appearances) => ((GridViewAppearances)appearances).ColumnFilterButtonActive;
        internal static object GetEmptyAppearance(object appearances) => ((GridViewAppearances)appearances).Empty;
        /// <summary>
        /// BackColor2 is the second color of a gradient fill; it pairs with BackColor for the same
        /// appearance.
        /// </summary>
        internal static void SetAppearanceBackColor2(object appearance, Color color) => ((AppearanceObject)appearance).BackColor2 = color;
        internal static object GetEvenRowAppearance(object appearances) => ((GridViewAppearances)appearances).EvenRow;
        internal static Color GetBlackColor() => Color.Black;
        /// <summary>
        /// FilterCloseButton and FilterPanel are cast to ColumnViewAppearances, the base class of
        /// GridViewAppearances, so either a grid view's or any column view's appearance set is
        /// accepted here.
        /// </summary>
        internal static object GetFilterCloseButtonAppearance(object appearances) => ((ColumnViewAppearances)appearances).FilterCloseButton;
        internal static object GetFilterPanelAppearance(object appearances) => ((ColumnViewAppearances)appearances).FilterPanel;
        internal static object GetFixedLineAppearance(object appearances) => ((GridViewAppearances)appearances).FixedLine;
        internal static object GetFocusedCellAppearance(object appearances) => ((GridViewAppearances)appearances).FocusedCell;
        internal static Color GetWhiteColor() => Color.White;
        internal static object GetFocusedRowAppearance(object appearances) => ((GridViewAppearances)appearances).FocusedRow;
        internal static object GetFooterPanelAppearance(object appearances) => ((GridViewAppearances)appearances).FooterPanel;
        internal static object GetGroupButtonAppearance(object appearances) => ((GridViewAppearances)appearances).GroupButton;
        internal static object GetGroupFooterAppearance(object appearances) => ((GridViewAppearances)appearances).GroupFooter;
        internal static object GetGroupPanelAppearance(object appearances) => ((GridViewAppearances)appearances).GroupPanel;
        internal static object GetGroupRowAppearance(object appearances) => ((GridViewAppearances)appearances).GroupRow;
        internal static object GetHeaderPanelAppearance(object appearances) => ((GridViewAppearances)appearances).HeaderPanel;
        internal static object GetHideSelectionRowAppearance(object appearances) => ((GridViewAppearances)appearances).HideSelectionRow;
        internal static object GetHorzLineAppearance(object appearances) => ((GridViewAppearances)appearances).HorzLine;
        /// <summary>
        /// OddRow and EvenRow appearances take effect only when the matching EnableAppearance flags
        /// set below are true.
        /// </summary>
        internal static object GetOddRowAppearance(object appearances) => ((GridViewAppearances)appearances).OddRow;
        internal static object GetPreviewAppearance(object appearances) => ((GridViewAppearances)appearances).Preview;
        /// <summary>
        /// The font argument must be a System.Drawing.Font; SetUseFont below makes the appearance
        /// use it.
        /// </summary>
        internal static void SetAppearanceFont(object appearance, object font) => ((AppearanceObject)appearance).Font = (System.Drawing.Font)font;
        internal static void SetUseFont(object options, bool value) => ((AppearanceOptions)options).UseFont = value;
        internal static object GetRowAppearance(object appearances) => ((GridViewAppearances)appearances).Row;
        internal static object GetRowSeparatorAppearance(object appearances) => ((GridViewAppearances)appearances).RowSeparator;
        internal static object GetSelectedRowAppearance(object appearances) => ((GridViewAppearances)appearances).SelectedRow;
        internal static object GetTopNewRowAppearance(object appearances) => ((GridViewAppearances)appearances).TopNewRow;
        internal static object GetVertLineAppearance(object appearances) => ((GridViewAppearances)appearances).VertLine;
        /// <summary>
        /// The items argument must be an array whose runtime type is GridColumn[] or an array of a
        /// GridColumn subclass; an object[] holding columns fails the cast.
        /// </summary>
        internal static void AddColumnsRange(object columns, object items) => ((GridColumnCollection)columns).AddRange((DevExpress.XtraGrid.Columns.GridColumn[])items);
        /// <summary>
        /// Binding the view to a GridControl makes it belong to that grid.
        /// </summary>
        internal static void SetViewGridControl(object view, object gridControl) => ((BaseView)view).GridControl = (DevExpress.XtraGrid.GridControl)gridControl;
        internal static void SetViewName(object view, object name) => ((BaseView)view).Name = (string)name;
        internal static object GetGridViewOptionsBehavior(object view) => ((GridView)view).OptionsBehavior;
        /// <summary>
        /// DefaultBoolean is three-valued; Default leaves the decision to the view's default
        /// behavior rather than forcing True or False.
        /// </summary>
        internal static void SetAllowAddRows(object options, DefaultBoolean value) => ((ColumnViewOptionsBehavior)options).AllowAddRows = value;
        internal static void SetAllowDeleteRows(object options, DefaultBoolean value) => ((ColumnViewOptionsBehavior)options).AllowDeleteRows = value;
        internal static void SetEditable(object options, bool value) => ((ColumnViewOptionsBehavior)options).Editable = value;
        internal static object GetOptionsLayout(object view) => ((ColumnView)view).OptionsLayout;
        /// <summary>
        /// StoreAllOptions makes layout saving include all option settings, not only column layout.
        /// </summary>
        internal static void SetStoreAllOptions(object options, bool value) => ((OptionsLayoutGrid)options).StoreAllOptions = value;
        internal static object GetOptionsMenu(object view) => ((GridView)view).OptionsMenu;
        internal static void SetShowGroupSummaryEditorItem(object options, bool value) => ((GridOptionsMenu)options).ShowGroupSummaryEditorItem = value;
        internal static object GetOptionsSelection(object view) => ((GridView)view).OptionsSelection;
        /// <summary>
        /// Turning off the focused-cell appearance leaves the focused row styled as a whole,
        /// without a separate highlight for the current cell.
        /// </summary>
        internal static void SetEnableAppearanceFocusedCell(object options, bool value) => ((GridOptionsSelection)options).EnableAppearanceFocusedCell = value;
        internal static object GetOptionsView(object view) => ((GridView)view).OptionsView;
        internal static void SetEnableAppearanceEvenRow(object options, bool value) => ((GridOptionsView)options).EnableAppearanceEvenRow = value;
        internal static void SetEnableAppearanceOddRow(object options, bool value) => ((GridOptionsView)options).EnableAppearanceOddRow = value;
        internal static void SetPaintStyleName(object view, object name) => ((BaseView)view).PaintStyleName = (string)name;
        /// <summary>
        /// Each handler must already be an instance of the exact delegate type named in the cast;
        /// delegate casts are not structural, so a compatible delegate of another type throws
        /// InvalidCastException.
        /// </summary>
        internal static void AddColumnWidthChangedHandler(object view, object handler) => ((GridView)view).ColumnWidthChanged += (ColumnEventHandler)handler;
        internal static void AddInitNewRowHandler(object view, object handler) => ((ColumnView)view).InitNewRow += (InitNewRowEventHandler)handler;
        internal static void AddEndSortingHandler(object view, object handler) => ((ColumnView)view).EndSorting += (EventHandler)handler;
        internal static void AddColumnChangedHandler(object view, object handler) => ((ColumnView)view).ColumnChanged += (EventHandler)handler;
        internal static void AddColumnPositionChangedHandler(object view, object handler) => ((ColumnView)view).ColumnPositionChanged += (EventHandler)handler;
        internal static void AddColumnFilterChangedHandler(object view, object handler) => ((ColumnView)view).ColumnFilterChanged += (EventHandler)handler;
        internal static void SetColumnFieldName(object column, object fieldName) => ((DevExpress.XtraGrid.Columns.GridColumn)column).FieldName = (string)fieldName;
        internal static void SetColumnName(object column, object name) => ((DevExpress.XtraGrid.Columns.GridColumn)column).Name = (string)name;
        /// <summary>
        /// The control must derive from ContainerControl, as a UserControl does.
        /// </summary>
        internal static void SetAutoScaleMode(object control, AutoScaleMode mode) => ((ContainerControl)control).AutoScaleMode = mode;
        /// <summary>
        /// Returns the control's child collection typed as object, for adding child controls.
        /// </summary>
        internal static object GetControls(object control) => ((Control)control).Controls;
        internal static void SetControlName(object control, object name) => ((Control)control).Name = (string)name;
        /// <summary>
        /// ResumeLayout(false) re-enables layout logic without running any pending layout;
        /// PerformControlLayout then applies it in one pass.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);
        internal static void PerformControlLayout(object control) => ((Control)control).PerformLayout();
        /// <summary>
        /// Ends the initialization phase of a component that implements ISupportInitialize so it
        /// can apply the settings made while initializing; components without that interface fail
        /// the cast.
        /// </summary>
        internal static void EndInitialize(object component) => ((ISupportInitialize)component).EndInit();
        /// <summary>
        /// Makes exactly the same ResumeLayout call as ResumeControlLayout; the flag alone decides
        /// whether layout runs immediately.
        /// </summary>
        internal static void ResumeControlLayoutDeferred(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);
    }
}
