/*
 * Fills a Word template with one transaction and its line items, saves the result as HTML and can
 * turn that HTML file into a PDF. The constructor loads the tax-code configuration and makes sure
 * the template exists in a per-user folder. GenerateDocument finds two tables by marker text in
 * their first cell. It copies placeholder text from a prototype row into one new row per line item
 * and totals sales tax per tax code into the second table. It then saves HTML and replaces the
 * header placeholders in the raw HTML text. ConvertFileToPDF reads such an HTML file and
 * overwrites it with a PDF.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraPrinting;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;

using Act.Framework.MutableEntities;
using QBImportTable.Properties;
using DorleTro.API.Manager;
using DorleTro.Shared;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;

namespace QBImportTable.Classes
{

    public partial class MergeHelper
    {
        private readonly ActFramework _actFwk;
        /// <summary>
        /// Loaded once in the constructor; a new empty item stands in when LoadConfig returns null.
        /// </summary>
        private readonly MetadataConfigItem _cfgItem;
        public string TemplatePath { get; private set; }
        public string TemplateDirectoryPath { get; private set; }
       
        public MergeHelper(ActFramework actFwk)
        {
            _actFwk = actFwk;
            _cfgItem = new MetaDataConfigManager(_actFwk).LoadConfig() ?? new MetadataConfigItem();

            TemplateDirectoryPath = System.IO.Path.Combine(
                           Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                          "qbimports");

            // The folder must exist before the template file can be written into it.
            if (!Directory.Exists(TemplateDirectoryPath))
            {
                Directory.CreateDirectory(TemplateDirectoryPath);
            }

            TemplatePath = System.IO.Path.Combine(
                           TemplateDirectoryPath,
                          "qbimport.doc");

            // Written only when missing, so a template already in the folder is kept and used as
            // is.
            if (!File.Exists(TemplatePath))
            {
                File.WriteAllBytes(TemplatePath, Resources.QB_Import); // Lưu template
            }
        }

        /// <summary>
        /// With isDateOnly the value is cast to DateTime, so a null or non-date value throws;
        /// otherwise a null field gives null. The short date format follows the current culture.
        /// </summary>
        public string GetFieldValue(CustomSubEntity en, string fieldAlias, bool isDateOnly = false)
        {
            object v = en.Fields[fieldAlias, FieldNameType.Alias];
            if (isDateOnly)
            {
                return ((DateTime)v).ToShortDateString();
            }
            else
            {
                return v?.ToString();
            }
        }
        /// <summary>
        /// Math.Round on a decimal rounds midpoints to even, e.g. 1.005 becomes 1.00 and 1.015
        /// becomes 1.02.
        /// </summary>
        public decimal Normalize(decimal value)
        {
            return Math.Round(value, 2);
        }

        public void GenerateDocument(string templatePath, string outputFilePath, CustomSubEntity en)
        {
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.LoadDocument(templatePath, DevExpress.XtraRichEdit.DocumentFormat.Doc);

            // Enum.Parse throws when the field is null or names no TransactionType member; the
            // parsed value is used only for {TYPE} at the end.
            string typeValue = en.Fields["TransactionType", FieldNameType.Alias] as string;
            TransactionType transactionType = (TransactionType)Enum.Parse(typeof(TransactionType), typeValue);

            // Edits are batched until EndUpdate, which must run before the document is saved.
            server.BeginUpdate();

            Table table = null;
            Table taxTable = null;

            // When several tables carry the same marker, the last one found is used.
            foreach (Table t in server.Document.Tables)
            {
                string marker = server.Document.GetText(t.FirstRow.Cells[0].ContentRange);
                if (marker == "{GUID}")
                {
                    table = t;
                }
                else if (marker == "{TAX_CALC}")
                {
                    taxTable = t;
                }
            }

            if (table == null)
            {
                throw new Exception("Template table not found.");
            }

            // Row 0 holds the marker and row 2 is the prototype row; its cell texts are the
            // placeholders matched by cell position in every appended row.
            List<string> cellText = new List<string>();

            foreach (TableCell c in table.Rows[2].Cells)
            {
                string text = server.Document.GetText(c.ContentRange);
                cellText.Add(text);
            }

            CustomEntityList<CustomSubEntity> transactions = ActHelper.Instance.GetTransactionItems(en.ID);
            Dictionary<string, decimal> columns = new Dictionary<string, decimal>();

            if (transactions != null)
            {
                foreach (CustomSubEntity tran in transactions)
                {
                    // The new row becomes LastRow; it must not have more cells than the prototype,
                    // or cellText is indexed out of range.
                    table.Rows.Append();

                    string taxCode = GetFieldValue(tran, "TaxRefFullName");
                    // decimal.Parse throws if Debit is null or not numeric in the current culture.
                    decimal amount = decimal.Parse(GetFieldValue(tran, "Debit"));

                    // Line items whose tax code name has no match in the configuration add no tax.
                    TaxCode code = _cfgItem.TaxCodes.FirstOrDefault(x => x.Name == taxCode);
                    if (code != null)
                    {
                        // The key joins the description and rate, e.g. "State (8.25%)". An amount
                        // of 200 at rate 8.25 adds 200 * 0.0825 = 16.5 under that key.
                        string taxKey = code.Description + string.Format(" ({0}%)", code.SalesTaxRate);
                        if (!columns.ContainsKey(taxKey))
                        {
                            columns.Add(taxKey, 0.0M);
                        }
                        decimal salesTax = amount * (decimal)(code.SalesTaxRate / 100.0);
                        columns[taxKey] = columns[taxKey] + salesTax;
                    }

                    for (int cellIndex = 0; cellIndex < table.LastRow.Cells.Count; cellIndex++)
                    {
                        DocumentPosition p = table.LastRow.Cells[cellIndex].ContentRange.Start;
                        string s = cellText[cellIndex];

                        if (s == "{QUANTITY}")
                        {
                            string amountStr = GetFieldValue(tran, "Quantity");
                            if (!string.IsNullOrEmpty(amountStr))
                            {
                                decimal quantity = decimal.Parse(amountStr);
                                // A zero quantity is left blank; others are rounded, e.g. 3.456
                                // prints as 3.46.
                                if (quantity == 0.0M)
                                {
                                    amountStr = "";
                                }
                                else
                                {
                                    decimal normAmount = Normalize(quantity);
                                    amountStr = normAmount.ToString();
                                }
                            }
                            server.Document.InsertText(p, amountStr);
                        }
                        else if (s == "{ACCOUNT}")
                        {
                            server.Document.InsertText(p, GetFieldValue(tran, "AccountRefFullName"));
                        }
                        else if (s == "{RATE}")
                        {
                            // Rate and Debit are inserted as their raw field text, not rounded,
                            // after the culture's currency symbol.
                            server.Document.InsertText(p, NumberFormatInfo.CurrentInfo.CurrencySymbol + GetFieldValue(tran, "Rate"));
                        }
                        else if (s == "{AMOUNT}")
                        {
                            server.Document.InsertText(p, NumberFormatInfo.CurrentInfo.CurrencySymbol + GetFieldValue(tran, "Debit"));
                        }
                    }
                }
            }

            // Row 2 goes first so its index is still valid; deleting row 0 first would shift the
            // prototype to index 1.
            table.Rows[2].Delete();
            table.Rows[0].Delete();

            if (taxTable != null)
            {
                foreach (string key in columns.Keys)
                {
                    // Each key's row goes directly below the marker row, so the last key written
                    // ends up at the top of the table.
                    taxTable.Rows.InsertAfter(0);

                    DocumentPosition firstColumnCell = taxTable.Rows[1].Cells[0].ContentRange.Start;
                    server.Document.InsertText(firstColumnCell, key);

                    DocumentPosition lastColumnCell = taxTable.Rows[1].Cells[1].ContentRange.Start;
                    // "0.00" gives two decimals in the current culture, e.g. 16.5 becomes 16.50.
                    server.Document.InsertText(lastColumnCell, NumberFormatInfo.CurrentInfo.CurrencySymbol + columns[key].ToString("0.00"));
                }

                // The marker row is removed once the totals are in.
                taxTable.Rows[0].Delete();
            }

            server.EndUpdate();

            // Header placeholders are filled in the saved HTML, not in the document. Replace only
            // finds a placeholder whose characters are contiguous in that HTML.
            server.SaveDocument(outputFilePath, DevExpress.XtraRichEdit.DocumentFormat.Html);

            string html = File.ReadAllText(outputFilePath, Encoding.UTF8);

            // Every value is HTML-encoded so that text such as "<" or "&" cannot break the markup.
            // {DATE} reads Date as a DateTime, so a missing date throws here.
            html = html.Replace("{DATE}", EncodeHtml(GetFieldValue(en, "Date", true)))
                .Replace("{MEMO}", EncodeHtml(GetFieldValue(en, "memo")))
                .Replace("{LOCATION}", EncodeHtml(GetFieldValue(en, "ClassRefs")))
                .Replace("{SALES_REP}", EncodeHtml(GetFieldValue(en, "SalesRepFullName")))
                .Replace("{TRANS}", EncodeHtml(NumberFormatInfo.CurrentInfo.CurrencySymbol + GetFieldValue(en, "Transactions")))
                .Replace("{FOB}", EncodeHtml(NumberFormatInfo.CurrentInfo.CurrencySymbol + GetFieldValue(en, "FOBTransactions")))
                .Replace("{EMP}", EncodeHtml(NumberFormatInfo.CurrentInfo.CurrencySymbol + GetFieldValue(en, "Debit")))
                .Replace("{CAT}", EncodeHtml(GetFieldValue(en, "CategoryTransactions")))
                .Replace("{REF}", EncodeHtml(GetFieldValue(en, "RefNumber")))
                .Replace("{TERMS}", EncodeHtml(GetFieldValue(en, "TermsRefFullName")))
                .Replace("{TYPE}", EncodeHtml(ActHelper.Instance.GetTransactionTypeString(transactionType)))
                ;

            File.WriteAllText(outputFilePath, html, Encoding.UTF8);
            server.Dispose();
        }

        /// <summary>
        /// Loads outputFilePath as HTML and exports the PDF to the same path, so the HTML file is
        /// replaced.
        /// </summary>
        public static void ConvertFileToPDF(string outputFilePath, DevExpress.XtraRichEdit.DocumentFormat format)
        {
            RichEditDocumentServer server = new RichEditDocumentServer();
            server.LoadDocument(outputFilePath, DevExpress.XtraRichEdit.DocumentFormat.Html);

            PdfExportOptions options = new PdfExportOptions();
            options.DocumentOptions.Author = "Example Author";
            options.ImageQuality = PdfJpegImageQuality.High;

            server.ExportToPdf(outputFilePath, options);
            server.Dispose();
        }

        private string EncodeHtml(string text)
        {
            // Line breaks become <br/> after encoding so they show in HTML; a null result becomes
            // an empty string, so Replace never receives null.
            return System.Web.HttpUtility.HtmlEncode(text)?.Replace(Environment.NewLine, "<br/>") ?? string.Empty;
        }
    }
}
