/*
 * Wraps single property writes, property reads and event subscriptions on WinForms and DevExpress
 * objects in static methods that take loosely typed object arguments and cast them to a concrete
 * type before acting. Each method does one cast and one member access. Passing an object of the
 * wrong type throws InvalidCastException, and passing null as the target object throws
 * NullReferenceException when the member is touched. Getters return the underlying live objects,
 * such as appearance, format info or mask settings, so callers can hand them back to the matching
 * setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace QBImportTable
{
  /// <summary>This form lets the users edit individual inputted customers</summary>
  public partial class EditCustomerForm : XtraForm
  {
    /// <summary>
    /// The handler must be an EventHandler delegate; a null handler casts through, and adding null
    /// with += changes nothing.
    /// </summary>
    internal static void AddControlClickHandler(object control, object handler) => ((Control)control).Click += (EventHandler)handler;

    internal static void SetRepositoryItemReadOnly(object item, bool value) => ((RepositoryItem)item).ReadOnly = value;

    internal static void SetControlToolTip(object control, object toolTip) => ((BaseControl)control).ToolTip = (string)toolTip;

    internal static object GetButtonEditButtons(object item) => ((RepositoryItemButtonEdit)item).Buttons;

    /// <summary>
    /// The items argument must be an actual EditorButton[] array; a list or an array of another
    /// element type fails the cast.
    /// </summary>
    internal static void AddEditorButtons(object buttons, object items) => ((EditorButtonCollection)buttons).AddRange((EditorButton[])items);

    internal static object GetRepositoryItemDisplayFormat(object item) => ((RepositoryItem)item).DisplayFormat;

    internal static void SetFormatInfoFormatString(object formatInfo, object formatString) => ((FormatInfo)formatInfo).FormatString = (string)formatString;

    internal static void SetFormatInfoFormatType(object formatInfo, FormatType formatType) => ((FormatInfo)formatInfo).FormatType = formatType;

    internal static object GetRepositoryItemEditFormat(object item) => ((RepositoryItem)item).EditFormat;

    internal static object GetMaskSettings(object item) => ((RepositoryItemTextEdit)item).MaskSettings;

    /// <summary>
    /// Only settings typed as MaskSettings&lt;MaskType&gt; are accepted; the key is cast to string,
    /// and the value is passed to Set unconverted.
    /// </summary>
    internal static void SetMaskSettingsValue(object maskSettings, object key, object value) => ((MaskSettings<MaskType>)maskSettings).Set((string)key, value);

    internal static void SetUseMaskAsDisplayFormat(object item, bool value) => ((RepositoryItemTextEdit)item).UseMaskAsDisplayFormat = value;

    internal static void SetCheckEditCaption(object item, object caption) => ((BaseRepositoryItemCheckEdit)item).Caption = (string)caption;

    internal static object GetStyleControlAppearance(object control) => ((BaseStyleControl)control).Appearance;

    internal static Color TransparentColor()
    {
      return Color.Transparent;
    }

    internal static void SetAppearanceBackColor(object appearance, Color color) => ((AppearanceObject)appearance).BackColor = color;

    internal static object GetAppearanceOptions(object appearance) => ((AppearanceObject)appearance).Options;

    internal static void SetUseBackColor(object options, bool value) => ((AppearanceOptions)options).UseBackColor = value;

    internal static object GetFormAppearance(object form) => ((XtraForm)form).Appearance;

    internal static Color ControlBackgroundColor()
    {
      return SystemColors.Control;
    }

    internal static void SetAutoScaleDimensions(object control, SizeF size) => ((ContainerControl)control).AutoScaleDimensions = size;

    internal static void SetAutoScaleMode(object control, AutoScaleMode mode) => ((ContainerControl)control).AutoScaleMode = mode;

    internal static void SetClientSize(object form, Size size) => ((Form)form).ClientSize = size;

    /// <summary>
    /// Returns the control's live child collection, so controls added through it become children of
    /// that control.
    /// </summary>
    internal static object GetControls2(object control) => ((Control)control).Controls;

    internal static void SetFormBorderStyle(object form, FormBorderStyle style) => ((Form)form).FormBorderStyle = style;

    internal static object GetIconOptions(object form) => ((XtraForm)form).IconOptions;

    internal static void SetShowIcon(object iconOptions, bool value) => ((FormIconOptions)iconOptions).ShowIcon = value;

    internal static void SetMaximizeBox(object form, bool value) => ((Form)form).MaximizeBox = value;

    internal static void SetControlName2(object control, object name) => ((Control)control).Name = (string)name;

    internal static void SetStartPosition(object form, FormStartPosition position) => ((Form)form).StartPosition = position;

    internal static void AddFormLoadHandler(object form, object handler) => ((Form)form).Load += (EventHandler)handler;

    /// <summary>
    /// Calls EndInit through ISupportInitialize, so the component must implement that interface or
    /// the cast throws.
    /// </summary>
    internal static void FinishInitialization(object component) => ((ISupportInitialize)component).EndInit();

    /// <summary>
    /// With performLayout true, pending layout requests run at once; with false, they wait for a
    /// later layout pass, such as one started by RefreshControlLayout.
    /// </summary>
    internal static void ResumeControlLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

    internal static void RefreshControlLayout(object control) => ((Control)control).PerformLayout();

    /// <summary>
    /// Unlike ResumeControlLayout, this cast requires an XtraForm, so a plain Form or any other
    /// control is rejected even though every Control has ResumeLayout.
    /// </summary>
    internal static void ResumeFormLayout(object form, bool performLayout) => ((XtraForm)form).ResumeLayout(performLayout);
  }
}
