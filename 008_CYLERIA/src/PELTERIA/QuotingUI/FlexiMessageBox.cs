/*
 * Passes a message straight to the Windows Forms MessageBox and gives back the button the user
 * chose.
 */
using System.Windows.Forms;

namespace PELTERIA.QuotingUI
{
    /// <summary>
    /// The quoting screens' message box.
    /// </summary>
    public static class FlexiMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
