/*
 * Static helpers that take untyped object arguments, cast each to the Windows Forms type that owns
 * the target member, and make one property assignment, event subscription or layout call. A wrong
 * argument type throws InvalidCastException at the cast, and a null argument passes the cast but
 * throws when its member is used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class OppPicker : Form
    {
        internal static void SetAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl)control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        internal static void SetFormClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        internal static object GetControls(object control)
        {
            // Returns the control's live child collection typed as object, so callers must cast it
            // back to add children.
            return ((Control)control).Controls;
        }

        /// <summary>
        /// A null name passes the string cast, but any non-string object throws.
        /// </summary>
        internal static void SetControlName2(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static void AddLoadHandler(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// With true, layout suspended on this control runs at once, and with false it waits for
        /// the next layout pass.
        /// </summary>
        internal static void ResumeSilentLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        /// <summary>
        /// The component must implement ISupportInitialize, as PictureBox and NumericUpDown do.
        /// </summary>
        internal static void EndControlInit(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        internal static void RunControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Makes the same ResumeLayout call as ResumeSilentLayout.
        /// </summary>
        internal static void ResumeContainerLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }
    }
}
