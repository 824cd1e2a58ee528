/*
 * Static helpers that take loosely typed object arguments, cast them to concrete Act framework,
 * DevExpress rich-edit, WinForms, file-system and quoting-settings types, and make one member
 * access or call on them. Through them, callers can load, style, fill, export and mail a quote
 * document while passing values around as object. None of the methods keeps state of its own;
 * GetProviderValue only reads the shared ContextProvider.StateHolder. Every cast here is direct,
 * so an argument of the wrong runtime type throws InvalidCastException, and a null argument
 * usually fails at the member access with NullReferenceException. Styling callers must pair each
 * Begin*Update call with its End*Update call on the same document, handing back the properties
 * object that Begin returned.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using CYLERIA.Utils.Quoting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DocumentFormat = DevExpress.XtraRichEdit.DocumentFormat;
using Process = System.Diagnostics.Process;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : XtraForm
    {
        /// <summary>
        /// A null argument casts to a null string, so Length then throws NullReferenceException
        /// instead of returning 0.
        /// </summary>
        internal static int GetTextLength(object text)
        {
            return ((string)text).Length;
        }

        /// <summary>
        /// StringBuilder.Replace edits the builder in place and returns that same instance, so the
        /// result can be chained or ignored. A null oldValue throws ArgumentNullException, an empty
        /// one throws ArgumentException, and a null newValue removes every match.
        /// </summary>
        internal static object ReplaceInBuilder(object builder, object oldValue, object newValue)
        {
            return ((StringBuilder)builder).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// The message is cast to string first, so a non-string message throws InvalidCastException
        /// before anything reaches the logger.
        /// </summary>
        internal static void WriteLogEntry(object logger, object message)
        {
            ((Act4Quote.Logger)logger).Log((string)message);
        }

        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        internal static object ToSafeFileName(object name)
        {
            return MakeValidFileName((string)name);
        }

        /// <summary>
        /// Returns whatever value ContextProvider.StateHolder holds at the moment of the call.
        /// </summary>
        internal static object GetProviderValue()
        {
            return ContextProvider.StateHolder.GetValue();
        }

        /// <summary>
        /// File.WriteAllBytes creates the file or fully overwrites an existing one, but the target
        /// directory must already exist.
        /// </summary>
        internal static void SaveBytesToFile(object path, object data)
        {
            File.WriteAllBytes((string)path, (byte[])data);
        }

        /// <summary>
        /// Passes the format through unchanged and returns the bool that LoadDocument reports.
        /// </summary>
        internal static bool LoadRichTextDocument(object server, object filePath, DocumentFormat format)
        {
            return ((RichEditDocumentServer)server).LoadDocument((string)filePath, format);
        }

        internal static object GetSelectedComboItem(object combo)
        {
            return ((ComboBoxEdit)combo).SelectedItem;
        }

        internal static object GetServerDocument(object server)
        {
            return ((RichEditDocumentServer)server).Document;
        }

        internal static object GetDocumentRange(object document)
        {
            return ((SubDocument)document).Range;
        }

        /// <summary>
        /// Opens a batch edit of character formatting over the range. The returned properties
        /// object must later be passed to EndCharacterUpdate on the same document, which completes
        /// the update.
        /// </summary>
        internal static object BeginCharacterUpdate(object document, object range)
        {
            return ((SubDocument)document).BeginUpdateCharacters((DocumentRange)range);
        }

        internal static string GetDocumentFont(object settings)
        {
            return ((QuotingSettingsObject)settings).DocumentFont;
        }

        /// <summary>
        /// Accepts any CharacterPropertiesBase, such as the object returned by
        /// BeginCharacterUpdate.
        /// </summary>
        internal static void SetFontName(object properties, object fontName)
        {
            ((CharacterPropertiesBase)properties).FontName = (string)fontName;
        }

        internal static float GetDocumentFontSize(object settings)
        {
            return ((QuotingSettingsObject)settings).DocumentFontSize;
        }

        /// <summary>
        /// Returns the style flags as object; IsItalicFont and IsBoldFont cast that object to
        /// FontProperties to read them.
        /// </summary>
        internal static object GetDocumentFontProperties(object settings)
        {
            return ((QuotingSettingsObject)settings).DocumentFontProperties;
        }

        internal static bool IsItalicFont(object fontProperties)
        {
            return ((FontProperties)fontProperties).IsItalic;
        }

        internal static bool IsBoldFont(object fontProperties)
        {
            return ((FontProperties)fontProperties).IsBold;
        }

        /// <summary>
        /// Closes the update begun by BeginCharacterUpdate, and the properties passed in must be
        /// the object that call returned.
        /// </summary>
        internal static void EndCharacterUpdate(object document, object properties)
        {
            ((SubDocument)document).EndUpdateCharacters((CharacterProperties)properties);
        }

        internal static object GetDocumentTables(object document)
        {
            return ((SubDocument)document).Tables;
        }

        internal static object GetTableRows(object table)
        {
            return ((Table)table).Rows;
        }

        internal static object GetRowCells(object row)
        {
            return ((TableRow)row).Cells;
        }

        internal static string GetLogoData(object settings)
        {
            return ((QuotingSettingsObject)settings).LogoData;
        }

        internal static object GetCellRange(object cell)
        {
            return ((TableCell)cell).Range;
        }

        internal static object GetRangeStart(object range)
        {
            return ((DocumentRange)range).Start;
        }

        internal static object GetDocumentImages(object document)
        {
            return ((SubDocument)document).Images;
        }

        /// <summary>
        /// Converts the settings' string form of an image through GetImageFromString; the cast
        /// rejects non-string data before that call.
        /// </summary>
        internal static Image LoadImageFromString(object data)
        {
            return GetImageFromString((string)data);
        }

        /// <summary>
        /// Inserts the image at the given position and returns the resulting document image.
        /// </summary>
        internal static object InsertImageAtPosition(object images, object position, object image)
        {
            return ((DocumentImageCollection)images).Insert((DocumentPosition)position, (Image)image);
        }

        internal static string GetCompanyAddress(object settings)
        {
            return ((QuotingSettingsObject)settings).CompanyAddress;
        }

        /// <summary>
        /// Returns the range covering the inserted text, which callers can then pass to
        /// BeginCharacterUpdate for styling.
        /// </summary>
        internal static object InsertTextAtPosition(object document, object position, object text)
        {
            return ((SubDocument)document).InsertText((DocumentPosition)position, (string)text);
        }

        internal static string GetCompanyHeaderFont(object settings)
        {
            return ((QuotingSettingsObject)settings).CompanyHeaderFont;
        }

        internal static float GetCompanyHeaderFontSize(object settings)
        {
            return ((QuotingSettingsObject)settings).CompanyHeaderFontSize;
        }

        internal static object GetCompanyHeaderFontProperties(object settings)
        {
            return ((QuotingSettingsObject)settings).CompanyHeaderFontProperties;
        }

        internal static object GetContactCompany(object contact)
        {
            return ((Contact)contact).Company;
        }

        /// <summary>
        /// string.Concat over an array treats null elements as empty, so {"A", null, "B"} yields
        /// "AB". A null array throws ArgumentNullException.
        /// </summary>
        internal static object ConcatStrings(object values)
        {
            return string.Concat((string[])values);
        }

        internal static bool IsChecked(object checkEdit)
        {
            return ((CheckEdit)checkEdit).Checked;
        }

        internal static object GetCurrentUser(object framework)
        {
            return ((ActFramework)framework).CurrentUser;
        }

        internal static object GetUserContact(object user)
        {
            return ((User)user).Contact;
        }

        internal static DateTime GetSelectedDate(object dateEdit)
        {
            return ((DateEdit)dateEdit).DateTime;
        }

        internal static string GetTaxName(object tax)
        {
            return ((TaxSettings)tax).Name;
        }

        internal static bool IsTaxEnabled(object tax)
        {
            return ((TaxSettings)tax).Enabled;
        }

        internal static float GetTaxValue(object tax)
        {
            return ((TaxSettings)tax).Value;
        }

        /// <summary>
        /// The index must lie in 0 to Count-1, otherwise DataRowCollection throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal static object GetDataRowAt(object rows, int index)
        {
            return ((DataRowCollection)rows)[index];
        }

        /// <summary>
        /// The cast is to List&lt;OpportunityProduct&gt; exactly, so any other collection type
        /// throws InvalidCastException, even one holding the same products.
        /// </summary>
        internal static int GetOpportunityProductCount(object products)
        {
            return ((List<OpportunityProduct>)products).Count;
        }

        internal static object AppendTableRow(object rows)
        {
            // Adds a row at the end of the table and returns the new row.
            return ((TableRowCollection)rows).Append();
        }

        /// <summary>
        /// The explicit float-to-decimal conversion keeps at most 7 significant digits, so 0.1f
        /// becomes exactly 0.1m rather than carrying binary error. NaN, infinities, or magnitudes
        /// beyond decimal's range throw OverflowException.
        /// </summary>
        internal static decimal ToDecimal(float value)
        {
            return (decimal)value;
        }

        internal static int GetInternalCollectionCount(object collection)
        {
            return ((InternalDataCollectionBase)collection).Count;
        }

        /// <summary>
        /// Inserts a new row directly below the row at index and returns it, and the later rows
        /// move down by one.
        /// </summary>
        internal static object InsertTableRowAfter(object rows, int index)
        {
            return ((TableRowCollection)rows).InsertAfter(index);
        }

        internal static decimal GetSpinValue(object spinEdit)
        {
            return ((SpinEdit)spinEdit).Value;
        }

        /// <summary>
        /// Null parts count as empty strings, so ("Q", null, "-", "7") yields "Q-7".
        /// </summary>
        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        internal static string GetSalesTaxNumber(object settings)
        {
            return ((QuotingSettingsObject)settings).SalesTaxNumber;
        }

        internal static string GetDisclaimer(object settings)
        {
            return ((QuotingSettingsObject)settings).Disclaimer;
        }

        /// <summary>
        /// Accepts any ICollection, which is wider than GetInternalCollectionCount, since that
        /// method needs an InternalDataCollectionBase such as a DataRowCollection.
        /// </summary>
        internal static int GetCollectionCount(object collection)
        {
            return ((ICollection)collection).Count;
        }

        internal static object GetCellBorders(object cell)
        {
            return ((TableCell)cell).Borders;
        }

        internal static object GetTopBorder(object borders)
        {
            return ((TableCellBorders)borders).Top;
        }

        /// <summary>
        /// Sets one side only. Callers fetch each side with GetTopBorder, GetBottomBorder,
        /// GetLeftBorder or GetRightBorder and set each side separately.
        /// </summary>
        internal static void SetBorderLineStyle(object border, TableBorderLineStyle style)
        {
            ((TableCellBorder)border).LineStyle = style;
        }

        internal static object GetBottomBorder(object borders)
        {
            return ((TableCellBorders)borders).Bottom;
        }

        internal static object GetLeftBorder(object borders)
        {
            return ((TableCellBorders)borders).Left;
        }

        internal static object GetRightBorder(object borders)
        {
            return ((TableCellBorders)borders).Right;
        }

        /// <summary>
        /// Decimal equality ignores scale, so 1.0m and 1.00m compare equal even though they print
        /// differently.
        /// </summary>
        internal static bool AreDecimalsEqual(decimal first, decimal second)
        {
            return first == second;
        }

        internal static object GetDocumentParagraphs(object document)
        {
            return ((SubDocument)document).Paragraphs;
        }

        /// <summary>
        /// Returns the paragraph that contains the position. GetParagraphRange can turn that
        /// paragraph into a range for DeleteRange.
        /// </summary>
        internal static object GetParagraphAtPosition(object paragraphs, object position)
        {
            return ((ReadOnlyParagraphCollection)paragraphs).Get((DocumentPosition)position);
        }

        internal static object GetParagraphRange(object paragraph)
        {
            return ((Paragraph)paragraph).Range;
        }

        internal static void DeleteRange(object document, object range)
        {
            ((SubDocument)document).Delete((DocumentRange)range);
        }

        /// <summary>
        /// PDF metadata such as the author lives on the DocumentOptions of the export options,
        /// while image quality is set on the export options themselves.
        /// </summary>
        internal static object GetPdfDocumentOptions(object options)
        {
            return ((DevExpress.XtraPrinting.PdfExportOptions)options).DocumentOptions;
        }

        internal static void SetPdfAuthor(object documentOptions, object author)
        {
            ((DevExpress.XtraPrinting.PdfDocumentOptions)documentOptions).Author = (string)author;
        }

        internal static void SetPdfImageQuality(object options, DevExpress.XtraPrinting.PdfJpegImageQuality quality)
        {
            ((DevExpress.XtraPrinting.PdfExportOptions)options).ImageQuality = quality;
        }

        /// <summary>
        /// Each call returns a new random GUID.
        /// </summary>
        internal static Guid CreateNewGuid()
        {
            return Guid.NewGuid();
        }

        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        /// <summary>
        /// File.Delete does not throw when the file is absent, but it does throw for a read-only
        /// file or one held open elsewhere.
        /// </summary>
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        /// <summary>
        /// Writes the PDF into the caller's stream. This method neither opens nor disposes any
        /// stream, so positioning and closing it are left to the caller.
        /// </summary>
        internal static void ExportDocumentToPdf(object server, object stream, object options)
        {
            ((RichEditDocumentServer)server).ExportToPdf((Stream)stream, (DevExpress.XtraPrinting.PdfExportOptions)options);
        }

        /// <summary>
        /// May return null when no new process is started for the file.
        /// </summary>
        internal static object StartProcess(object fileName)
        {
            return Process.Start((string)fileName);
        }

        internal static object GetExceptionMessage(object exception)
        {
            return ((Exception)exception).Message;
        }

        /// <summary>
        /// The color is stored as an int, which ColorFromArgb turns into a Color for
        /// SetCellBackgroundColor.
        /// </summary>
        internal static int GetHeaderBackgroundColor(object settings)
        {
            return ((QuotingSettingsObject)settings).HeaderBackgroundColor;
        }

        /// <summary>
        /// The int packs alpha in the top byte, then red, green and blue. So 0 yields fully
        /// transparent black, while -16777216 (0xFF000000) yields opaque black.
        /// </summary>
        internal static Color ColorFromArgb(int argb)
        {
            return Color.FromArgb(argb);
        }

        internal static void SetCellBackgroundColor(object cell, Color color)
        {
            ((TableCell)cell).BackgroundColor = color;
        }

        internal static object GetHeaderFont(object settings)
        {
            return ((QuotingSettingsObject)settings).HeaderFont;
        }

        internal static float GetHeaderFontSize(object settings)
        {
            return ((QuotingSettingsObject)settings).HeaderFontSize;
        }

        internal static int GetHeaderForegroundColor(object settings)
        {
            return ((QuotingSettingsObject)settings).HeaderForegroundColor;
        }

        internal static object GetHeaderFontProperties(object settings)
        {
            return ((QuotingSettingsObject)settings).HeaderFontProperties;
        }

        /// <summary>
        /// Same pairing rule as character updates: the returned properties must go back to
        /// EndParagraphUpdate on the same document.
        /// </summary>
        internal static object BeginParagraphUpdate(object document, object range)
        {
            return ((SubDocument)document).BeginUpdateParagraphs((DocumentRange)range);
        }

        internal static void EndParagraphUpdate(object document, object properties)
        {
            ((SubDocument)document).EndUpdateParagraphs((ParagraphProperties)properties);
        }

        /// <summary>
        /// ShowDialog blocks until the form closes and then returns the form's DialogResult.
        /// </summary>
        internal static DialogResult ShowFormDialog(object form)
        {
            return ((Form)form).ShowDialog();
        }

        /// <summary>
        /// File.Copy without the overwrite flag throws IOException if the destination already
        /// exists.
        /// </summary>
        internal static void CopyFile(object source, object destination)
        {
            File.Copy((string)source, (string)destination);
        }

        /// <summary>
        /// SetOpportunity, SetEmail, SetQuoteFile, SetSubject and SetBody each assign one property
        /// of a FormQuotingEmail.
        /// </summary>
        internal static void SetOpportunity(object emailForm, object opportunity)
        {
            ((FormQuotingEmail)emailForm).Opp = (Opportunity)opportunity;
        }

        /// <summary>
        /// Returns ValidEmailAddress as object, and SetEmail casts it back to string.
        /// </summary>
        internal static object GetValidEmailAddress(object contact)
        {
            return ((Contact)contact).ValidEmailAddress;
        }

        internal static void SetEmail(object emailForm, object email)
        {
            ((FormQuotingEmail)emailForm).Email = (string)email;
        }

        internal static void SetQuoteFile(object emailForm, object file)
        {
            ((FormQuotingEmail)emailForm).QuoteFile = (string)file;
        }

        internal static void SetSubject(object emailForm, object subject)
        {
            ((FormQuotingEmail)emailForm).Subject = (string)subject;
        }

        internal static object GetEmailBody(object settings)
        {
            return ((QuotingSettingsObject)settings).EmailBody;
        }

        internal static void SetBody(object emailForm, object body)
        {
            ((FormQuotingEmail)emailForm).Body = (string)body;
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting DialogResult to any value but None closes the
        /// form and makes ShowDialog return that value.
        /// </summary>
        internal static void SetDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// The descriptor picks the property at run time, so the same call can write any property
        /// that a PropertyDescriptor describes on the component.
        /// </summary>
        internal static void SetPropertyValue(object descriptor, object component, object value)
        {
            ((PropertyDescriptor)descriptor).SetValue(component, value);
        }

        /// <summary>
        /// Both close-date setters take a DateTime by value, such as one read with GetSelectedDate.
        /// </summary>
        internal static void SetEstimatedCloseDate(object opportunity, DateTime date)
        {
            ((Opportunity)opportunity).EstimatedCloseDate = date;
        }

        internal static void SetActualCloseDate(object opportunity, DateTime date)
        {
            ((Opportunity)opportunity).ActualCloseDate = date;
        }

        internal static void SetChecked(object checkEdit, bool value)
        {
            ((CheckEdit)checkEdit).Checked = value;
        }

        internal static object GetHistories(object framework)
        {
            return ((ActFramework)framework).Histories;
        }

        /// <summary>
        /// Returns a new history from the manager obtained with GetHistories; its opportunity list
        /// and type can then be set through SetOpportunityList and SetHistoryType.
        /// </summary>
        internal static object CreateHistoryRecord(object historyManager)
        {
            return ((HistoryManager)historyManager).CreateHistory();
        }

        /// <summary>
        /// Wraps a single opportunity in an OpportunityList, which is the type SetOpportunityList
        /// casts to.
        /// </summary>
        internal static object GetOpportunityListFor(object opportunityManager, object opportunity)
        {
            return ((OpportunityManager)opportunityManager).GetOpportunityAsOpportunityList((Opportunity)opportunity);
        }

        internal static void SetOpportunityList(object history, object opportunityList)
        {
            ((History)history).OpportunityList = (OpportunityList)opportunityList;
        }

        internal static void SetHistoryType(object history, object historyType)
        {
            ((History)history).HistoryType = (HistoryType)historyType;
        }

        internal static object GetSupplementalFileManager(object framework)
        {
            return ((ActFramework)framework).SupplementalFileManager;
        }

        /// <summary>
        /// Creates an attachment for the file path with the given display name, and mate and
        /// isShortcut pass straight through to CreateAttachment.
        /// </summary>
        internal static object CreateSupplementalAttachment(object fileManager, AttachmentMate mate, object filePath, object displayName, bool isShortcut)
        {
            return ((SupplementalFileManager)fileManager).CreateAttachment(mate, (string)filePath, (string)displayName, isShortcut);
        }
    }
}
