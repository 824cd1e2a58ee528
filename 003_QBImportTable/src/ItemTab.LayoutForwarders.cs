/*
 * Static forwarders let the layout code set up the item tab's WinForms controls, DevExpress grid
 * views and popup menus through untyped object arguments. Each method casts its arguments to one
 * concrete control, appearance, options or menu type. It then does exactly one property read,
 * property write, collection add or event subscription. Getters such as GetGridViewAppearance,
 * GetOptionsBehavior and GetLinksPersistInfo return a sub-object that the caller hands back to the
 * setters, so a typical chain is one getter followed by several setters on its result. The methods
 * hold no state, and every change lands directly on the objects passed in.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable
{
    public sealed partial class ItemTab : UserControl
    {
        #region Control helpers
        /// <summary>
        /// Layout stays suspended until ResumeLayout is called on the same control, so children and
        /// properties set in between trigger no layout passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        /// <summary>
        /// ApplyResources finds the entries whose keys start with name and a dot, such as
        /// name.Text, and assigns each one to the matching property of target. The resources
        /// argument must be a ComponentResourceManager; a plain ResourceManager fails the cast with
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyResources(object resources, object target, object name)
        {
            ((ComponentResourceManager)resources).ApplyResources(target, (string)name);
        }

        /// <summary>
        /// Casting null to a reference type yields null, so a null control gets past the cast and
        /// then throws NullReferenceException on the assignment. The same holds for every helper in
        /// this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        /// <summary>
        /// ToolStripItem does not derive from Control, which is why it has its own helper; passing
        /// a Control here throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object item, object name)
        {
            ((ToolStripItem)item).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            // Returns the control's own child collection rather than a copy, so adding to the
            // result through AddControl changes the parent's children.
            return ((Control)control).Controls;
        }

        /// <summary>
        /// The first argument must be a Control.ControlCollection, normally the result of
        /// GetControls. Adding a control that already has another parent moves it to this
        /// collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetButtonImageOptions(object button)
        {
            // The returned object is the button's live image options, which
            // SetImageOptionsSvgImage, SetSvgImageSize and SetImage then modify in place.
            return ((SimpleButton)button).ImageOptions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resources, object name)
        {
            // GetObject returns null when no entry has that key. The null then passes through
            // SetImageOptionsSvgImage or SetSvgImageBoxImage as an empty image, because the cast
            // accepts null.
            return ((ResourceManager)resources).GetObject((string)name);
        }

        /// <summary>
        /// Accepts any DevExpress ImageOptions, so it serves both button image options and bar item
        /// image options. A resource object that is not an SvgImage throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageOptionsSvgImage(object imageOptions, object svgImage)
        {
            ((DevExpress.Utils.ImageOptions)imageOptions).SvgImage = (SvgImage)svgImage;
        }

        /// <summary>
        /// Sets the size the SVG is drawn at, for example new Size(16, 16). Size is a struct, so
        /// the caller's value is copied in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSvgImageSize(object imageOptions, Size size)
        {
            ((DevExpress.Utils.ImageOptions)imageOptions).SvgImageSize = size;
        }

        /// <summary>
        /// Each call adds another subscription, so registering the same handler twice runs it twice
        /// per click. The handler must really be a System.EventHandler; a different delegate type
        /// with the same signature still fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (System.EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHandCursor()
        {
            // Cursors.Hand is a shared system cursor, so the same instance can be given to any
            // number of controls through SetCursor.
            return Cursors.Hand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCursor(object control, object cursor)
        {
            ((Control)control).Cursor = (Cursor)cursor;
        }

        /// <summary>
        /// The size mode decides how the SVG is scaled to fit the box's bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSvgImageBoxSizeMode(object imageBox, SvgImageSizeMode sizeMode)
        {
            ((SvgImageBox)imageBox).SizeMode = sizeMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSvgImageBoxImage(object imageBox, object svgImage)
        {
            ((SvgImageBox)imageBox).SvgImage = (SvgImage)svgImage;
        }
        #endregion

        #region Grid helpers
        /// <summary>
        /// Makes the view the one the grid displays. Registering the view in the grid's collection
        /// is a separate step, done through GetViewCollection and AddViews.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMainView(object gridControl, object view)
        {
            ((GridControl)gridControl).MainView = (BaseView)view;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetViewCollection(object gridControl)
        {
            return ((GridControl)gridControl).ViewCollection;
        }

        /// <summary>
        /// The cast needs an array whose runtime type is BaseView[] or an array of a derived view
        /// type such as GridView[]. An object[] holding views throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddViews(object viewCollection, object views)
        {
            ((ViewRepositoryCollection)viewCollection).AddRange((BaseView[])views);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGridViewAppearance(object gridView)
        {
            // Returns the view's appearance container. The Get...Appearance helpers below each
            // take this result and return one AppearanceObject, which SetBackColor, SetForeColor,
            // SetFont and the other setters then change.
            return ((GridView)gridView).Appearance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnFilterButtonAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).ColumnFilterButton;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color ColorFromRgb(int red, int green, int blue)
        {
            // FromArgb with three components sets alpha to 255, so (240, 240, 240) gives A=255,
            // R=240, G=240, B=240. Any component outside 0 to 255 throws ArgumentException.
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Setting a color here and setting its Use flag through GetAppearanceOptions and
        /// SetUseBackColor are separate calls. The flags on the options object decide whether the
        /// appearance's own value is applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object appearance, Color color)
        {
            ((AppearanceObject)appearance).BackColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderColor(object appearance, Color color)
        {
            ((AppearanceObject)appearance).BorderColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object appearance, Color color)
        {
            ((AppearanceObject)appearance).ForeColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAppearanceOptions(object appearance)
        {
            // The options object carries the UseBackColor, UseBorderColor, UseForeColor and
            // UseFont flags that the SetUse... helpers switch.
            return ((AppearanceObject)appearance).Options;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseBackColor(object options, bool value)
        {
            ((AppearanceOptions)options).UseBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseBorderColor(object options, bool value)
        {
            ((AppearanceOptions)options).UseBorderColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseForeColor(object options, bool value)
        {
            ((AppearanceOptions)options).UseForeColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnFilterButtonActiveAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).ColumnFilterButtonActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEmptyAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).Empty;
        }

        /// <summary>
        /// BackColor2 is the second color of a gradient fill that runs from BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor2(object appearance, Color color)
        {
            ((AppearanceObject)appearance).BackColor2 = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEvenRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).EvenRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetBlack()
        {
            return Color.Black;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilterCloseButtonAppearance(object appearances)
        {
            // Casts to ColumnViewAppearances, the base class of GridViewAppearances. The container
            // from GetGridViewAppearance is therefore accepted here as well as by the
            // GridViewAppearances helpers.
            return ((ColumnViewAppearances)appearances).FilterCloseButton;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFilterPanelAppearance(object appearances)
        {
            // Uses the same base-class cast as the filter close button, so a grid view's
            // appearance container works here too.
            return ((ColumnViewAppearances)appearances).FilterPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFixedLineAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).FixedLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFocusedCellAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).FocusedCell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhite()
        {
            // Returns the fixed color White, for instance as the foreground of the focused cell or
            // row set through SetForeColor.
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFocusedRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).FocusedRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFooterPanelAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).FooterPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetActiveCaptionTextColor()
        {
            // Reads the operating system's current active caption text color, so the result
            // follows the user's theme instead of being a fixed value.
            return SystemColors.ActiveCaptionText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupButtonAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).GroupButton;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupFooterAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).GroupFooter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupPanelAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).GroupPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).GroupRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHeaderPanelAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).HeaderPanel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHideSelectionRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).HideSelectionRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHorzLineAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).HorzLine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOddRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).OddRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPreviewAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).Preview;
        }

        /// <summary>
        /// The font object must be a Font or null. It takes effect only together with SetUseFont on
        /// the same appearance's options.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFont(object appearance, object font)
        {
            ((AppearanceObject)appearance).Font = (Font)font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseFont(object options, bool value)
        {
            ((AppearanceOptions)options).UseFont = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).Row;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRowSeparatorAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).RowSeparator;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).SelectedRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTopNewRowAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).TopNewRow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVertLineAppearance(object appearances)
        {
            return ((GridViewAppearances)appearances).VertLine;
        }

        /// <summary>
        /// Links the view to its grid control. Together with AddViews and SetMainView on the same
        /// grid, it completes a view's registration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGridControl(object view, object gridControl)
        {
            ((BaseView)view).GridControl = (GridControl)gridControl;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetViewName(object view, object name)
        {
            ((BaseView)view).Name = (string)name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOptionsBehavior(object gridView)
        {
            // The returned behavior options are changed in place by the SetAllow..., SetEditable
            // and SetSummaries... helpers that follow.
            return ((GridView)gridView).OptionsBehavior;
        }

        /// <summary>
        /// DefaultBoolean has three states: True, False and Default, where Default leaves the
        /// view's built-in setting in effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAlignGroupSummaryInGroupRow(object options, DefaultBoolean value)
        {
            ((GridOptionsBehavior)options).AlignGroupSummaryInGroupRow = value;
        }

        /// <summary>
        /// Casts to ColumnViewOptionsBehavior, the base of GridOptionsBehavior, so the object from
        /// GetOptionsBehavior is accepted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowAddRows(object options, DefaultBoolean value)
        {
            ((ColumnViewOptionsBehavior)options).AllowAddRows = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAllowDeleteRows(object options, DefaultBoolean value)
        {
            ((ColumnViewOptionsBehavior)options).AllowDeleteRows = value;
        }

        /// <summary>
        /// With false, cells cannot be edited in place, whatever the other behavior flags say.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEditable(object options, bool value)
        {
            ((ColumnViewOptionsBehavior)options).Editable = value;
        }

        /// <summary>
        /// With true, null cells are left out when summaries are computed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSummariesIgnoreNullValues(object options, bool value)
        {
            ((GridOptionsBehavior)options).SummariesIgnoreNullValues = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOptionsLayout(object view)
        {
            // Returns the options that control what gets written when the view's layout is saved
            // and read back when it is restored.
            return ((ColumnView)view).OptionsLayout;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutColumns(object layout)
        {
            // Returns the column-level part of the layout options. SetColumnsStoreAllOptions and
            // SetColumnsStoreAppearance govern what each column saves.
            return ((OptionsLayoutGrid)layout).Columns;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnsStoreAllOptions(object columnLayout, bool value)
        {
            ((OptionsColumnLayout)columnLayout).StoreAllOptions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnsStoreAppearance(object columnLayout, bool value)
        {
            ((OptionsColumnLayout)columnLayout).StoreAppearance = value;
        }

        /// <summary>
        /// The layout-level flags cover the view as a whole, while the SetColumnsStore... helpers
        /// cover each column's saved state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutStoreAllOptions(object layout, bool value)
        {
            ((OptionsLayoutGrid)layout).StoreAllOptions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutStoreAppearance(object layout, bool value)
        {
            ((OptionsLayoutGrid)layout).StoreAppearance = value;
        }

        /// <summary>
        /// Decides whether conditional formatting rules are included when the layout is saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLayoutStoreFormatRules(object layout, bool value)
        {
            ((OptionsLayoutGrid)layout).StoreFormatRules = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOptionsMenu(object gridView)
        {
            // Returns the options for the view's context menus, changed in place by the
            // SetEnable... and SetShow... menu helpers below.
            return ((GridView)gridView).OptionsMenu;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnableGroupRowMenu(object options, bool value)
        {
            ((GridOptionsMenu)options).EnableGroupRowMenu = value;
        }

        /// <summary>
        /// DefaultBoolean again: Default keeps the view's own choice about showing the menu item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowAddNewSummaryItem(object options, DefaultBoolean value)
        {
            ((GridOptionsMenu)options).ShowAddNewSummaryItem = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowFooterItem(object options, bool value)
        {
            ((GridOptionsMenu)options).ShowFooterItem = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowGroupSummaryEditorItem(object options, bool value)
        {
            ((GridOptionsMenu)options).ShowGroupSummaryEditorItem = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowSummaryItemMode(object options, DefaultBoolean value)
        {
            ((GridOptionsMenu)options).ShowSummaryItemMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOptionsSelection(object gridView)
        {
            // Returns the selection options, which SetEnableAppearanceFocusedCell, SetMultiSelect
            // and SetShowCheckBoxSelectorInGroupRow change in place.
            return ((GridView)gridView).OptionsSelection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnableAppearanceFocusedCell(object options, bool value)
        {
            ((GridOptionsSelection)options).EnableAppearanceFocusedCell = value;
        }

        /// <summary>
        /// Casts to ColumnViewOptionsSelection, the base of GridOptionsSelection, so the result of
        /// GetOptionsSelection is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMultiSelect(object options, bool value)
        {
            ((ColumnViewOptionsSelection)options).MultiSelect = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowCheckBoxSelectorInGroupRow(object options, DefaultBoolean value)
        {
            ((GridOptionsSelection)options).ShowCheckBoxSelectorInGroupRow = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOptionsView(object gridView)
        {
            // Returns the display options that the SetEnableAppearance... and SetShow... view
            // helpers change in place.
            return ((GridView)gridView).OptionsView;
        }

        /// <summary>
        /// With false, the EvenRow appearance is not applied even if colors were assigned to it
        /// through GetEvenRowAppearance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnableAppearanceEvenRow(object options, bool value)
        {
            ((GridOptionsView)options).EnableAppearanceEvenRow = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnableAppearanceOddRow(object options, bool value)
        {
            ((GridOptionsView)options).EnableAppearanceOddRow = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowFooter(object options, bool value)
        {
            ((GridOptionsView)options).ShowFooter = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowGroupPanel(object options, bool value)
        {
            ((GridOptionsView)options).ShowGroupPanel = value;
        }

        /// <summary>
        /// The name is passed through as a plain string; the view looks up its paint style by that
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPaintStyleName(object view, object styleName)
        {
            ((BaseView)view).PaintStyleName = (string)styleName;
        }

        /// <summary>
        /// The handler must be a PopupMenuShowingEventHandler from the Grid views namespace. Any
        /// other delegate type throws InvalidCastException, and each call adds another
        /// subscription.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddPopupMenuShowingHandler(object gridView, object handler)
        {
            ((GridView)gridView).PopupMenuShowing += (DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler)handler;
        }

        /// <summary>
        /// ColumnFilterChanged is declared on ColumnView, so any grid view passes the cast. As with
        /// the other Add... helpers, repeated calls stack subscriptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnFilterChangedHandler(object view, object handler)
        {
            ((ColumnView)view).ColumnFilterChanged += (System.EventHandler)handler;
        }

        /// <summary>
        /// DoubleClick is the view's event, not the grid control's Click that AddClickHandler wires
        /// up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDoubleClickHandler(object view, object handler)
        {
            ((BaseView)view).DoubleClick += (System.EventHandler)handler;
        }

        /// <summary>
        /// Runs the handler each time the view's data source is replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddDataSourceChangedHandler(object view, object handler)
        {
            ((BaseView)view).DataSourceChanged += (System.EventHandler)handler;
        }
        #endregion

        #region Menu helpers
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLinksPersistInfo(object popupMenu)
        {
            // Returns the popup menu's persisted link list, which AddLinks fills.
            return ((PopupMenuBase)popupMenu).LinksPersistInfo;
        }

        /// <summary>
        /// The array's runtime type must be LinkPersistInfo[], or a cast-compatible array, and the
        /// links are appended in array order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLinks(object linksInfo, object links)
        {
            ((LinksInfo)linksInfo).AddRange((LinkPersistInfo[])links);
        }

        /// <summary>
        /// The BarManager must be a real BarManager instance; the menu's links refer to bar items
        /// owned by that manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPopupMenuManager(object popupMenu, object manager)
        {
            ((PopupMenuBase)popupMenu).Manager = (BarManager)manager;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPopupMenuName(object popupMenu, object name)
        {
            ((PopupMenuBase)popupMenu).Name = (string)name;
        }

        /// <summary>
        /// The Id is the item's number inside its manager and is stored exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBarItemId(object barItem, int id)
        {
            ((BarItem)barItem).Id = id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBarItemImageOptions(object barItem)
        {
            // Returns the bar item's image options. SetImage, SetLargeImage and
            // SetImageOptionsSvgImage can all change this object.
            return ((BarItem)barItem).ImageOptions;
        }

        /// <summary>
        /// Accepts any DevExpress ImageOptions, so both button and bar item options work here. A
        /// resource object that is not an Image throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImage(object imageOptions, object image)
        {
            ((DevExpress.Utils.ImageOptions)imageOptions).Image = (Image)image;
        }

        /// <summary>
        /// Requires BarItemImageOptions, so a button's options from GetButtonImageOptions fail this
        /// cast even though SetImage accepts them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLargeImage(object imageOptions, object image)
        {
            ((BarItemImageOptions)imageOptions).LargeImage = (Image)image;
        }

        /// <summary>
        /// Bar items are components, not controls, so naming them needs this helper instead of
        /// SetControlName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBarItemName(object barItem, object name)
        {
            ((BarItem)barItem).Name = (string)name;
        }
        #endregion
    }
}
