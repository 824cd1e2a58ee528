/*
 * Gives ReportWizardForm a set of static pass-through methods. Most take their target as a plain
 * object, cast it to one concrete Act, Windows Forms or DevExpress type, and do one thing with it:
 * read a property, set one, call one method or add one event handler. A few only return a Color.
 * Getters return objects meant for later calls, so a setting is reached by chaining, e.g.
 * GetGridViewAppearance, then GetEvenRowAppearance, then SetBackColor. No method keeps state. Each
 * is marked NoInlining, so the JIT keeps it as a separate call. A wrong runtime type throws
 * InvalidCastException at the cast.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable.Forms
{
    public partial class ReportWizardForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Reads UILookupManager from the host application object. The result is the value
        /// LookupContacts expects as lookupManager, which it casts back to Act.UI.UILookupManager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUILookupManager(object application)
        {
            return ((Act.UI.ActApplication)application).UILookupManager;
        }

        /// <summary>
        /// Hands contacts to the lookup manager as an Act.Framework.Contacts.ContactList. An object
        /// of any other runtime type, such as a general list of contacts, fails the cast before the
        /// host is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LookupContacts(object lookupManager, object contacts)
        {
            ((Act.UI.UILookupManager)lookupManager).LookupContacts((Act.Framework.Contacts.ContactList)contacts);
        }

        /// <summary>
        /// Reads UIContactManager from the host. ShowContactListView expects exactly this object
        /// and casts it to Act.UI.Contacts.UIContactManager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUIContactManager(object application)
        {
            return ((Act.UI.ActApplication)application).UIContactManager;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ShowContactListView(object contactManager)
        {
            ((Act.UI.Contacts.UIContactManager)contactManager).ShowListView();
        }

        /// <summary>
        /// Blocks until the user closes the box, then returns the DialogResult of the button
        /// pressed. For example, MessageBoxButtons.YesNo yields DialogResult.Yes or
        /// DialogResult.No. text and caption must be strings at runtime; other types fail the cast
        /// instead of being converted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// Form.Close raises FormClosing first, so a handler that sets Cancel keeps the form open
        /// and this call still returns normally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((System.Windows.Forms.Form)form).Close();
        }

        /// <summary>
        /// Dispose(bool) is protected on Form, and this static member of ReportWizardForm can reach
        /// it only through a ReportWizardForm instance. That is why the cast names this class, and
        /// a form of any other class throws InvalidCastException. Under the dispose pattern, true
        /// also releases managed resources.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object form, bool disposing)
        {
            ((ReportWizardForm)form).Dispose(disposing);
        }

        /// <summary>
        /// Opens an ISupportInitialize batch. By the Windows Forms convention the same component
        /// must later receive EndInit, so that the property processing it defers is carried out.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void BeginInitComponent(object component)
        {
            ((System.ComponentModel.ISupportInitialize)component).BeginInit();
        }

        /// <summary>
        /// Layout suspension nests in Windows Forms. Each call therefore needs its own ResumeLayout
        /// before the control lays out again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }

        /// <summary>
        /// Returns the editor's repository item typed as object. SetCheckEditCaption,
        /// GetCheckBoxOptions and SetRadioGroupIndex take this value and cast it back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCheckEditProperties(object checkEdit)
        {
            return ((DevExpress.XtraEditors.CheckEdit)checkEdit).Properties;
        }

        /// <summary>
        /// Returns the DateEdit's RepositoryItemDateEdit. GetCalendarTimeProperties takes this
        /// value rather than the DateEdit itself; passing the editor there throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDateEditProperties(object dateEdit)
        {
            return ((DevExpress.XtraEditors.DateEdit)dateEdit).Properties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCalendarTimeProperties(object dateEditItem)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemDateEdit)dateEditItem).CalendarTimeProperties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSpinEditProperties(object spinEdit)
        {
            return ((DevExpress.XtraEditors.SpinEdit)spinEdit).Properties;
        }

        /// <summary>
        /// Casts to DevExpress.XtraEditors.XtraForm, so a plain Windows Forms Form fails here.
        /// SuspendControlLayout accepts any Control for the same SuspendLayout call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendFormLayout(object form)
        {
            ((DevExpress.XtraEditors.XtraForm)form).SuspendLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetExpandCollapseItem(object ribbon)
        {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ExpandCollapseItem;
        }

        /// <summary>
        /// Sets one item's Id only. Nothing here compares it with the ribbon's MaxItemId set
        /// through SetMaxItemId, or with the ids of other items.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBarItemId(object barItem, int id)
        {
            ((DevExpress.XtraBars.BarItem)barItem).Id = id;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRibbonItems(object ribbon)
        {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).Items;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSearchEditItem(object ribbon)
        {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).SearchEditItem;
        }

        /// <summary>
        /// The runtime array must have BarItem or a derived class as its element type. Through
        /// array covariance a BarButtonItem[] passes, while an object[] holding the same items
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddBarItems(object barItems, object items)
        {
            ((DevExpress.XtraBars.BarItems)barItems).AddRange((DevExpress.XtraBars.BarItem[])items);
        }

        /// <summary>
        /// Location is in the parent's client coordinates. Point(12, 40) puts the control's
        /// top-left corner 12 pixels right of and 40 pixels below the parent's client origin.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, System.Drawing.Point location)
        {
            ((System.Windows.Forms.Control)control).Location = location;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMaxItemId(object ribbon, int maxItemId)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).MaxItemId = maxItemId;
        }

        /// <summary>
        /// name must be a string at runtime. A number or other object fails the cast rather than
        /// being turned into text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((System.Windows.Forms.Control)control).Name = (string)name;
        }

        /// <summary>
        /// DefaultBoolean has three states. True and False force the setting, while Default leaves
        /// it to the ribbon's own default. The next three setters follow the same rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowApplicationButton(object ribbon, DevExpress.Utils.DefaultBoolean value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowApplicationButton = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowDisplayOptionsMenuButton(object ribbon, DevExpress.Utils.DefaultBoolean value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowDisplayOptionsMenuButton = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowExpandCollapseButton(object ribbon, DevExpress.Utils.DefaultBoolean value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowExpandCollapseButton = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowMoreCommandsButton(object ribbon, DevExpress.Utils.DefaultBoolean value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowMoreCommandsButton = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowPageHeadersMode(object ribbon, DevExpress.XtraBars.Ribbon.ShowPageHeadersMode mode)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowPageHeadersMode = mode;
        }

        /// <summary>
        /// This setter and SetShowToolbarCustomizeItem take bool, not DefaultBoolean, so they have
        /// no "use default" state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowQatLocationSelector(object ribbon, bool value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowQatLocationSelector = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowToolbarCustomizeItem(object ribbon, bool value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).ShowToolbarCustomizeItem = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, System.Drawing.Size size)
        {
            ((System.Windows.Forms.Control)control).Size = size;
        }

        /// <summary>
        /// Returns the quick access toolbar. SetToolbarShowCustomizeItem casts this value to
        /// RibbonQuickAccessToolbar. Its ShowCustomizeItem is a separate property from the
        /// ribbon-level one set by SetShowToolbarCustomizeItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRibbonToolbar(object ribbon)
        {
            return ((DevExpress.XtraBars.Ribbon.RibbonControl)ribbon).Toolbar;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolbarShowCustomizeItem(object toolbar, bool value)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar)toolbar).ShowCustomizeItem = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRibbonPageName(object page, object name)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonPage)page).Name = (string)name;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRibbonPageText(object page, object text)
        {
            ((DevExpress.XtraBars.Ribbon.RibbonPage)page).Text = (string)text;
        }

        /// <summary>
        /// Returns the wizard's WizardAppearanceCollection. GetAeroWizardTitleAppearance,
        /// GetWizardPageAppearance and GetWizardPageTitleAppearance each take this collection and
        /// return one AppearanceObject from it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWizardAppearance(object wizard)
        {
            return ((DevExpress.XtraWizard.WizardControl)wizard).Appearance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAeroWizardTitleAppearance(object appearances)
        {
            return ((DevExpress.XtraWizard.WizardAppearanceCollection)appearances).AeroWizardTitle;
        }

        /// <summary>
        /// Pairs with SetUseFont on the same appearance's Options: the font is stored on the
        /// appearance, and the UseFont flag is set separately.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAppearanceFont(object appearance, object font)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).Font = (System.Drawing.Font)font;
        }

        /// <summary>
        /// Returns the Options of a general AppearanceObject. SetUseFont, SetUseBackColor,
        /// SetUseBorderColor and SetUseForeColor cast their argument to AppearanceOptions and flip
        /// one flag on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAppearanceOptions(object appearance)
        {
            return ((DevExpress.Utils.AppearanceObject)appearance).Options;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseFont(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseFont = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWizardPageAppearance(object appearances)
        {
            return ((DevExpress.XtraWizard.WizardAppearanceCollection)appearances).Page;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWizardPageTitleAppearance(object appearances)
        {
            return ((DevExpress.XtraWizard.WizardAppearanceCollection)appearances).PageTitle;
        }

        /// <summary>
        /// Returns the control's child collection. AddControl casts it back to
        /// Control.ControlCollection and adds one child.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            return ((System.Windows.Forms.Control)control).Controls;
        }

        /// <summary>
        /// A Windows Forms control has at most one parent. Adding a control that already sits in
        /// another collection therefore moves it rather than duplicating it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);
        }

        /// <summary>
        /// Setting Dock clears any Anchor setting. DockStyle.Fill makes the control take whatever
        /// client area is left after its docked siblings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlDock(object control, System.Windows.Forms.DockStyle dock)
        {
            ((System.Windows.Forms.Control)control).Dock = dock;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetWizardPages(object wizard)
        {
            return ((DevExpress.XtraWizard.WizardControl)wizard).Pages;
        }

        /// <summary>
        /// Same array rule as AddBarItems: the runtime array must have BaseWizardPage or a derived
        /// class, such as WizardPage, as its element type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddWizardPages(object pages, object items)
        {
            ((DevExpress.XtraWizard.WizardPageCollection)pages).AddRange((DevExpress.XtraWizard.BaseWizardPage[])items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetShowHeaderImage(object wizard, bool value)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).ShowHeaderImage = value;
        }

        /// <summary>
        /// Differs from SetControlSize only in casting to WizardControl, so it rejects every other
        /// control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWizardSize(object wizard, System.Drawing.Size size)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).Size = size;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((System.Windows.Forms.Control)control).Text = (string)text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseAcceptButton(object wizard, bool value)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).UseAcceptButton = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWizardStyle(object wizard, DevExpress.XtraWizard.WizardStyle style)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).WizardStyle = style;
        }

        /// <summary>
        /// Each call adds one more subscription, and nothing here removes any. Calling it twice
        /// with the same handler makes it run twice per page change. The delegate must be exactly a
        /// WizardPageChangedEventHandler; another delegate type with the same signature fails the
        /// cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSelectedPageChangedHandler(object wizard, object handler)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).SelectedPageChanged += (DevExpress.XtraWizard.WizardPageChangedEventHandler)handler;
        }

        /// <summary>
        /// Same subscription rule for SelectedPageChanging, with WizardPageChangingEventHandler as
        /// the required delegate type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddSelectedPageChangingHandler(object wizard, object handler)
        {
            ((DevExpress.XtraWizard.WizardControl)wizard).SelectedPageChanging += (DevExpress.XtraWizard.WizardPageChangingEventHandler)handler;
        }

        /// <summary>
        /// value is passed through without a cast, so its type is left to the editor, e.g. a
        /// DateTime for a DateEdit or a bool for a CheckEdit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEditValue(object edit, object value)
        {
            ((DevExpress.XtraEditors.BaseEdit)edit).EditValue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMenuManager(object edit, object menuManager)
        {
            ((DevExpress.XtraEditors.BaseEdit)edit).MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)menuManager;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRepositoryItemAppearance(object item)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItem)item).Appearance;
        }

        /// <summary>
        /// Casts to BaseRepositoryItemCheckEdit, the wider type. GetCheckBoxOptions and
        /// SetRadioGroupIndex require RepositoryItemCheckEdit itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCheckEditCaption(object item, object caption)
        {
            ((DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)item).Caption = (string)caption;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCheckBoxOptions(object item)
        {
            return ((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)item).CheckBoxOptions;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCheckBoxStyle(object options, DevExpress.XtraEditors.Controls.CheckBoxStyle style)
        {
            ((DevExpress.XtraEditors.CheckBoxOptions)options).Style = style;
        }

        /// <summary>
        /// Check editors whose properties share the same non-negative RadioGroupIndex form one
        /// group, in which checking one unchecks the others. Two options both given 0 are mutually
        /// exclusive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRadioGroupIndex(object item, int index)
        {
            ((DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit)item).RadioGroupIndex = index;
        }

        /// <summary>
        /// Tab order is compared only among controls with the same parent. Index 0 on a child of
        /// one panel does not clash with 0 on a child of another.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int index)
        {
            ((System.Windows.Forms.Control)control).TabIndex = index;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetEditTabStop(object edit, bool value)
        {
            ((DevExpress.XtraEditors.BaseEdit)edit).TabStop = value;
        }

        /// <summary>
        /// Returns the label's appearance. GetLabelAppearanceOptions is the Options getter that
        /// expects this value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLabelAppearance(object label)
        {
            return ((DevExpress.XtraEditors.LabelControl)label).Appearance;
        }

        /// <summary>
        /// Accepts only a LabelControlAppearanceObject, such as the value from GetLabelAppearance.
        /// A general AppearanceObject from another control throws InvalidCastException here,
        /// although GetAppearanceOptions takes it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLabelAppearanceOptions(object appearance)
        {
            return ((DevExpress.XtraEditors.LabelControlAppearanceObject)appearance).Options;
        }

        /// <summary>
        /// Same subscription rule as the wizard handlers: each call adds another subscription, and
        /// the delegate must be exactly System.EventHandler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddCheckedChangedHandler(object checkEdit, object handler)
        {
            ((DevExpress.XtraEditors.CheckEdit)checkEdit).CheckedChanged += (System.EventHandler)handler;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLabelAutoSizeMode(object label, DevExpress.XtraEditors.LabelAutoSizeMode mode)
        {
            ((DevExpress.XtraEditors.LabelControl)label).AutoSizeMode = mode;
        }

        /// <summary>
        /// view is cast to BaseView, so any view class derived from it passes. Adding the view to
        /// the grid's ViewCollection is a separate step through GetGridViewCollection and
        /// AddGridViews.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGridMainView(object grid, object view)
        {
            ((DevExpress.XtraGrid.GridControl)grid).MainView = (DevExpress.XtraGrid.Views.Base.BaseView)view;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGridViewCollection(object grid)
        {
            return ((DevExpress.XtraGrid.GridControl)grid).ViewCollection;
        }

        /// <summary>
        /// Same array rule as AddBarItems, with BaseView as the element type; a GridView[] passes
        /// through covariance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddGridViews(object viewCollection, object views)
        {
            ((DevExpress.XtraGrid.Repository.ViewRepositoryCollection)viewCollection).AddRange((DevExpress.XtraGrid.Views.Base.BaseView[])views);
        }

        /// <summary>
        /// Returns the GridView's appearance collection. Each getter below that casts to
        /// GridViewAppearances takes this value and returns the AppearanceObject for one part of
        /// the grid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGridViewAppearance(object view)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridView)view).Appearance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetColumnFilterButtonAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).ColumnFilterButton;
        }

        /// <summary>
        /// The three-argument Color.FromArgb sets alpha to 255, so the color is opaque. Each
        /// component must lie in 0 to 255, or ArgumentException is thrown. For example,
        /// ColorFromRgb(255, 128, 0) is valid, while ColorFromRgb(256, 0, 0) throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color ColorFromRgb(int red, int green, int blue)
        {
            return System.Drawing.Color.FromArgb(red, green, blue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object appearance, System.Drawing.Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BackColor = color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBorderColor(object appearance, System.Drawing.Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BorderColor = color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object appearance, System.Drawing.Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).ForeColor = color;
        }

        /// <summary>
        /// These Use flags match SetBackColor, SetBorderColor and SetForeColor. Each flag is set by
        /// its own call on the Options object, apart from the color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseBackColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseBackColor = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseBorderColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseBorderColor = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseForeColor(object options, bool value)
        {
            ((DevExpress.Utils.AppearanceOptions)options).UseForeColor = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetColumnFilterButtonActiveAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).ColumnFilterButtonActive;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEmptyAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).Empty;
        }

        /// <summary>
        /// Returns a named Color in the form that SetBackColor, SetBorderColor, SetForeColor and
        /// SetBackColor2 take.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhite()
        {
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// BackColor2 is the second color of a gradient fill, drawn together with BackColor on the
        /// same appearance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor2(object appearance, System.Drawing.Color color)
        {
            ((DevExpress.Utils.AppearanceObject)appearance).BackColor2 = color;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEvenRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).EvenRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetBlack()
        {
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// This getter and GetFilterPanelAppearance cast to ColumnViewAppearances rather than
        /// GridViewAppearances. They accept the appearances of any column-based view, including the
        /// GridView collection from GetGridViewAppearance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilterCloseButtonAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Base.ColumnViewAppearances)appearances).FilterCloseButton;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilterPanelAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Base.ColumnViewAppearances)appearances).FilterPanel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFixedLineAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).FixedLine;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFocusedCellAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).FocusedCell;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFocusedRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).FocusedRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFooterPanelAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).FooterPanel;
        }

        /// <summary>
        /// SystemColors.ActiveCaptionText follows the Windows color scheme. Unlike GetWhite and
        /// GetBlack, the returned Color can differ between machines and after a theme change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetActiveCaptionTextColor()
        {
            return System.Drawing.SystemColors.ActiveCaptionText;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroupButtonAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).GroupButton;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroupFooterAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).GroupFooter;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroupPanelAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).GroupPanel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroupRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).GroupRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHeaderPanelAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).HeaderPanel;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHideSelectionRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).HideSelectionRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetHorzLineAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).HorzLine;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetOddRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).OddRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetPreviewAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).Preview;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRowAppearance(object appearances)
        {
            return ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).Row;
        }
    }
}
