/*
 * Static forwarders that each cast an object argument to a WinForms or DevExpress type and then
 * run one member on it: setting a property, adding an event handler, or calling a layout or
 * initialization method. Each forwarder has NoInlining, so it stays a separate call and is not
 * merged into its caller. A wrong argument type throws InvalidCastException at the cast. A null
 * target passes the cast but fails on the member access. Layout and initialization calls come in
 * pairs: suspend and resume, begin and end.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class CreateJob : Form
    {
        /// <summary>
        /// Casts to IDisposable, so any disposable object is accepted, not only controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeTarget(object target) => ((IDisposable)target).Dispose();

        /// <summary>
        /// Routes through DisposeForm, because a static method cannot call base.Dispose on another
        /// instance directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormDisposing(object target, bool disposing) => ((CreateJob)target).DisposeForm(disposing);

        /// <summary>
        /// Calls Form's Dispose(bool) directly, so any Dispose override declared on CreateJob
        /// itself does not run on this path.
        /// </summary>
        private void DisposeForm(bool disposing) => base.Dispose(disposing);

        /// <summary>
        /// Pair with EndInitComponent on the same target. Components that implement
        /// ISupportInitialize delay dependent work until EndInit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BeginInitComponent(object target) => ((ISupportInitialize)target).BeginInit();

        /// <summary>
        /// Same body as SuspendChildLayout. Every suspend needs a matching resume, or layout stays
        /// blocked for that control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object target) => ((Control)target).SuspendLayout();

        /// <summary>
        /// Returns the editor's repository properties as object, so the caller must cast the result
        /// back before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEditProperties(object target) => ((TextEdit)target).Properties;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendChildLayout(object target) => ((Control)target).SuspendLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object target) => ((Control)target).Controls;

        /// <summary>
        /// The collection argument is expected to come from GetControls or GetFormControls. Adding
        /// a control sets its parent to the collection's owner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object collection, object control) => ((Control.ControlCollection)collection).Add((Control)control);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLocation(object target, Point location) => ((Control)target).Location = location;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object target, object name) => ((Control)target).Name = (string)name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSize(object target, Size size) => ((Control)target).Size = size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object target, int tabIndex) => ((Control)target).TabIndex = tabIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddPaintHandler(object target, object handler) => ((Control)target).Paint += (PaintEventHandler)handler;

        /// <summary>
        /// Adds to the handler list rather than replacing it, so calling this twice with the same
        /// delegate makes it run twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object target, object handler) => ((Control)target).Click += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoSize(object target, bool autoSize) => ((Control)target).AutoSize = autoSize;

        /// <summary>
        /// Casts to RadioButton, not to Control, so other control types fail here even though
        /// TabStop is defined on Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioTabStop(object target, bool tabStop) => ((RadioButton)target).TabStop = tabStop;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object target, bool value) => ((ButtonBase)target).UseVisualStyleBackColor = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCheckedChangedHandler(object target, object handler) => ((RadioButton)target).CheckedChanged += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioChecked(object target, bool isChecked) => ((RadioButton)target).Checked = isChecked;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddEditValueChangedHandler(object target, object handler) => ((BaseEdit)target).EditValueChanged += (EventHandler)handler;

        /// <summary>
        /// Casts to DevExpress BaseButton, so a standard WinForms Button fails this cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogResult(object target, DialogResult result) => ((BaseButton)target).DialogResult = result;

        /// <summary>
        /// Setting CheckState also updates Checked: Indeterminate and Checked both give true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCheckState(object target, CheckState state) => ((CheckBox)target).CheckState = state;

        /// <summary>
        /// The button must implement IButtonControl, or the cast fails. The form then clicks it
        /// when Enter is pressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAcceptButton(object target, object button) => ((Form)target).AcceptButton = (IButtonControl)button;

        /// <summary>
        /// The form compares these design-time dimensions with the current ones to compute a scale
        /// factor under the chosen AutoScaleMode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object target, SizeF dimensions) => ((ContainerControl)target).AutoScaleDimensions = dimensions;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object target, AutoScaleMode mode) => ((ContainerControl)target).AutoScaleMode = mode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancelButton(object target, object button) => ((Form)target).CancelButton = (IButtonControl)button;

        /// <summary>
        /// Sizes the area inside the borders and title bar, unlike SetSize, which sets the outer
        /// bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object target, Size size) => ((Form)target).ClientSize = size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFormControls(object target) => ((Control)target).Controls;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object target, FormBorderStyle style) => ((Form)target).FormBorderStyle = style;

        /// <summary>
        /// Same body as SetControlName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AssignControlName(object target, object name) => ((Control)target).Name = (string)name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowIcon(object target, bool showIcon) => ((Form)target).ShowIcon = showIcon;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object target, object handler) => ((Form)target).Load += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndInitComponent(object target) => ((ISupportInitialize)target).EndInit();

        /// <summary>
        /// Passing false skips the immediate layout pass, so a later PerformControlLayout call is
        /// what applies pending changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object target, bool performLayout) => ((Control)target).ResumeLayout(performLayout);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object target) => ((Control)target).PerformLayout();

        /// <summary>
        /// Same body as ResumeControlLayout, and it completes a SuspendChildLayout call on the same
        /// control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeChildLayout(object target, bool performLayout) => ((Control)target).ResumeLayout(performLayout);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformChildLayout(object target) => ((Control)target).PerformLayout();
    }
}
