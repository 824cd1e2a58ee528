/*
 * Fills a Word quote template with the selected contact, the current user, the quote line items,
 * per-tax amounts and totals, then exports it as a PDF and returns the PDF path. The template
 * bytes from GetProviderValue are written to a .doc in the application directory and loaded into a
 * RichEditDocumentServer. Every field is placed by fixed table, row and cell indexes, so the
 * template must keep its layout: Tables[0] for the header and addresses, Tables[1] for quote
 * details and items, Tables[2] for totals, Tables[3] for the signature and Tables[5] for the
 * disclaimer. Running totals are kept in local variables and written into the document once all
 * items have been placed.
 */
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act4Quote;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using CYLERIA.Utils;
using CYLERIA.Utils.Quoting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat;
using Process = System.Diagnostics.Process;

namespace CYLERIA.UI.Forms.Quoting
{
	public partial class FormQuoting : XtraForm
	{
		/// <summary>
		/// Returns the full path of the written PDF, or an empty string if any step throws;
		/// showOutput also opens the file with its default handler.
		/// </summary>
		private string ExportQuotePdf(bool showOutput)
		{
			try
			{
				WriteLogEntry(DEBUGGER, "Exporting quote to PDF.");
				// The template is written to disk and reloaded, so the user-entered file name,
				// made safe by ToSafeFileName, decides which .doc in the application directory is
				// overwritten.
				string filePath = (string)Utils.Utils.CleanPaths(UITools.GetApplicationDirectory(), ToSafeFileName(this.fileNameEdit.Text.Trim() + ".doc"));
				SaveBytesToFile(filePath, GetProviderValue());
				// subtotal holds only the extra charge; the item sum is kept separately in total.
				decimal subtotal = this.extraChargeSpinEdit.Value;
				// Sum of all enabled tax rates, applied to each taxable line as one combined rate.
				float taxableSubTotal = 0;
				decimal taxableTotal = 0;
				decimal total = 0;
				RichEditDocumentServer server = new RichEditDocumentServer();
				server.LoadDocument(filePath, DocumentFormat.Doc);
				DocumentPosition currentPos = null;
				Contact c = this.contactComboBox.SelectedItem as Contact;
				// Sets the configured base font on the whole document before any text is inserted.
				CharacterProperties properties = server.Document.BeginUpdateCharacters(server.Document.Range);
				properties.FontName = GetDocumentFont(this.quotingSettings);
				properties.FontSize = GetDocumentFontSize(this.quotingSettings);
				properties.Italic = IsItalicFont(GetDocumentFontProperties(this.quotingSettings));
				properties.Bold = IsBoldFont(GetDocumentFontProperties(this.quotingSettings));
				server.Document.EndUpdateCharacters(properties);
				// Each fixed header and label cell is passed to ApplyCellCharacterFormat after the
				// document-wide font has been set.
				ApplyCellCharacterFormat(server, server.Document.Tables[0].Rows[2].Cells[0]);
				ApplyCellCharacterFormat(server, server.Document.Tables[0].Rows[2].Cells[2]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[0].Cells[0]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[0].Cells[1]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[0].Cells[2]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[0].Cells[3]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[0].Cells[4]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[3].Cells[0]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[3].Cells[1]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[3].Cells[2]);
				ApplyCellCharacterFormat(server, server.Document.Tables[1].Rows[3].Cells[3]);
				ApplyCellCharacterFormat(server, server.Document.Tables[3].Rows[0].Cells[0]);
				ApplyCellCharacterFormat(server, server.Document.Tables[3].Rows[0].Cells[1]);
				if (!string.IsNullOrEmpty(GetLogoData(this.quotingSettings)))
				{
					currentPos = server.Document.Tables[0].Rows[0].Cells[0].ContentRange.Start;
					server.Document.Images.Insert(currentPos, LoadImageFromString(GetLogoData(this.quotingSettings)));
				}
				if (!string.IsNullOrEmpty(GetCompanyAddress(this.quotingSettings)))
				{
					currentPos = server.Document.Tables[0].Rows[1].Cells[0].ContentRange.Start;
					server.Document.InsertText(currentPos, GetCompanyAddress(this.quotingSettings));
					// Only the address cell is reformatted here, so the company header font
					// replaces the base font in that cell alone.
					properties = server.Document.BeginUpdateCharacters(server.Document.Tables[0].Rows[1].Cells[0].ContentRange);
					properties.FontName = GetCompanyHeaderFont(this.quotingSettings);
					properties.FontSize = GetCompanyHeaderFontSize(this.quotingSettings);
					properties.Italic = IsItalicFont(GetCompanyHeaderFontProperties(this.quotingSettings));
					properties.Bold = IsBoldFont(GetCompanyHeaderFontProperties(this.quotingSettings));
					server.Document.EndUpdateCharacters(properties);
				}
				currentPos = server.Document.Tables[0].Rows[3].Cells[0].ContentRange.Start;
				// If no contact is selected, c is null and these field lookups throw, which ends
				// in the generic failure message.
				string esn = c.Fields["QSYNC_ESN", FieldNameType.Alias]?.ToString();
				// The ESN line and its newline are added only when a value exists, so an empty ESN
				// leaves no blank line in the address.
				esn = string.IsNullOrEmpty(esn) ? "" : (esn + Environment.NewLine);
				string buffer = c + Environment.NewLine +
					GetContactCompany(c) + Environment.NewLine +
					c.Fields["ADDR1", FieldNameType.Alias]?.ToString() + Environment.NewLine +
					esn +
					c.Fields["CITY", FieldNameType.Alias]?.ToString() + " " +
					c.Fields["STATE", FieldNameType.Alias]?.ToString() + " " +
					c.Fields["ZIP", FieldNameType.Alias]?.ToString() + Environment.NewLine;
				server.Document.InsertText(currentPos, buffer);
				currentPos = server.Document.Tables[0].Rows[3].Cells[2].ContentRange.Start;
				// The second address cell gets the same text whether or not autoRenewCheck is
				// checked, because buffer already holds it.
				if (!this.autoRenewCheck.Checked)
				{
					buffer = c + Environment.NewLine +
						GetContactCompany(c) + Environment.NewLine +
						c.Fields["ADDR1", FieldNameType.Alias]?.ToString() + Environment.NewLine +
						esn +
						c.Fields["CITY", FieldNameType.Alias]?.ToString() + " " +
						c.Fields["STATE", FieldNameType.Alias]?.ToString() + " " +
						c.Fields["ZIP", FieldNameType.Alias]?.ToString() + Environment.NewLine;
				}
				server.Document.InsertText(currentPos, buffer);
				currentPos = server.Document.Tables[1].Rows[1].Cells[0].ContentRange.Start;
				server.Document.InsertText(currentPos, GetUserContact(GetCurrentUser(this.application.ActFramework)).ToString());
				currentPos = server.Document.Tables[1].Rows[1].Cells[1].ContentRange.Start;
				server.Document.InsertText(currentPos, this.optionsComboBox.Text);
				currentPos = server.Document.Tables[1].Rows[1].Cells[2].ContentRange.Start;
				server.Document.InsertText(currentPos, this.fileNameEdit.Text);
				currentPos = server.Document.Tables[1].Rows[1].Cells[3].ContentRange.Start;
				server.Document.InsertText(currentPos, DateTime.Now.ToShortDateString());
				currentPos = server.Document.Tables[1].Rows[1].Cells[4].ContentRange.Start;
				server.Document.InsertText(currentPos, this.expiryDateEdit.DateTime.ToShortDateString());
				List<OpportunityProduct> items = new List<OpportunityProduct>();
				DocumentRange range = null;
				Dictionary<string, decimal> taxes = new Dictionary<string, decimal>();
				// Every tax setting must have a name, even a disabled one, because the name is
				// checked before the enabled flag. A duplicate enabled name makes Dictionary.Add
				// throw.
				if (this.quotingSettings.TaxSettings != null)
				{
					foreach (TaxSettings setting in this.quotingSettings.TaxSettings)
					{
						if (string.IsNullOrEmpty(GetTaxName(setting)))
						{
							throw new Exception("TaxSetting is null");
						}
						if (!IsTaxEnabled(setting))
						{
							continue;
						}
						taxableSubTotal += GetTaxValue(setting);
						taxes.Add(GetTaxName(setting), 0);
					}
				}
				// The template has one item row at index 4, so one row is appended for every item
				// but the last. For example, three items append two rows and fill rows 4, 5 and 6.
				for (int i = 0; i < this.quoteTable.Rows.Count; i++)
				{
					DataRow row = this.quoteTable.Rows[i];
					if (i != this.quoteTable.Rows.Count - 1)
					{
						server.Document.Tables[1].Rows.Append();
					}
					currentPos = server.Document.Tables[1].Rows[4 + i].Cells[0].ContentRange.Start;
					// Quantity (the "ID" column) is parsed as an integer, so a fractional or empty
					// quantity throws and the export fails.
					server.Document.InsertText(currentPos, int.Parse(row["ID"].ToString()).ToString());
					currentPos = server.Document.Tables[1].Rows[4 + i].Cells[1].ContentRange.Start;
					range = server.Document.InsertText(currentPos, row["Name"].ToString());
					ApplyParagraphAlignment(server, range, ParagraphAlignment.Left);
					currentPos = server.Document.Tables[1].Rows[4 + i].Cells[2].ContentRange.Start;
					range = server.Document.InsertText(currentPos, string.Format("${0}", row["Price"]));
					ApplyParagraphAlignment(server, range, ParagraphAlignment.Right);
					// The line total is price times quantity, both parsed from text; a price of
					// 12.50 with quantity 3 gives 37.50.
					decimal lineTotal = decimal.Parse(row["Price"].ToString()) * decimal.Parse(row["ID"].ToString());
					total += lineTotal;
					currentPos = server.Document.Tables[1].Rows[4 + i].Cells[3].ContentRange.Start;
					range = server.Document.InsertText(currentPos, string.Format("${0}", lineTotal));
					ApplyParagraphAlignment(server, range, ParagraphAlignment.Right);
					// Only rows whose Select column is true are taxed; a null or DBNull value
					// counts as not taxable.
					bool? taxable = row["Select"] as bool?;
					if (taxable.HasValue && taxable.Value)
					{
						// With enabled rates 0.05 and 0.08, a 37.50 line adds 37.50 × 0.13 =
						// 4.875. The float rate is cast to decimal, so small float rounding can
						// carry into the result.
						taxableTotal += lineTotal * (decimal)taxableSubTotal;
						if (this.quotingSettings.TaxSettings != null)
						{
							foreach (TaxSettings setting in this.quotingSettings.TaxSettings)
							{
								if (!IsTaxEnabled(setting))
								{
									continue;
								}
								float rate = GetTaxValue(setting);
								decimal taxAmount = lineTotal * (decimal)rate;
								string taxName = GetTaxName(setting);
								// The same line is also split by each tax so the per-tax amounts
								// can be printed separately.
								taxes[taxName] = taxes[taxName] + taxAmount;
							}
						}
					}
				}
				var lines = 0;
				if (this.quotingSettings.TaxSettings != null)
				{
					foreach (TaxSettings setting in this.quotingSettings.TaxSettings)
					{
						if (!IsTaxEnabled(setting))
						{
							continue;
						}
						// Each enabled tax inserts a rate row and then an amount row below the
						// subtotal row, with lines counting inserted rows. Two taxes give lines =
						// 4, which places the total at row 6.
						var rateRow = server.Document.Tables[2].Rows.InsertAfter(1 + lines);
						lines++;
						currentPos = rateRow.Cells[0].ContentRange.Start;
						server.Document.InsertText(currentPos, GetTaxName(setting) + ":");
						currentPos = rateRow.Cells[1].ContentRange.Start;
						// The rate is printed as the raw configured value, without any percent
						// formatting.
						server.Document.InsertText(currentPos, string.Format("{0}", GetTaxValue(setting)));
						var amountRow = server.Document.Tables[2].Rows.InsertAfter(1 + lines);
						lines++;
						currentPos = amountRow.Cells[0].ContentRange.Start;
						server.Document.InsertText(currentPos, GetTaxName(setting) + "           ");
						currentPos = amountRow.Cells[1].ContentRange.Start;
						server.Document.InsertText(currentPos, string.Format("${0}", taxes[GetTaxName(setting)]));
					}
				}
				var orderSubtotal = total + subtotal;
				// The total adds the tax to the item total and the extra charge; the extra charge
				// itself is not taxed.
				var orderTotal = taxableTotal + orderSubtotal;
				currentPos = server.Document.Tables[2].Rows[0].Cells[1].ContentRange.Start;
				server.Document.InsertText(currentPos, string.Format("${0}", this.extraChargeSpinEdit.Value));
				currentPos = server.Document.Tables[2].Rows[1].Cells[1].ContentRange.Start;
				server.Document.InsertText(currentPos, string.Format("${0}", orderSubtotal));
				// 2 + lines is the row just below the last inserted tax row, so this depends on
				// the inserts above.
				currentPos = server.Document.Tables[2].Rows[2 + lines].Cells[1].ContentRange.Start;
				server.Document.InsertText(currentPos, string.Format("${0}", orderTotal));
				// The signature cell shows the order total multiplied by discountSpinEdit's value,
				// followed by the start date.
				var signatureLine = string.Format("{0}", orderTotal * this.discountSpinEdit.Value) + Environment.NewLine + "Date: " + this.startDateEdit.DateTime.ToShortDateString();
				currentPos = server.Document.Tables[3].Rows[1].Cells[0].ContentRange.Start;
				server.Document.InsertText(currentPos, signatureLine);
				currentPos = server.Document.Tables[3].Rows[1].Cells[1].ContentRange.Start;
				range = server.Document.InsertText(currentPos, GetSalesTaxNumber(this.quotingSettings));
				ApplyParagraphAlignment(server, range, ParagraphAlignment.Center);
				currentPos = server.Document.Tables[5].Rows[1].Cells[0].ContentRange.Start;
				server.Document.InsertText(currentPos, GetDisclaimer(this.quotingSettings));
				if (this.approvedCheck.Checked)
				{
					// When approved, full borders are drawn on Tables[2] rows from index 5 on,
					// except row 6 and the last two rows.
					for (int b = 0; b < server.Document.Tables[2].Rows.Count; b++)
					{
						if ((b >= 5) && (b != 6) && (b != server.Document.Tables[2].Rows.Count - 1) && (b != server.Document.Tables[2].Rows.Count - 2))
						{
							foreach (var row in server.Document.Tables[2].Rows[b].Cells)
							{
								row.Borders.Left.LineStyle = TableBorderLineStyle.Single;
								row.Borders.Right.LineStyle = TableBorderLineStyle.Single;
								row.Borders.Top.LineStyle = TableBorderLineStyle.Single;
								row.Borders.Bottom.LineStyle = TableBorderLineStyle.Single;
							}
						}
					}
				}
				// With no extra charge, the "$0" just inserted and its label in the first totals
				// row are deleted. The value cell is cleared before the label cell.
				if (this.extraChargeSpinEdit.Value == decimal.Zero)
				{
					currentPos = server.Document.Tables[2].Rows[0].Cells[1].ContentRange.Start;
					ParagraphCollection paragraphs = server.Document.Paragraphs;
					Paragraph current = paragraphs.Get(currentPos);
					server.Document.Delete(current.Range);
					currentPos = server.Document.Tables[2].Rows[0].Cells[0].ContentRange.Start;
					current = server.Document.Paragraphs.Get(currentPos);
					server.Document.Delete(current.Range);
				}
				PdfExportOptions export = new PdfExportOptions();
				export.DocumentOptions.Author = Resources.MessageCaptions.ApplicationTitle;
				export.ImageQuality = PdfJpegImageQuality.High;
				// A GUID in the file name keeps each export from overwriting an earlier PDF in
				// folderPath.
				string path = (string)Utils.Utils.CleanPaths(this.folderPath, ToSafeFileName("Output-" + Guid.NewGuid().ToString() + ".pdf"));
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				// FileMode.Create truncates any existing file, and the using block closes the
				// stream before the file is opened.
				using (FileStream stream = new FileStream(path, FileMode.Create))
				{
					server.ExportToPdf(stream, export);
				}
				if (showOutput)
				{
					Process.Start(path);
				}
				return path;
			}
			catch (IOException ex)
			{
				// IO failures, such as the output or template file being locked, are logged and
				// the user is told to close the file.
				LOG(DEBUGGER, ex.ToString(), LogLevel.ERROR);
				MessageBox.Show("Please make sure the output file is not open. \n" + ex.Message, Resources.MessageCaptions.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			catch (Exception ex)
			{
				// Any other failure, including bad quantities, missing tables or an unnamed tax,
				// is shown with the full exception text but is not logged.
				MessageBox.Show("Quote generation failed. \n" + ex.ToString(), Resources.MessageCaptions.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// Reached only after a caught exception; callers get an empty string instead of a
			// path.
			return "";
		}
	}
}
