/*
 * Static helpers on DocumentSettingsForm, each of which takes loosely typed object arguments,
 * casts them to a concrete type and does exactly one member access or call. They cover control
 * text, colors and fonts, modal dialogs, DataGridView rows and columns, ComboBox items, and the
 * fields of ConfigurationItem, its TemplateItem and CurrencyObject. None of them keeps state:
 * every value comes in through parameters and leaves as the return value, so the order of calls is
 * up to the caller. A wrong argument type shows up only at run time, as an InvalidCastException
 * from the cast, and a null target object fails with a NullReferenceException on the member
 * access. LoadConfiguration yields a ConfigurationItem that the field getters read and the field
 * setters write, and IsConfigurationValid hands it back to SaveConfiguration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using Quoting4ActLanguage;
using Newtonsoft.Json;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using DevExpress.XtraRichEdit.Model;

namespace Act4Quote
{
    public partial class DocumentSettingsForm : Form
    {
        /// <summary>
        /// Calls Bootstrap.Bootstrapper.Warmup with no arguments and passes nothing back, so
        /// whatever it prepares lives outside this class, which holds no state of its own.
        /// </summary>
        internal static void InitializeApplication()
        {
            Bootstrap.Bootstrapper.Warmup();
        }

        /// <summary>
        /// Returns the LanguageSelector from its static GetInstance as a plain object.
        /// GetLocalizedString casts it back, so only a LanguageSelector may be passed there.
        /// </summary>
        internal static object GetLanguageSelector()
        {
            return LanguageSelector.GetInstance();
        }

        /// <summary>
        /// Returns the constant true whatever the state; AlwaysFalse below is its counterpart.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Shows any CommonDialog modally, such as the ColorDialog, FontDialog or FileDialog read
        /// by the helpers below. The result is OK when the user confirmed and Cancel otherwise, so
        /// read the dialog only after an OK.
        /// </summary>
        internal static DialogResult ShowCommonDialog(object dialog)
        {
            return ((CommonDialog)dialog).ShowDialog();
        }

        /// <summary>
        /// FileName is an empty string when nothing was chosen, so check the ShowCommonDialog
        /// result first.
        /// </summary>
        internal static object GetFileName(object dialog)
        {
            return ((FileDialog)dialog).FileName;
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// Returns Text as object. IsTextEmpty, TrimText and AreStringsEqual cast it back to
        /// string.
        /// </summary>
        internal static object GetControlText(object control)
        {
            return ((Control)control).Text;
        }

        /// <summary>
        /// Passes the integer id to CryptoHelper.DecryptString and returns its string unchanged.
        /// The id picks which stored string comes back, and nothing here caches or checks the
        /// result.
        /// </summary>
        internal static string LoadItem(int id)
        {
            return Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }

        /// <summary>
        /// Casts the selector from GetLanguageSelector and looks up key through GetString. A key
        /// that is not a string throws InvalidCastException before the lookup runs.
        /// </summary>
        internal static string GetLocalizedString(object selector, object key)
        {
            return ((LanguageSelector)selector).GetString((string)key);
        }

        /// <summary>
        /// string.Concat treats a null operand as empty, so ConcatStrings(null, "x") yields "x"
        /// instead of throwing.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static Color WhiteColor()
        {
            return Color.White;
        }

        internal static Color BlackColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Asks the ConfigurationFile to load and return a ConfigurationItem. That item is the
        /// argument the field getters and setters below expect.
        /// </summary>
        internal static ConfigurationItem LoadConfiguration(object file)
        {
            return ((QuoteSettingsStorage.ConfigurationFile)file).LoadConfiguration();
        }

        /// <summary>
        /// Each ConfigurationItem getter casts item and returns one field as stored, with no
        /// conversion or fallback value.
        /// </summary>
        internal static string GetImagePath(object item)
        {
            return ((ConfigurationItem)item).imagePath;
        }

        internal static string GetFooterText(object item)
        {
            return ((ConfigurationItem)item).footerText;
        }

        internal static string GetQuotePrefix(object item)
        {
            return ((ConfigurationItem)item).quoteProffix;
        }

        internal static string GetSaleTaxNumber(object item)
        {
            return ((ConfigurationItem)item).saleTaxNumber;
        }

        internal static string GetDisclaimerText(object item)
        {
            return ((ConfigurationItem)item).disclaimerText;
        }

        internal static string GetEmailContact(object item)
        {
            return ((ConfigurationItem)item).emailcontant;
        }

        internal static string GetSuffix(object item)
        {
            return ((ConfigurationItem)item).Suffix;
        }

        /// <summary>
        /// colorName is stored as an int, not as a text name. ColorFromArgb is the helper here that
        /// builds a Color from an int.
        /// </summary>
        internal static int GetColorName(object item)
        {
            return ((ConfigurationItem)item).colorName;
        }

        /// <summary>
        /// Calls string.Equals on the first argument, which is an ordinal, case-sensitive match. A
        /// null text throws NullReferenceException, unlike AreStringsEqual, which uses == and
        /// returns true for two nulls.
        /// </summary>
        internal static bool IsTextEqual(object text, object other)
        {
            return ((string)text).Equals((string)other);
        }

        /// <summary>
        /// This checks nothing itself: it writes item through ConfigurationFile.SaveConfiguration
        /// and returns that call's bool, so calling it always triggers a save.
        /// </summary>
        internal static bool IsConfigurationValid(object file, object item)
        {
            return ((QuoteSettingsStorage.ConfigurationFile)file).SaveConfiguration((ConfigurationItem)item);
        }

        /// <summary>
        /// The message box has only an OK button, so the result is normally DialogResult.OK.
        /// </summary>
        internal static DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// Builds a Color from a packed 32-bit value with alpha in the top byte, then red, green
        /// and blue. For example, -16777216 is 0xFF000000, opaque black, and -1 is opaque white,
        /// the value Color.White.ToArgb() gives.
        /// </summary>
        internal static Color ColorFromArgb(int argb)
        {
            return Color.FromArgb(argb);
        }

        internal static void SetBackColor(object control, Color color)
        {
            ((Control)control).BackColor = color;
        }

        internal static Color GetBackColor(object control)
        {
            return ((Control)control).BackColor;
        }

        internal static int GetFontColor(object item)
        {
            return ((ConfigurationItem)item).FontColor;
        }

        internal static void SetForeColor(object control, Color color)
        {
            ((Control)control).ForeColor = color;
        }

        /// <summary>
        /// Font name and size are kept as separate string and float fields. Building a Font from
        /// them for SetControlFont is left to the caller.
        /// </summary>
        internal static string GetTitleFont(object item)
        {
            return ((ConfigurationItem)item).titleFont;
        }

        internal static float GetTitleFontSize(object item)
        {
            return ((ConfigurationItem)item).titlefontSize;
        }

        /// <summary>
        /// The argument must be a System.Drawing.Font, such as the one GetSelectedFont returns
        /// after a FontDialog closes with OK.
        /// </summary>
        internal static void SetControlFont(object control, object font)
        {
            ((Control)control).Font = (Font)font;
        }

        internal static string GetTableFont(object item)
        {
            return ((ConfigurationItem)item).tableFont;
        }

        internal static float GetTableFontSize(object item)
        {
            return ((ConfigurationItem)item).tablefontSize;
        }

        /// <summary>
        /// Returns the grid's live row collection. Changes made through AddGridRow or ClearGridRows
        /// on it show in the grid at once.
        /// </summary>
        internal static object GetGridRows(object grid)
        {
            return ((DataGridView)grid).Rows;
        }

        /// <summary>
        /// Adds one row from the values array, one value per column in column order, and returns
        /// the new row's index. A grid with no columns throws InvalidOperationException here, so
        /// AddGridColumn must come first.
        /// </summary>
        internal static int AddGridRow(object rows, object values)
        {
            return ((DataGridViewRowCollection)rows).Add((object[])values);
        }

        internal static void ClearGridRows(object rows)
        {
            ((DataGridViewRowCollection)rows).Clear();
        }

        internal static object GetGridColumns(object grid)
        {
            return ((DataGridView)grid).Columns;
        }

        /// <summary>
        /// Clearing the columns also removes every row, since a row cannot exist without columns.
        /// </summary>
        internal static void ClearGridColumns(object columns)
        {
            ((DataGridViewColumnCollection)columns).Clear();
        }

        /// <summary>
        /// Adds a text-box column named columnName with headerText as its caption and returns the
        /// column's index, which GetGridColumnAt accepts.
        /// </summary>
        internal static int AddGridColumn(object columns, object columnName, object headerText)
        {
            return ((DataGridViewColumnCollection)columns).Add((string)columnName, (string)headerText);
        }

        internal static object GetGridColumnAt(object columns, int index)
        {
            return ((DataGridViewColumnCollection)columns)[index];
        }

        /// <summary>
        /// With NotSortable, header clicks do not reorder rows, so a row's index stays the position
        /// it was added at.
        /// </summary>
        internal static void SetColumnSortMode(object column, DataGridViewColumnSortMode sortMode)
        {
            ((DataGridViewColumn)column).SortMode = sortMode;
        }

        internal static string GetCurrencyName(object currency)
        {
            return ((CurrencyObject)currency).Name;
        }

        internal static bool IsCurrencyDefault(object currency)
        {
            return ((CurrencyObject)currency).IsDefault;
        }

        internal static object GetGridRowAt(object rows, int index)
        {
            return ((DataGridViewRowCollection)rows)[index];
        }

        internal static void SetRowSelected(object band, bool selected)
        {
            ((DataGridViewBand)band).Selected = selected;
        }

        /// <summary>
        /// Image.FromFile keeps the file open until the Image is disposed. It throws
        /// FileNotFoundException for a missing path and OutOfMemoryException for a file that is not
        /// a supported image format.
        /// </summary>
        internal static object LoadImageFromFile(object path)
        {
            return Image.FromFile((string)path);
        }

        internal static void SetPictureSizeMode(object pictureBox, PictureBoxSizeMode sizeMode)
        {
            ((PictureBox)pictureBox).SizeMode = sizeMode;
        }

        internal static void SetPictureImage(object pictureBox, object image)
        {
            ((PictureBox)pictureBox).Image = (Image)image;
        }

        internal static void SetImagePath(object item, object value)
        {
            ((ConfigurationItem)item).imagePath = (string)value;
        }

        internal static void SetFooterText(object item, object value)
        {
            ((ConfigurationItem)item).footerText = (string)value;
        }

        internal static void SetQuotePrefix(object item, object value)
        {
            ((ConfigurationItem)item).quoteProffix = (string)value;
        }

        internal static void SetSaleTaxNumber(object item, object value)
        {
            ((ConfigurationItem)item).saleTaxNumber = (string)value;
        }

        internal static void SetDisclaimerText(object item, object value)
        {
            ((ConfigurationItem)item).disclaimerText = (string)value;
        }

        internal static void SetEmailContact(object item, object value)
        {
            ((ConfigurationItem)item).emailcontant = (string)value;
        }

        internal static void SetSuffix(object item, object value)
        {
            ((ConfigurationItem)item).Suffix = (string)value;
        }

        internal static void SetColorName(object item, int value)
        {
            ((ConfigurationItem)item).colorName = value;
        }

        internal static Color GetForeColor(object control)
        {
            return ((Control)control).ForeColor;
        }

        internal static void SetFontColor(object item, int value)
        {
            ((ConfigurationItem)item).FontColor = value;
        }

        /// <summary>
        /// Returns the control's current Font. GetFontName and GetFontSize split it into the string
        /// and float that the title and table font setters store.
        /// </summary>
        internal static object GetControlFont(object control)
        {
            return ((Control)control).Font;
        }

        internal static object GetFontName(object font)
        {
            return ((Font)font).Name;
        }

        internal static void SetTitleFont(object item, object value)
        {
            ((ConfigurationItem)item).titleFont = (string)value;
        }

        /// <summary>
        /// Size is measured in the font's Unit, which is points unless the font was built
        /// otherwise.
        /// </summary>
        internal static float GetFontSize(object font)
        {
            return ((Font)font).Size;
        }

        internal static void SetTitleFontSize(object item, float value)
        {
            ((ConfigurationItem)item).titlefontSize = value;
        }

        internal static void SetTableFont(object item, object value)
        {
            ((ConfigurationItem)item).tableFont = (string)value;
        }

        internal static void SetTableFontSize(object item, float value)
        {
            ((ConfigurationItem)item).tablefontSize = value;
        }

        /// <summary>
        /// Follow the IEnumerator protocol: call MoveToNextItem and read GetCurrent only after it
        /// returned true, since Current is undefined before the first move and after the end.
        /// Release the enumerator with DisposeObject when it implements IDisposable.
        /// </summary>
        internal static object GetItemEnumerator(object enumerable)
        {
            return ((System.Collections.IEnumerable)enumerable).GetEnumerator();
        }

        internal static object GetCurrent(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        internal static object GetRowCells(object row)
        {
            return ((DataGridViewRow)row).Cells;
        }

        internal static object GetCellAt(object cells, int index)
        {
            return ((DataGridViewCellCollection)cells)[index];
        }

        /// <summary>
        /// Value can be null for an empty cell, so compare it with AreStringsEqual rather than
        /// IsTextEqual.
        /// </summary>
        internal static object GetCellValue(object cell)
        {
            return ((DataGridViewCell)cell).Value;
        }

        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// float.Parse uses the current culture, so "1,5" gives 1.5 in a comma-decimal culture but
        /// 15 in en-US, where the comma is a group separator. Invalid text throws FormatException,
        /// and null throws ArgumentNullException.
        /// </summary>
        internal static float ParseFloat(object text)
        {
            return float.Parse((string)text);
        }

        internal static bool MoveToNextItem(object enumerator)
        {
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// Read only after ShowCommonDialog returned OK; otherwise the dialog holds the color it
        /// started with.
        /// </summary>
        internal static Color GetSelectedColor(object dialog)
        {
            return ((ColorDialog)dialog).Color;
        }

        /// <summary>
        /// Setting the Font before ShowCommonDialog makes the dialog open on that font.
        /// </summary>
        internal static void SetSelectedFont(object dialog, object font)
        {
            ((FontDialog)dialog).Font = (Font)font;
        }

        internal static object GetSelectedFont(object dialog)
        {
            return ((FontDialog)dialog).Font;
        }

        /// <summary>
        /// Shows the Visual Basic InputBox with a prompt, a title and a pre-filled default at xPos
        /// and yPos, measured in twips, where -1 centers on that axis. It returns the typed text,
        /// or an empty string on cancel, which IsTextEmpty detects.
        /// </summary>
        internal static object PromptForInput(object prompt, object title, object defaultResponse, int xPos, int yPos)
        {
            return Microsoft.VisualBasic.Interaction.InputBox((string)prompt, (string)title, (string)defaultResponse, xPos, yPos);
        }

        /// <summary>
        /// Both null and "" count as empty, but whitespace such as "  " does not, so trim first
        /// with TrimText.
        /// </summary>
        internal static bool IsTextEmpty(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }

        internal static void SetCurrencyName(object currency, object name)
        {
            ((CurrencyObject)currency).Name = (string)name;
        }

        internal static object GetSelectedGridRows(object grid)
        {
            return ((DataGridView)grid).SelectedRows;
        }

        /// <summary>
        /// Works on any System.Windows.Forms.BaseCollection. The DataGridViewSelectedRowCollection
        /// from GetSelectedGridRows is one, so this gives the number of selected rows.
        /// </summary>
        internal static int GetCollectionCount(object collection)
        {
            return ((BaseCollection)collection).Count;
        }

        /// <summary>
        /// Selected rows are not necessarily in grid order, so use GetBandIndex for a row's
        /// position in the grid.
        /// </summary>
        internal static object GetSelectedRowAt(object rows, int index)
        {
            return ((DataGridViewSelectedRowCollection)rows)[index];
        }

        internal static int GetBandIndex(object band)
        {
            return ((DataGridViewBand)band).Index;
        }

        /// <summary>
        /// List.RemoveAt shifts every later element down by one. When removing several indices,
        /// remove the highest first, or the later indices point at the wrong currency. An index
        /// outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        internal static void RemoveCurrencyAt(object currencies, int index)
        {
            ((List<CurrencyObject>)currencies).RemoveAt(index);
        }

        internal static void SetCurrencyIsDefault(object currency, bool value)
        {
            ((CurrencyObject)currency).IsDefault = value;
        }

        /// <summary>
        /// A null text throws NullReferenceException here, since Trim is called on it directly.
        /// </summary>
        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        /// <summary>
        /// The TemplateItem setters mirror the ConfigurationItem setters field for field, with the
        /// same names and types, so a template can be filled from the current settings one field at
        /// a time.
        /// </summary>
        internal static void SetTemplateName(object template, object name)
        {
            ((ConfigurationItem.TemplateItem)template).Name = (string)name;
        }

        internal static void SetTemplateColorName(object template, int value)
        {
            ((ConfigurationItem.TemplateItem)template).colorName = value;
        }

        internal static void SetTemplateDisclaimerText(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).disclaimerText = (string)value;
        }

        internal static void SetTemplateEmailContact(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).emailcontant = (string)value;
        }

        internal static void SetTemplateFontColor(object template, int value)
        {
            ((ConfigurationItem.TemplateItem)template).FontColor = value;
        }

        internal static void SetTemplateFooterText(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).footerText = (string)value;
        }

        internal static void SetTemplateImagePath(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).imagePath = (string)value;
        }

        internal static void SetTemplateTableFont(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).tableFont = (string)value;
        }

        internal static void SetTemplateTableFontSize(object template, float value)
        {
            ((ConfigurationItem.TemplateItem)template).tablefontSize = value;
        }

        internal static void SetTemplateTitleFont(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).titleFont = (string)value;
        }

        internal static void SetTemplateTitleFontSize(object template, float value)
        {
            ((ConfigurationItem.TemplateItem)template).titlefontSize = value;
        }

        internal static void SetTemplateQuotePrefix(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).quoteProffix = (string)value;
        }

        internal static void SetTemplateSuffix(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).Suffix = (string)value;
        }

        internal static void SetTemplateSaleTaxNumber(object template, object value)
        {
            ((ConfigurationItem.TemplateItem)template).saleTaxNumber = (string)value;
        }

        internal static object GetComboItems(object comboBox)
        {
            return ((ComboBox)comboBox).Items;
        }

        internal static void ClearComboItems(object items)
        {
            ((ComboBox.ObjectCollection)items).Clear();
        }

        /// <summary>
        /// ToArray makes a new array of the list's references. Because arrays of reference types
        /// are covariant, AddComboItems can cast this TemplateItem[] to object[] and add every
        /// template in one AddRange call.
        /// </summary>
        internal static object ToTemplateArray(object templates)
        {
            return ((List<ConfigurationItem.TemplateItem>)templates).ToArray();
        }

        internal static void AddComboItems(object items, object values)
        {
            ((ComboBox.ObjectCollection)items).AddRange((object[])values);
        }

        /// <summary>
        /// The template getters return object for string fields, which the object-taking
        /// ConfigurationItem setters accept as is. They return int or float for the numeric fields,
        /// matching SetColorName, SetFontColor and the font size setters.
        /// </summary>
        internal static object GetTemplateImagePath(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).imagePath;
        }

        internal static object GetTemplateFooterText(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).footerText;
        }

        internal static object GetTemplateQuotePrefix(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).quoteProffix;
        }

        internal static object GetTemplateSuffix(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).Suffix;
        }

        internal static object GetTemplateSaleTaxNumber(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).saleTaxNumber;
        }

        internal static object GetTemplateDisclaimerText(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).disclaimerText;
        }

        internal static object GetTemplateEmailContact(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).emailcontant;
        }

        internal static int GetTemplateColorName(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).colorName;
        }

        internal static int GetTemplateFontColor(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).FontColor;
        }

        internal static object GetTemplateTitleFont(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).titleFont;
        }

        internal static float GetTemplateTitleFontSize(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).titlefontSize;
        }

        internal static object GetTemplateTableFont(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).tableFont;
        }

        internal static float GetTemplateTableFontSize(object template)
        {
            return ((ConfigurationItem.TemplateItem)template).tablefontSize;
        }
    }
}
