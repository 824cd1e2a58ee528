/*
 * Sets up the quote detail grid's columns, opens a PDF preview, and provides static helpers for
 * file names and images stored as base64 text. The grid columns bind by field name to the quote
 * table behind detailsGridView. The preview handler passes true to ExportQuotePdf.
 * MakeValidFileName swaps characters that Windows forbids in file names for underscores.
 * GetImageFromString decodes base64 text into a Bitmap, and FixBase64ForImage strips line breaks
 * and spaces from that text first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit;
using CYLERIA.Shared.Data.Helpers;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting
        : XtraForm
    {
        /// <summary>
        /// Each column binds by FieldName, so these names must match the columns of quoteTable
        /// bound to detailsGridView ("ID" holds the quantity, "Bitmap" the discount, "Edit.." the
        /// line total).
        /// </summary>
        private void BuildGridColumns()
        {
            GridColumn colEditTypePhoto = new GridColumn();
            colEditTypePhoto.FieldName = "Name";
            colEditTypePhoto.Caption = "Product";
            colEditTypePhoto.Visible = true;
            detailsGridView.Columns.Add(colEditTypePhoto);

            GridColumn colWidth = new GridColumn();
            colWidth.FieldName = "ID";
            colWidth.Caption = "Quantity";
            colWidth.Visible = true;
            detailsGridView.Columns.Add(colWidth);

            GridColumn colHeight = new GridColumn();
            colHeight.FieldName = "Cost";
            colHeight.Caption = "Cost";
            colHeight.Visible = true;
            detailsGridView.Columns.Add(colHeight);

            GridColumn colResolution = new GridColumn();
            colResolution.FieldName = "Price";
            colResolution.Caption = "Price";
            colResolution.Visible = true;
            detailsGridView.Columns.Add(colResolution);

            GridColumn colWatermark = new GridColumn();
            colWatermark.FieldName = "Bitmap";
            colWatermark.Caption = "Discount";
            colWatermark.Visible = true;
            detailsGridView.Columns.Add(colWatermark);

            GridColumn colResize = new GridColumn();
            colResize.FieldName = "Edit..";
            colResize.Caption = "Total";
            colResize.Visible = true;
            detailsGridView.Columns.Add(colResize);

            GridColumn colAspectRatio = new GridColumn();
            colAspectRatio.FieldName = "Select";
            colAspectRatio.Caption = "Select";
            colAspectRatio.Visible = true;
            detailsGridView.Columns.Add(colAspectRatio);
        }

        private void OnPreviewClick(object sender, EventArgs e)
        {
            // Preview: the PDF is exported and opened.
            ExportQuotePdf(true);
        }

        public static string MakeValidFileName(string name)
        {
            // The forbidden characters are escaped so that any of them with special meaning in a
            // regex, such as ] or \, count as plain characters inside the [...] set.
            string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            // One alternative matches a run of dots at the very end, plus any forbidden characters
            // before them; the other matches any run of forbidden characters. Each match becomes a
            // single "_", so "a//b:c." turns into "a_b_c_".
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return System.Text.RegularExpressions.Regex.Replace(name, invalidRegStr, "_");
        }

        public static Image GetImageFromString(string ImageText)
        {
            // Empty input gives back null instead of an image, so callers must allow for a missing
            // picture.
            if (ImageText.IsEmpty())
            {
                return null;
            }
            else
            {
                // GDI+ needs the source stream to stay open for as long as the loaded image is
                // used. Copying it into a new Bitmap frees it from the MemoryStream. Text that is
                // not valid base64 makes Convert throw a FormatException.
                return new Bitmap(Image.FromStream(new MemoryStream(Convert.FromBase64String(ImageText))) as Bitmap);
            }
        }

        public static string FixBase64ForImage(string Image)
        {
            StringBuilder sbText = new StringBuilder(Image, Image.Length);
            // Only the two-character CRLF pair is removed, so a lone \n or \r is kept. For
            // example, "QUJD\r\nRE VG" becomes "QUJDREVG".
            sbText.Replace("\r\n", string.Empty);
            sbText.Replace(" ", string.Empty);
            return sbText.ToString();
        }
    }
}
