/*
 * Loads quoting settings from a QuotingConfigManager into the form's editors, lets the user pick a
 * logo image, and on save builds a new settings object, carries the loaded template list across
 * and passes it to SaveQuotingConfig. LoadSettings fills the quotingSettings field, which
 * SaveSettings and BindTemplateList read, so it must run before either of them. ApplySettings
 * writes defaults back into the loaded object when tax rows, the quote number or any of the three
 * fonts are missing, so what the form shows can differ from what was read. Static helpers turn
 * logo images into base64 text and back.
 */
using System;
using DialogResult = System.Windows.Forms.DialogResult;
using FontStyle = System.Drawing.FontStyle;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using CYLERIA.Utils.Quoting;
using static CYLERIA.UI.Forms.Quoting.FormQuoting;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuotingSettings : XtraForm
    {
        /// <summary>
        /// Set by LoadSettings, which replaces a null result from the manager with a new object; it
        /// is null before that handler has run.
        /// </summary>
        private QuotingSettingsObject quotingSettings;
        private System.ComponentModel.IContainer components;
        private LabelControl infoLabel;
        private SimpleButton browseLogoButton;
        private PictureEdit logoPicture;
        private SimpleButton saveButton;
        private SimpleButton closeButton;
        private LabelControl descriptionLabel;
        private MemoEdit companyAddressMemo;
        private MemoEdit currenciesMemo;
        private LabelControl headerLabel;
        private XtraTabControl mainTabs;
        private XtraTabPage generalTab;
        private XtraTabPage taxTab;
        private GridControl taxGrid;
        private GridView taxGridView;
        private SimpleButton addTaxButton;
        private SimpleButton removeTaxButton;
        private TextEdit salesTaxNumberEdit;
        private LabelControl titleLabel;
        private MemoEdit disclaimerMemo;
        private LabelControl addressLabel;
        private TextEdit suffixEdit;
        private TextEdit prefixEdit;
        private LabelControl emailLabel;
        private LabelControl marginLabel;
        private SpinEdit minDigitsSpin;
        private LabelControl currencyLabel;
        private MemoEdit emailBodyMemo;
        private LabelControl footnoteLabel;
        private XtraTabPage fontTab;
        private TextBox documentFontBox;
        private Button headerFontButton;
        private TextBox headerFontBox;
        private Button documentFontButton;
        private Button foreColorButton;
        private TextBox headerForeColorBox;
        private Button backColorButton;
        private TextBox headerBackColorBox;
        private SpinEdit quoteNumberSpin;
        private LabelControl pageSizeLabel;
        private TextBox companyHeaderFontBox;
        private Button companyHeaderFontButton;
        private ComboBoxEdit templateCombo;
        private LabelControl templateLabel;
        private SimpleButton saveTemplateButton;
        private SimpleButton deleteTemplateButton;

        public FormQuotingSettings()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Returns null when IsEmptyString reports the text as empty. Otherwise it strips the text
        /// with FixBase64ForImage, decodes the base64 and copies the decoded image into a new
        /// Bitmap. Text that is still not valid base64 makes Convert.FromBase64String throw
        /// FormatException.
        /// </summary>
        public static Image GetImageFromString(string ImageText)
        {
            if (IsEmptyString(ImageText))
            {
                return null;
            }
            return new Bitmap(Image.FromStream(new MemoryStream(Convert.FromBase64String(FixBase64ForImage(ImageText)))));
        }

        /// <summary>
        /// Removes only CRLF pairs and spaces, so a lone CR or LF or a tab stays in the text. For
        /// example, "QUJD\r\nRA== " becomes "QUJDRA==". A null argument throws
        /// NullReferenceException, because Image.Length is read to size the builder.
        /// </summary>
        public static string FixBase64ForImage(string Image)
        {
            var sbText = new StringBuilder(Image, Image.Length);
            sbText.Replace("\r\n", string.Empty);
            sbText.Replace(" ", string.Empty);
            return sbText.ToString();
        }

        /// <summary>
        /// Load handler. Any exception from loading, applying, column setup or template binding is
        /// shown in a message box, and CloseForm is then called on this form.
        /// </summary>
        private void LoadSettings(object sender, EventArgs e)
        {
            try
            {
                var manager = new QuotingConfigManager();
                quotingSettings = manager.LoadConfig();

                if (quotingSettings == null)
                {
                    quotingSettings = new QuotingSettingsObject();
                }

                ApplySettings(quotingSettings);

                // Columns are added, not replaced, so a second call would add a second set. The
                // tax data source was already bound by ApplySettings.
                SetupTaxGridColumns();
                BindTemplateList();
            }
            catch (Exception ex)
            {
                ShowMessage(GetExceptionMessage(ex), Resources.MessageCaptions.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                CloseForm(this);
            }
        }

        /// <summary>
        /// Mutates x before showing it. An empty TaxSettings list gets one default TaxSettings row,
        /// so the grid shows at least one row.
        /// </summary>
        private void ApplySettings(QuotingSettingsObject x)
        {
            if (x.TaxSettings.Count == 0)
            {
                x.TaxSettings.Add(new TaxSettings());
            }

            // The logo picture is set only when stored logo data exists. Otherwise it keeps
            // whatever image it already holds.
            if (!IsEmptyString(GetLogoData(x)))
            {
                SetPictureImage(logoPicture, DecodeImage(GetLogoData(x)));
            }

            SetControlText(companyAddressMemo, GetCompanyAddress(x));
            SetControlText(currenciesMemo, GetCurrencies(x));
            SetControlText(salesTaxNumberEdit, GetSalesTaxNumber(x));
            SetControlText(disclaimerMemo, GetDisclaimer(x));
            SetControlText(prefixEdit, GetSettingsPrefix(x));
            SetControlText(suffixEdit, GetSettingsSuffix(x));
            SetSpinValue(minDigitsSpin, ToDecimal(GetMinDigits(x)));
            SetControlText(emailBodyMemo, GetEmailBody(x));

            // A missing quote number is replaced in x by LookupString(5162), and that value is
            // then parsed into the spin editor below.
            if (IsEmptyString(GetQuoteNumber(x)))
            {
                SetQuoteNumber(x, LookupString(5162));
            }

            SetSpinValue(quoteNumberSpin, ParseDecimal(GetQuoteNumber(x)));

            // If any one of the three font names is missing, all three names are reset together
            // with all three sizes (9 points) and both header colours. A partly stored font set,
            // including the names that were present, is discarded.
            if (IsEmptyString(GetDocumentFont(x)) || IsEmptyString(GetHeaderFont(x)) || IsEmptyString(GetCompanyHeaderFont(x)))
            {
                SetDocumentFont(x, LookupString(5168));
                SetHeaderFont(x, LookupString(5168));
                SetCompanyHeaderFont(x, LookupString(5168));
                SetDocumentFontSize(x, 9f);
                SetHeaderFontSize(x, 9f);
                SetCompanyHeaderFontSize(x, 9f);
                SetHeaderBackgroundColor(x, GetGreenColor().ToArgb());
                SetHeaderForegroundColor(x, GetWhiteColor().ToArgb());
            }

            SetControlBackColor(headerBackColorBox, ToColor(GetHeaderBackgroundColor(x)));
            SetControlForeColor(headerForeColorBox, ToColor(GetHeaderForegroundColor(x)));

            // Each font's style starts as Regular and ORs in Bold and Italic from its properties.
            // For example, bold and italic both set give Bold | Italic, value 1 | 2 = 3.
            var f = FontStyle.Regular;

            if (IsFontBold(GetDocumentFontProperties(x)))
            {
                f |= FontStyle.Bold;
            }

            if (IsFontItalic(GetDocumentFontProperties(x)))
            {
                f |= FontStyle.Italic;
            }

            SetControlFont(documentFontBox, new Font((string) GetDocumentFont(x), GetDocumentFontSize(x), f));

            // f is reset before each font, so one font's style never carries over to the next.
            f = FontStyle.Regular;

            if (IsFontBold(GetHeaderFontProperties(x)))
            {
                f |= FontStyle.Bold;
            }

            if (IsFontItalic(GetHeaderFontProperties(x)))
            {
                f |= FontStyle.Italic;
            }

            SetControlFont(headerFontBox, new Font((string) GetHeaderFont(x), GetHeaderFontSize(x), f));

            f = FontStyle.Regular;

            if (IsFontBold(GetCompanyHeaderFontProperties(x)))
            {
                f |= FontStyle.Bold;
            }

            if (IsFontItalic(GetCompanyHeaderFontProperties(x)))
            {
                f |= FontStyle.Italic;
            }

            SetControlFont(companyHeaderFontBox, new Font((string) GetCompanyHeaderFont(x), GetCompanyHeaderFontSize(x), f));

            // Bound last, after the possible default row was added to TaxSettings above.
            BindTaxSettings(x);
        }

        /// <summary>
        /// Only .jpg files are offered. The chosen image is shown in the logo picture, but nothing
        /// here writes it into quotingSettings.
        /// </summary>
        private void BrowseLogoImage(object sender, EventArgs e)
        {
            Image image = null;
            var open = new OpenFileDialog();
            try
            {
                open.Filter = @"JPG Images(*.jpg)|*.jpg";
                if (open.ShowDialog() == DialogResult.OK)
                {
                    image = Image.FromFile(open.FileName);
                    SetPictureImage(logoPicture, image);
                }
            }
            finally
            {
                open?.Dispose();
            }
        }

        /// <summary>
        /// Encodes the image as PNG whatever its source format and returns base64 text that
        /// GetImageFromString can read back. A null image gives an empty string.
        /// </summary>
        public static string ImageToBase64(Image image)
        {
            MemoryStream ms = null;
            try
            {
                if (image == null) return "";
                ms = new MemoryStream();
                image.Save(ms, ImageFormat.Png);
                var imageBytes = ms.ToArray();
                var imageBase64String = Convert.ToBase64String(imageBytes);
                return imageBase64String;
            }
            finally
            {
                ms?.Dispose();
            }
        }

        /// <summary>
        /// Settings come from the controls through CollectSettings. The template list is copied
        /// from the loaded quotingSettings, so the templates present since LoadSettings are saved
        /// with it.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e)
        {
            var manager = new QuotingConfigManager();
            var x = CollectSettings();

            x.TemplateList = quotingSettings.TemplateList;

            SaveQuotingConfig(manager, x);

            // Runs only after SaveQuotingConfig returns. An exception there leaves the handler
            // before the dialog result is set.
            SetFormDialogResult(this, DialogResult.OK);
        }

        /// <summary>
        /// Clears and refills the combo from quotingSettings.TemplateList. When that list is null,
        /// ToArray is skipped and AddRange receives null.
        /// </summary>
        private void BindTemplateList()
        {
            templateCombo.Properties.Items.Clear();
            var items = templateCombo.Properties.Items;
            items.AddRange(quotingSettings.TemplateList?.ToArray());
        }

        /// <summary>
        /// Clearing DataSource first makes the next assignment a change even when the same list
        /// object is passed again.
        /// </summary>
        private void BindTaxSettings(QuotingSettingsObject settings)
        {
            taxGrid.DataSource = null;
            taxGrid.DataSource = settings.TaxSettings;
        }

        /// <summary>
        /// Adds three visible columns whose captions and field names come from LookupString. The
        /// third column uses one key for both its caption and its field name.
        /// </summary>
        private void SetupTaxGridColumns()
        {
            var gridColumn = new GridColumn()
            {
                Caption = (string) LookupString(264), FieldName = (string) LookupString(284), Visible = true
            };
            taxGridView.Columns.Add(gridColumn);

            var gridColumn1 = new GridColumn()
            {
                Caption = (string) LookupString(296), FieldName = (string) LookupString(318), Visible = true
            };
            taxGridView.Columns.Add(gridColumn1);

            var gridColumn2 = new GridColumn()
            {
                Caption = (string) LookupString(332), FieldName = (string) LookupString(332), Visible = true
            };
            taxGridView.Columns.Add(gridColumn2);

            // When the view held no columns before this call, Columns[1] is gridColumn1, the
            // second column added above. It gets numeric display and a spin editor with the same
            // format string, and UseMaskAsDisplayFormat applies the edit mask to displayed values
            // too.
            taxGridView.Columns[1].DisplayFormat.FormatType = FormatType.Numeric;
            taxGridView.Columns[1].DisplayFormat.FormatString = (string) LookupString(350);

            var repositoryItemSpinEdit = new RepositoryItemSpinEdit();
            repositoryItemSpinEdit.Mask.MaskType = MaskType.Numeric;
            repositoryItemSpinEdit.Mask.EditMask = (string) LookupString(350);
            repositoryItemSpinEdit.Mask.UseMaskAsDisplayFormat = true;
            taxGridView.Columns[1].ColumnEdit = repositoryItemSpinEdit;
        }
    }
}
