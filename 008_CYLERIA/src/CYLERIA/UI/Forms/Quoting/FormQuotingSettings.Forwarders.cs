/*
 * Adapts the settings form's calls to typed APIs: most helpers take loosely typed object arguments
 * and cast them to the control, settings or string type they need, so a wrong argument throws
 * InvalidCastException inside the helper. The helpers cover looking up text, turning images to and
 * from strings, writing fonts, sizes and ARGB colors into a QuotingSettingsObject, applying colors
 * and fonts to controls, and showing messages or closing the dialog. All of them are static except
 * qsiList, the one member that reads the form's state, through quotingSettings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CYLERIA.Utils.Quoting;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuotingSettings : XtraForm
    {
        /// <summary>
        /// The helpers the form calls that FormQuoting does not hold (its others come from there), in
        /// the same style: object in, cast at the point of use.
        /// </summary>
        internal static object LookupString(int id)
        {
            // Returned as object, so callers cast it to string; with the shown string table, id 7
            // comes back as "S7".
            return Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }

        internal static bool IsEmptyString(object value)
        {
            // A null value gives true; a value that is not a string throws InvalidCastException
            // before the test.
            return string.IsNullOrEmpty((string)value);
        }

        internal static object DecodeImage(object data)
        {
            return GetImageFromString((string)data);
        }

        internal static void SetPictureImage(object pictureEdit, object image)
        {
            ((PictureEdit)pictureEdit).Image = (Image)image;
        }

        internal static string ConvertImageToBase64(Image image)
        {
            return ImageToBase64(image);
        }

        internal static void SetSpinValue(object spinEdit, decimal value)
        {
            ((SpinEdit)spinEdit).Value = value;
        }

        internal static void SetDocumentFont(object settings, object font)
        {
            ((QuotingSettingsObject)settings).DocumentFont = (string)font;
        }

        internal static void SetHeaderFont(object settings, object font)
        {
            ((QuotingSettingsObject)settings).HeaderFont = (string)font;
        }

        internal static void SetCompanyHeaderFont(object settings, object font)
        {
            ((QuotingSettingsObject)settings).CompanyHeaderFont = (string)font;
        }

        internal static void SetDocumentFontSize(object settings, float size)
        {
            ((QuotingSettingsObject)settings).DocumentFontSize = size;
        }

        internal static void SetHeaderFontSize(object settings, float size)
        {
            ((QuotingSettingsObject)settings).HeaderFontSize = size;
        }

        internal static void SetCompanyHeaderFontSize(object settings, float size)
        {
            ((QuotingSettingsObject)settings).CompanyHeaderFontSize = size;
        }

        /// <summary>
        /// Colors are stored as ARGB ints, so the settings keep alpha as well as red, green and
        /// blue.
        /// </summary>
        internal static void SetHeaderBackgroundColor(object settings, int argb)
        {
            ((QuotingSettingsObject)settings).HeaderBackgroundColor = argb;
        }

        internal static void SetHeaderForegroundColor(object settings, int argb)
        {
            ((QuotingSettingsObject)settings).HeaderForegroundColor = argb;
        }

        internal static Color GetGreenColor()
        {
            return Color.Green;
        }

        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        internal static Color ToColor(int argb)
        {
            // Turns a stored ARGB int back into a Color; for example, -16744448 (0xFF008000) gives
            // the same ARGB as Color.Green.
            return Color.FromArgb(argb);
        }

        internal static void SetControlBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static void SetControlForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        internal static void SetControlFont(object control, Font font)
        {
            ((Control)control).Font = font;
        }

        internal static bool IsFontBold(object fontProperties)
        {
            return ((FontProperties)fontProperties).IsBold;
        }

        internal static bool IsFontItalic(object fontProperties)
        {
            return ((FontProperties)fontProperties).IsItalic;
        }

        internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Blocks until the user closes the box, then gives back the button they chose; text
            // and caption must be strings or null.
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it, and ShowDialog returns
        /// this value to the opener.
        /// </summary>
        internal static void SetFormDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// The saved templates that GetSetting looks a name up in.
        /// </summary>
        private List<QuotingSettingsObject> qsiList
        {
            // Null when quotingSettings is null, so a name lookup over this list must handle null
            // as well as an empty list.
            get { return quotingSettings?.TemplateList; }
        }
    }
}
