/*
 * Static forwarders that each cast their object arguments to one concrete WinForms or DevExpress
 * type and then read one member, set one property, call one method or attach one handler. Taken
 * together they cover the steps of setting up a form: begin initialization and suspend layout,
 * apply resources and names, fill control, button, combo and view collections, attach events,
 * style and configure the grid view, then end initialization and resume layout. Each
 * BeginSupportInit needs a matching EndSupportInit, and each suspend call needs a matching resume.
 * A wrong argument type throws InvalidCastException, and a null target throws
 * NullReferenceException when its member is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable {

	public sealed partial class QBCTab : System.Windows.Forms.UserControl {

		/// <summary>
		/// The item must be a CheckedListBoxItem, or the cast throws, and its CheckState is
		/// Checked, Unchecked or Indeterminate.
		/// </summary>
		internal static CheckState GetItemCheckState(object item) {
			return ((CheckedListBoxItem)item).CheckState;
		}

		/// <summary>
		/// Convert.ToBoolean returns false for null and parses strings such as "True" or "false". A
		/// string like "yes" throws FormatException.
		/// </summary>
		internal static bool ToBooleanValue(object value) {
			return Convert.ToBoolean(value);
		}

		/// <summary>
		/// Any IDisposable is accepted, so the concrete type decides what Dispose releases.
		/// </summary>
		internal static void DisposeObject(object target) {
			((IDisposable)target).Dispose();
		}

		/// <summary>
		/// Calls the protected Dispose(bool) on a QBCTab, which is reachable only from inside this
		/// class. Passing true also releases managed resources.
		/// </summary>
		internal static void DisposeContainer(object target, bool disposing) {
			((QBCTab)target).Dispose(disposing);
		}

		/// <summary>
		/// Defers the component's internal updates until EndSupportInit runs EndInit on the same
		/// object, so property order during setup doesn't matter.
		/// </summary>
		internal static void BeginSupportInit(object target) {
			((ISupportInitialize)target).BeginInit();
		}

		/// <summary>
		/// Same effect as SuspendLayoutOfControl. Layout stays paused until a matching ResumeLayout
		/// call.
		/// </summary>
		internal static void SuspendControlLayout(object target) {
			((Control)target).SuspendLayout();
		}

		/// <summary>
		/// Returns the editor's repository settings object, not a copy detached from the
		/// ComboBoxEdit.
		/// </summary>
		internal static object GetComboBoxProperties(object target) {
			return ((ComboBoxEdit)target).Properties;
		}

		internal static void SuspendLayoutOfControl(object target) {
			((Control)target).SuspendLayout();
		}

		/// <summary>
		/// The resource keys are built from the name, so the name must match the keys in the
		/// resource file or no values are applied.
		/// </summary>
		internal static void ApplyResourceToComponent(object resources, object component, object name) {
			((ComponentResourceManager)resources).ApplyResources(component, (string)name);
		}

		internal static void SetControlName(object target, object name) {
			((Control)target).Name = (string)name;
		}

		/// <summary>
		/// ToolStripItem is not a Control, so it needs this separate setter for Name.
		/// </summary>
		internal static void SetToolStripItemName(object target, object name) {
			((ToolStripItem)target).Name = (string)name;
		}

		/// <summary>
		/// Returns the live collection, so adding to it parents the control right away.
		/// </summary>
		internal static object GetControlCollection(object target) {
			return ((Control)target).Controls;
		}

		internal static void AddControlToCollection(object collection, object control) {
			((Control.ControlCollection)collection).Add((Control)control);
		}

		/// <summary>
		/// The buttons of a repository button editor, filled later through AddEditorButtons.
		/// </summary>
		internal static object GetEditButtons(object target) {
			return ((RepositoryItemButtonEdit)target).Buttons;
		}

		/// <summary>
		/// ResourceManager.GetObject returns null when the key is missing, so callers get null
		/// rather than an exception.
		/// </summary>
		internal static object LookUpResourceObject(object resources, object name) {
			return ((ResourceManager)resources).GetObject((string)name);
		}

		/// <summary>
		/// The array must really be an EditorButton[]. An object[] that only holds EditorButtons
		/// fails the cast.
		/// </summary>
		internal static void AddEditorButtons(object collection, object buttons) {
			((EditorButtonCollection)collection).AddRange((EditorButton[])buttons);
		}

		/// <summary>
		/// Items of a repository combo box, which AddComboBoxItems fills with plain objects.
		/// </summary>
		internal static object GetComboBoxItems2(object target) {
			return ((RepositoryItemComboBox)target).Items;
		}

		/// <summary>
		/// Also returns null for a missing key, and throws InvalidOperationException if the
		/// resource exists but is not a string.
		/// </summary>
		internal static object LookUpResourceString(object resources, object name) {
			return ((ResourceManager)resources).GetString((string)name);
		}

		internal static void AddComboBoxItems(object collection, object items) {
			((ComboBoxItemCollection)collection).AddRange((object[])items);
		}

		/// <summary>
		/// The handler must be an actual EventHandler delegate. Subscribing twice makes it run
		/// twice on each change.
		/// </summary>
		internal static void SubscribeTextChanged(object target, object handler) {
			((Control)target).TextChanged += (EventHandler)handler;
		}

		/// <summary>
		/// Needs a real CheckedListBoxItem[]. The item states from this array are what
		/// GetItemCheckState reads back.
		/// </summary>
		internal static void AddCheckedListItems(object collection, object items) {
			((CheckedListBoxItemCollection)collection).AddRange((CheckedListBoxItem[])items);
		}

		/// <summary>
		/// Closed is raised when a popup editor's dropdown closes and needs a ClosedEventHandler.
		/// </summary>
		internal static void SubscribeClosed(object target, object handler) {
			((RepositoryItemPopupBase)target).Closed += (ClosedEventHandler)handler;
		}

		internal static void SubscribeClick(object target, object handler) {
			((Control)target).Click += (EventHandler)handler;
		}

		/// <summary>
		/// The view becomes the grid's main view. AddGridViews also lists it in ViewCollection so
		/// the grid tracks it.
		/// </summary>
		internal static void SetGridMainView(object grid, object view) {
			((GridControl)grid).MainView = (BaseView)view;
		}

		/// <summary>
		/// Same rule as the other collection getters: the live collection, not a snapshot.
		/// </summary>
		internal static object GetGridViewCollection(object grid) {
			return ((GridControl)grid).ViewCollection;
		}

		internal static void AddGridViews(object collection, object views) {
			((ViewRepositoryCollection)collection).AddRange((BaseView[])views);
		}

		internal static void SubscribeDoubleClick(object target, object handler) {
			((Control)target).DoubleClick += (EventHandler)handler;
		}

		/// <summary>
		/// Entry point to the view's appearance set, passed to the Get...Appearance forwarders
		/// below.
		/// </summary>
		internal static object GetGridAppearance(object view) {
			return ((GridView)view).Appearance;
		}

		internal static object GetColumnFilterButtonAppearance(object appearances) {
			return ((GridViewAppearances)appearances).ColumnFilterButton;
		}

		/// <summary>
		/// Each component must be in 0 to 255, or ArgumentException is thrown. Alpha is fixed at
		/// 255, so (255, 0, 0) gives opaque red.
		/// </summary>
		internal static Color CreateColorFromRgb(int red, int green, int blue) {
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>
		/// The matching Use flag in the appearance options decides whether the view applies this
		/// color instead of its default.
		/// </summary>
		internal static void SetAppearanceBackColor(object appearance, Color color) {
			((AppearanceObject)appearance).BackColor = color;
		}

		internal static void SetAppearanceBorderColor(object appearance, Color color) {
			((AppearanceObject)appearance).BorderColor = color;
		}

		internal static void SetAppearanceForeColor(object appearance, Color color) {
			((AppearanceObject)appearance).ForeColor = color;
		}

		/// <summary>
		/// Options holds the UseBackColor, UseBorderColor, UseForeColor and UseFont flags set
		/// below.
		/// </summary>
		internal static object GetAppearanceOptions(object appearance) {
			return ((AppearanceObject)appearance).Options;
		}

		internal static void SetUseBackColor(object options, bool value) {
			((AppearanceOptions)options).UseBackColor = value;
		}

		internal static void SetUseBorderColor(object options, bool value) {
			((AppearanceOptions)options).UseBorderColor = value;
		}

		internal static void SetUseForeColor(object options, bool value) {
			((AppearanceOptions)options).UseForeColor = value;
		}

		internal static object GetColumnFilterButtonActiveAppearance(object appearances) {
			return ((GridViewAppearances)appearances).ColumnFilterButtonActive;
		}

		internal static object GetEmptyAppearance(object appearances) {
			return ((GridViewAppearances)appearances).Empty;
		}

		/// <summary>
		/// Second color of the background, used as the end color when the appearance draws a
		/// gradient.
		/// </summary>
		internal static void SetAppearanceBackColor2(object appearance, Color color) {
			((AppearanceObject)appearance).BackColor2 = color;
		}

		/// <summary>
		/// EvenRow styling shows only after SetEnableAppearanceEvenRow turns it on. OddRow follows
		/// the same rule.
		/// </summary>
		internal static object GetEvenRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).EvenRow;
		}

		/// <summary>
		/// Color.Black and Color.White are named, fully opaque colors.
		/// </summary>
		internal static Color GetBlackColor() {
			return Color.Black;
		}

		/// <summary>
		/// These two getters cast to ColumnViewAppearances, the base type, because those members
		/// are declared there.
		/// </summary>
		internal static object GetFilterCloseButtonAppearance(object appearances) {
			return ((ColumnViewAppearances)appearances).FilterCloseButton;
		}

		internal static object GetFilterPanelAppearance(object appearances) {
			return ((ColumnViewAppearances)appearances).FilterPanel;
		}

		internal static object GetFixedLineAppearance(object appearances) {
			return ((GridViewAppearances)appearances).FixedLine;
		}

		/// <summary>
		/// FocusedCell styling shows only while EnableAppearanceFocusedCell is true.
		/// </summary>
		internal static object GetFocusedCellAppearance(object appearances) {
			return ((GridViewAppearances)appearances).FocusedCell;
		}

		internal static Color GetWhiteColor() {
			return Color.White;
		}

		internal static object GetFocusedRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).FocusedRow;
		}

		internal static object GetFooterPanelAppearance(object appearances) {
			return ((GridViewAppearances)appearances).FooterPanel;
		}

		internal static object GetGroupButtonAppearance(object appearances) {
			return ((GridViewAppearances)appearances).GroupButton;
		}

		internal static object GetGroupFooterAppearance(object appearances) {
			return ((GridViewAppearances)appearances).GroupFooter;
		}

		internal static object GetGroupPanelAppearance(object appearances) {
			return ((GridViewAppearances)appearances).GroupPanel;
		}

		internal static object GetGroupRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).GroupRow;
		}

		internal static object GetHeaderPanelAppearance(object appearances) {
			return ((GridViewAppearances)appearances).HeaderPanel;
		}

		internal static object GetHideSelectionRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).HideSelectionRow;
		}

		internal static object GetHorzLineAppearance(object appearances) {
			return ((GridViewAppearances)appearances).HorzLine;
		}

		internal static object GetOddRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).OddRow;
		}

		internal static object GetPreviewAppearance(object appearances) {
			return ((GridViewAppearances)appearances).Preview;
		}

		/// <summary>
		/// The font is used only when UseFont is also set.
		/// </summary>
		internal static void SetAppearanceFont(object appearance, object font) {
			((AppearanceObject)appearance).Font = (Font)font;
		}

		internal static void SetUseFont(object options, bool value) {
			((AppearanceOptions)options).UseFont = value;
		}

		internal static object GetRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).Row;
		}

		internal static object GetRowSeparatorAppearance(object appearances) {
			return ((GridViewAppearances)appearances).RowSeparator;
		}

		internal static object GetSelectedRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).SelectedRow;
		}

		internal static object GetTopNewRowAppearance(object appearances) {
			return ((GridViewAppearances)appearances).TopNewRow;
		}

		internal static object GetVertLineAppearance(object appearances) {
			return ((GridViewAppearances)appearances).VertLine;
		}

		/// <summary>
		/// Links a view to its grid. Views added to ViewCollection are tied to the grid this way.
		/// </summary>
		internal static void SetViewGridControl(object view, object grid) {
			((BaseView)view).GridControl = (GridControl)grid;
		}

		internal static void SetViewName(object view, object name) {
			((BaseView)view).Name = (string)name;
		}

		internal static object GetGridOptionsBehavior(object view) {
			return ((GridView)view).OptionsBehavior;
		}

		/// <summary>
		/// DefaultBoolean has True, False and Default, and Default leaves the choice to the view.
		/// </summary>
		internal static void SetAllowAddRows(object options, DefaultBoolean value) {
			((ColumnViewOptionsBehavior)options).AllowAddRows = value;
		}

		internal static void SetAllowDeleteRows(object options, DefaultBoolean value) {
			((ColumnViewOptionsBehavior)options).AllowDeleteRows = value;
		}

		/// <summary>
		/// When false, no cell in the view can be edited, whatever the other options say.
		/// </summary>
		internal static void SetEditable(object options, bool value) {
			((ColumnViewOptionsBehavior)options).Editable = value;
		}

		internal static object GetGridOptionsCustomization(object view) {
			return ((GridView)view).OptionsCustomization;
		}

		/// <summary>
		/// Controls whether columns can be dragged into grouping, together with SetShowGroupPanel.
		/// </summary>
		internal static void SetAllowGroup(object options, bool value) {
			((GridOptionsCustomization)options).AllowGroup = value;
		}

		internal static object GetColumnViewOptionsLayout(object view) {
			return ((ColumnView)view).OptionsLayout;
		}

		/// <summary>
		/// When true, saved and restored layouts include every option setting, not only column
		/// layout.
		/// </summary>
		internal static void SetStoreAllOptions(object options, bool value) {
			((OptionsLayoutGrid)options).StoreAllOptions = value;
		}

		internal static object GetGridOptionsMenu(object view) {
			return ((GridView)view).OptionsMenu;
		}

		/// <summary>
		/// Shows or hides the group summary editor item in the view's menu.
		/// </summary>
		internal static void SetShowGroupSummaryEditorItem(object options, bool value) {
			((GridOptionsMenu)options).ShowGroupSummaryEditorItem = value;
		}

		internal static object GetGridOptionsSelection(object view) {
			return ((GridView)view).OptionsSelection;
		}

		internal static void SetEnableAppearanceFocusedCell(object options, bool value) {
			((GridOptionsSelection)options).EnableAppearanceFocusedCell = value;
		}

		internal static object GetGridOptionsView(object view) {
			return ((GridView)view).OptionsView;
		}

		internal static void SetEnableAppearanceEvenRow(object options, bool value) {
			((GridOptionsView)options).EnableAppearanceEvenRow = value;
		}

		internal static void SetEnableAppearanceOddRow(object options, bool value) {
			((GridOptionsView)options).EnableAppearanceOddRow = value;
		}

		internal static void SetShowGroupPanel(object options, bool value) {
			((GridOptionsView)options).ShowGroupPanel = value;
		}

		/// <summary>
		/// The name picks one of the grid's registered paint styles.
		/// </summary>
		internal static void SetPaintStyleName(object view, object name) {
			((BaseView)view).PaintStyleName = (string)name;
		}

		/// <summary>
		/// Needs a ColumnEventHandler, unlike the plain EventHandler events subscribed below.
		/// </summary>
		internal static void SubscribeColumnWidthChanged(object view, object handler) {
			((GridView)view).ColumnWidthChanged += (ColumnEventHandler)handler;
		}

		internal static void SubscribeEndSorting(object view, object handler) {
			((ColumnView)view).EndSorting += (EventHandler)handler;
		}

		internal static void SubscribeColumnChanged(object view, object handler) {
			((ColumnView)view).ColumnChanged += (EventHandler)handler;
		}

		internal static void SubscribeColumnPositionChanged(object view, object handler) {
			((ColumnView)view).ColumnPositionChanged += (EventHandler)handler;
		}

		internal static void SubscribeColumnFilterChanged(object view, object handler) {
			((ColumnView)view).ColumnFilterChanged += (EventHandler)handler;
		}

		/// <summary>
		/// The target must be a ContainerControl, such as a UserControl, for AutoScaleMode to
		/// exist.
		/// </summary>
		internal static void SetAutoScaleMode(object target, AutoScaleMode mode) {
			((ContainerControl)target).AutoScaleMode = mode;
		}

		internal static object GetChildControlItems(object target) {
			return ((Control)target).Controls;
		}

		internal static void SetControlIdentifier(object target, object name) {
			((Control)target).Name = (string)name;
		}

		internal static void SubscribeControlDoubleClick(object target, object handler) {
			((Control)target).DoubleClick += (EventHandler)handler;
		}

		/// <summary>
		/// Completes the BeginInit call made on the same object, so the component applies its
		/// deferred settings now.
		/// </summary>
		internal static void EndSupportInit(object target) {
			((ISupportInitialize)target).EndInit();
		}

		/// <summary>
		/// When performLayout is true, pending layout runs at once. When false, it waits for the
		/// next layout pass or PerformControlLayout.
		/// </summary>
		internal static void ResumeControlLayout(object target, bool performLayout) {
			((Control)target).ResumeLayout(performLayout);
		}

		/// <summary>
		/// Forces a layout pass now. A control still suspended only records the request.
		/// </summary>
		internal static void PerformControlLayout(object target) {
			((Control)target).PerformLayout();
		}

		/// <summary>
		/// Same effect as ResumeControlLayout, pairing with either suspend forwarder.
		/// </summary>
		internal static void ResumeLayoutOfControl(object target, bool performLayout) {
			((Control)target).ResumeLayout(performLayout);
		}
	}
}
