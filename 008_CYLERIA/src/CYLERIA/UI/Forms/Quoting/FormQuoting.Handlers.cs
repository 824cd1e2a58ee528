/*
 * Handles the quoting form's events. It styles rich-edit table header cells and paragraphs from
 * the loaded quoting settings, and reloads settings and the tax grid after the settings dialog. It
 * also turns an exported quote PDF into an opened file, an email, or a history record with the PDF
 * attached. Both the send and save paths first call ExportQuotePdf(false), stop on an empty path,
 * and then write the form's values back to the opportunity through SaveOpportunityFields. The
 * quotingSettings, opportunity, application and editor fields are shared state that these handlers
 * read but do not create.
 */
using System;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.SupplementalFiles;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit.API.Native;
using Act.UI;
using CYLERIA.Utils.Quoting;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using PELTERIA.QuotingUI;
using System.Runtime.CompilerServices;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : XtraForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCellCharacterFormat(RichEditDocumentServer server, TableCell cell)
        {
            // The cell shading and the character back color both come from the header background
            // setting, so the text background matches the cell.
            SetCellBackgroundColor(cell, ColorFromArgb(GetHeaderBackgroundColor(quotingSettings)));
            // Character changes are made inside a begin/end update pair on the server's document,
            // and EndCharacterUpdate below commits them.
            CharacterProperties characterProperties = (CharacterProperties)BeginCharacterUpdate(GetServerDocument(server), GetCellRange(cell));
            SetFontName(characterProperties, GetHeaderFont(quotingSettings));
            characterProperties.FontSize = GetHeaderFontSize(quotingSettings);
            characterProperties.ForeColor = ColorFromArgb(GetHeaderForegroundColor(quotingSettings));
            characterProperties.BackColor = ColorFromArgb(GetHeaderBackgroundColor(quotingSettings));
            // Italic and bold are each derived from the same header font-properties value.
            characterProperties.Italic = IsItalicFont(GetHeaderFontProperties(quotingSettings));
            characterProperties.Bold = IsBoldFont(GetHeaderFontProperties(quotingSettings));
            EndCharacterUpdate(GetServerDocument(server), characterProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyParagraphAlignment(RichEditDocumentServer server, DocumentRange range, ParagraphAlignment alignment)
        {
            // The alignment reaches the whole range only once EndParagraphUpdate runs, the same
            // pairing as for character updates.
            ParagraphProperties paragraphProperties = (ParagraphProperties)BeginParagraphUpdate(GetServerDocument(server), range);
            paragraphProperties.Alignment = alignment;
            EndParagraphUpdate(GetServerDocument(server), paragraphProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSettingsClick(object sender, EventArgs e)
        {
            FormQuotingSettings settingsForm = new FormQuotingSettings();
            try
            {
                // Settings and the tax grid are reloaded only on OK, so a cancelled dialog leaves
                // the form's current settings as they were.
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    LoadSettings();
                    LoadTaxGridData();
                }
            }
            finally
            {
                // The finally block disposes the dialog even if LoadSettings or LoadTaxGridData
                // throws.
                if (settingsForm != null)
                {
                    settingsForm.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSendEmailClick(object sender, EventArgs e)
        {
            string pdfPath = ExportQuotePdf(false);
            // An empty path means no PDF was made (the failure has been shown): nothing is saved or sent.
            if (pdfPath == "")
            {
                return;
            }
            // Opportunity fields are written before opening or mailing, so they are saved even if
            // the email dialog is then cancelled.
            SaveOpportunityFields();
            if (includeFeesCheck.Checked)
            {
                // When includeFeesCheck is ticked, the exported PDF is passed to StartProcess.
                // This is independent of the email branch, so both can run.
                StartProcess(pdfPath);
            }
            if (includeTaxCheck.Checked)
            {
                FormQuotingEmail formQuotingEmail = new FormQuotingEmail();
                try
                {
                    // The email gets a copy in folderPath named "Quote" plus the sanitised
                    // file-name text plus ".pdf". The subject uses the raw text instead.
                    string text = Path.Combine(folderPath, string.Concat("Quote", ToSafeFileName(fileNameEdit.Text), ".pdf"));
                    CopyFile(pdfPath, text);
                    SetOpportunity(formQuotingEmail, opportunity);
                    SetEmail(formQuotingEmail, GetValidEmailAddress((Contact)contactComboBox.SelectedItem));
                    SetQuoteFile(formQuotingEmail, text);
                    SetSubject(formQuotingEmail, string.Concat("Quote", fileNameEdit.Text, "-email"));
                    SetBody(formQuotingEmail, GetEmailBody(quotingSettings));
                    formQuotingEmail.ShowDialog();
                    // The copy is deleted after the modal dialog closes. Only disposal sits in
                    // finally, so if ShowDialog throws, the copy stays on disk.
                    DeleteFile(text);
                }
                finally
                {
                    if (formQuotingEmail != null)
                    {
                        formQuotingEmail.Dispose();
                    }
                }
            }
            // DialogResult is set to OK whether or not either box was ticked.
            DialogResult = DialogResult.OK;
        }

        #region Utilities
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SaveOpportunityFields()
        {
            // Each value goes to a field looked up by a GetString key. The expiry date feeds both
            // the estimated and actual close dates. Update() at the end persists the changes, so
            // it must stay last.
            SetPropertyValue(FindMutableField(GetString(502)), opportunity, fileNameEdit.Text);
            SetPropertyValue(FindMutableField(GetString(358)), opportunity, taxSpinEdit.Value);
            SetPropertyValue(FindMutableField(GetString(418)), opportunity, discountSpinEdit.Value);
            SetPropertyValue(FindMutableField(GetString(554)), opportunity, optionsComboBox.Text);
            SetEstimatedCloseDate(opportunity, expiryDateEdit.DateTime);
            SetPropertyValue(FindMutableField(GetString(466)), opportunity, startDateEdit.DateTime);
            SetActualCloseDate(opportunity, expiryDateEdit.DateTime);
            opportunity.Update();
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormLoad(object sender, EventArgs e)
        {
            InitializeQuoteForm(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSendEmailDefaultChecked(object sender, EventArgs e)
        {
            // This forces the email branch on and then runs the send handler directly. Null sender
            // and args are harmless because OnSendEmailClick uses neither.
            this.includeTaxCheck.Checked = true;
            this.OnSendEmailClick(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFileNameEditShown(object sender, EventArgs e)
        {
            // The BuildQuoteReference(true) result replaces any text already in the box.
            this.fileNameEdit.Text = this.BuildQuoteReference(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSaveQuoteClick(object sender, EventArgs e)
        {
            string pdfPath = this.ExportQuotePdf(false);
            if (pdfPath == "")
            {
                return;
            }
            this.SaveOpportunityFields();
            // The history is linked to this opportunity and carries no system history type. Its
            // attachment is a copy of the PDF, using the same "Quote" file name as the email path.
            object history = CreateHistoryRecord(GetHistories(application.ActFramework));
            SetOpportunityList(history, GetOpportunityListFor(GetOpportunities(application.ActFramework), opportunity));
            SetHistoryType(history, new HistoryType(SystemHistoryType.None));
            SetAttachment(history, CreateSupplementalAttachment(GetSupplementalFileManager(application.ActFramework), AttachmentMate.Copy, pdfPath, string.Concat("Quote", ToSafeFileName(fileNameEdit.Text), ".pdf"), false));
            // The current user is set as both manager and creator. The start and end times come
            // from separate GetCurrentTime calls.
            SetManagerId(history, GetUserId(GetCurrentUser(application.ActFramework)));
            SetCreatorId(history, GetUserId(GetCurrentUser(application.ActFramework)));
            SetStartTime(history, GetCurrentTime());
            SetEndTime(history, GetCurrentTime());
            SaveHistory(history);
            // The confirmation appears only after SaveHistory returns.
            FlexiMessageBox.Show("Quote Saved.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit Dispose. When disposing is false, only
            // the base class runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
