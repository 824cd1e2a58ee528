using System;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class SetMapping : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Handles the Click event of the btn_Close control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void btn_Close_Click(object sender, EventArgs e)
        {
            // The mapping is stored before the form closes, so the user's edits are saved while
            // the form and its state are still available.
            this.StoreNormalizedMap();
            CloseForm(this);
        }


        /// <summary>
        /// Handles the Click event of the btn_ResetToDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void btn_ResetToDefault_Click(object sender, EventArgs e)
        {
            // Only the default mapping is loaded here; nothing is stored until the dialog is
            // closed.
            this.LoadDefaultMap();
        }
    }
}
