/*
 * Static forwarders take untyped object arguments, cast them to Form, Control or
 * ISupportInitialize, and call the matching WinForms member to attach a Load handler or finish
 * initialization and layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class AdvancedLookupForm : Form
    {
        /// <summary>
        /// Both arguments are cast directly, so a handler that is not an EventHandler throws
        /// InvalidCastException and nothing is subscribed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachLoadHandler(object form, object handler) => ((Form)form).Load += (EventHandler)handler;

        /// <summary>
        /// With performLayout true, pending layout runs as suspension lifts; with false, layout is
        /// only re-enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

        /// <summary>
        /// ISupportInitialize pairs EndInit with an earlier BeginInit on the same component.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object component) => ((ISupportInitialize)component).EndInit();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control) => ((Control)control).PerformLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutPerformingLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);
    }
}
