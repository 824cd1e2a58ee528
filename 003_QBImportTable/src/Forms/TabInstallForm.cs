/*
 * Runs a dialog that adds a field block to a layout file and saves the result as a new file beside
 * the original. The user either keeps the first check edit set, which takes the current view's
 * primary layout from the layout designer manager, or picks a file through a browse dialog that
 * opens in the workgroup layouts folder. On OK the layout text goes through the formatter, the
 * view-specific field template is inserted before the first anchor found, the formatter summarizes
 * the text, and the result is written out before the layout lists are refreshed. Any failure along
 * that path is shown in an error box and leaves the form open.
 */
using Act.Framework.SupplementalFiles;
using Act.Shared.Diagnostics;
using Act.UI;
using Act.UI.LayoutDesigner;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DorleTro.Shared;
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace QBImportTable.Forms
{
    /// <summary>
    /// The form holds no state of its own beyond its controls; btnOk_Click reads the check edit and
    /// text box at click time.
    /// </summary>
    public class TabInstallForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Passed to GetTypePath in GetLayoutsFolder to locate the folder the browse dialog starts
        /// in.
        /// </summary>
        private const SupplementalType LayoutsSupplementalType = (SupplementalType)4;

        /// <summary>
        /// Static, so every instance of the form shares the one host application object for views,
        /// layouts and supplemental files.
        /// </summary>
        private static ActApplication _app = (ActApplication)Act.UI.ActApplication.Instance;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage uxTab;
        private DevExpress.XtraEditors.LabelControl lblUse;
        private DevExpress.XtraEditors.CheckEdit checkNoLoyaltyPoints;
        private DevExpress.XtraEditors.CheckEdit checkReset;
        private DevExpress.XtraEditors.TextEdit txtNewLayoutName;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnExit;

        public TabInstallForm()
        {
            InitializeComponent();
        }

        private void TabInstallForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both check edits share this handler and the same RadioGroupIndex, so checking one clears
        /// the other. Because the test reads only checkNoLoyaltyPoints, the path box and browse
        /// button are enabled exactly when the file option is the one selected.
        /// </summary>
        private void checkNoLoyaltyPoints_CheckedChanged(object sender, EventArgs e)
        {
            // The text box is read-only, so a path can only get there through btnBrowse_Click.
            txtNewLayoutName.Enabled = !checkNoLoyaltyPoints.Checked;
            btnBrowse.Enabled = !checkNoLoyaltyPoints.Checked;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns the current primary Layout for the current View whether it is a list or a detail.
        /// </summary>
        /// <rereturns>
        /// LayoutFileInfo of the current primary layout
        /// </rereturns>
        private LayoutFileInfo GetPrimaryLayout()
        {
            // The layout type comes from the active view, so a company list yields the company's
            // current layout.
            LayoutType listType = GetCurrentEntityType();

            return _app.UILayoutDesignerManager.GetCurrentLayout(listType);
        }

        /// <summary>
        /// Returns the layout type that matches the current View.
        /// </summary>
        private LayoutType GetCurrentEntityType()
        {
            // Contact is the fallback: a view matching none of the checks below still yields
            // LayoutType.Contact.
            LayoutType listType = LayoutType.Contact;

            if (_app.CurrentView is IContactDetailView
                || _app.CurrentView is IContactListView)
            {
                listType = LayoutType.Contact;
            }
            else if (_app.CurrentView is ICompanyDetailView
                || _app.CurrentView is ICompanyListView)
            {
                listType = LayoutType.Company;
            }
            else if (_app.CurrentView is IGroupDetailView
                || _app.CurrentView is IGroupListView)
            {
                listType = LayoutType.Group;
            }
            else if (_app.CurrentView is IOpportunityDetailView
                || _app.CurrentView is IOpportunityView)
            {
                listType = LayoutType.Opportunity;
            }

            return listType;
        }

        /// <summary>
        /// Creates a LayoutFileInfo object for the given layout file.
        /// </summary>
        /// <param name="fileName">
        /// Name of the layout file (BaseName).
        /// </param>
        /// <returns>
        /// LayoutFileInfo - layout of the file
        /// </returns>
        private LayoutFileInfo GetLayoutInfoFromCurrentFile(string fileName)
        {
            // Used only on the browsed-file path. The formatter calls later use this object's
            // layoutType, while the template choice depends on the current view.
            LayoutFileInfo aNewFile = LayoutFileInfo.CreateLayoutFileInfo(fileName);
            return aNewFile;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string results;
            try
            {
                LayoutFieldResolver.LayoutFieldFormatter formatter = new LayoutFieldResolver.LayoutFieldFormatter();
                LayoutFileInfo currentFile;

                // Checked means the primary layout of the current view is used, so no file name is
                // needed.
                if (checkNoLoyaltyPoints.Checked)
                {
                    currentFile = GetPrimaryLayout();
                }
                else
                {
                    if (string.IsNullOrEmpty(txtNewLayoutName.Text))
                    {
                        MessageBox.Show("Please choose a layout file to modify.",
                            AssemblyInfo.AssemblyHelper.GetLabelA(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    currentFile = GetLayoutInfoFromCurrentFile(txtNewLayoutName.Text);
                }

                string fileName = currentFile.fileName;
                // The whole file is read into memory; every later step edits this one string
                // before a single write.
                results = File.ReadAllText(fileName, Encoding.UTF8);
                // The formatter's output replaces the text, so the anchor search runs on the
                // formatted layout, not the raw file.
                results = formatter.BuildFieldList(currentFile.layoutType, results);

                // RemoveEmptyEntries matters here: an empty anchor would match at index 0 in any
                // layout and insert the block at the very start.
                string[] anchorLines = Properties.Resources.LayoutAnchorLines.Split(
                    new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                bool found = false;
                string fieldTemplate = "";

                // Contact views and any view that is not an opportunity view get the general
                // template; only opportunity views get their own.
                if (_app.CurrentView is IContactView
                    || _app.CurrentView is IContactDetailView
                    || _app.CurrentView is IContactListView)
                {
                    fieldTemplate = Properties.Resources.LayoutFieldTemplate;
                }
                else if (_app.CurrentView is IOpportunityView
                    || _app.CurrentView is IOpportunityViewBase
                    || _app.CurrentView is IOpportunityDetailView)
                {
                    fieldTemplate = Properties.Resources.LayoutOpportunityFieldTemplate;
                }
                else
                {
                    fieldTemplate = Properties.Resources.LayoutFieldTemplate;
                }

                //
                // insert the field block in front of the first anchor found in the layout
                //
                foreach (string anchorLine in anchorLines)
                {
                    // The anchors run in resource order, and the block is inserted once, in front
                    // of the first occurrence of the first anchor present.
                    int anchorIndex = results.IndexOf(anchorLine, StringComparison.Ordinal);
                    if (anchorIndex >= 0)
                    {
                        found = true;
                        // Inserting at the anchor's index puts the block directly before it. With
                        // an anchor at index 120, the template and a newline occupy the text from
                        // 120 on, and the anchor moves back by their combined length.
                        results = results.Insert(anchorIndex, fieldTemplate + Environment.NewLine);
                        break;
                    }
                }

                if (!found)
                {
                    // Throwing here skips the write, so no output file is created when the layout
                    // has none of the anchors; the catch shows this message.
                    throw new Exception(Properties.Resources.strQSaleBasePointsLayoutDialogMsg);
                }

                results = formatter.BuildLayoutSummary(currentFile.layoutType, results);

                //
                // save the new layout next to the original one
                //
                string newFileName = Path.Combine(Path.GetDirectoryName(fileName),
                    Path.GetFileNameWithoutExtension(fileName) + "-Custom" + Path.GetExtension(fileName));
                File.WriteAllText(newFileName, results, Encoding.UTF8);

                // The refresh runs before the prompt below, so the new file is already in the
                // layout lists when it may be made current.
                _app.UILayoutDesignerManager.RefreshAvailableLayouts();
                _app.UILayoutDesignerManager.RefreshLayoutLists();

                // Only the primary-layout path offers to switch layouts; the browsed-file path
                // just reports success.
                if (checkNoLoyaltyPoints.Checked)
                {
                    bool makeCurrent = MessageBox.Show("The layout " + Path.GetFileNameWithoutExtension(fileName)
                        + " has been updated. Do you want to make the new layout the current layout?",
                        AssemblyInfo.AssemblyHelper.GetLabelA(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    if (makeCurrent)
                    {
                        // The new file is wrapped afresh from its path, so the current layout
                        // becomes the -Custom copy, not the original.
                        LayoutFileInfo newFile = LayoutFileInfo.CreateLayoutFileInfo(newFileName);
                        _app.UILayoutDesignerManager.SetCurrentLayout(newFile);
                    }
                }
                else
                {
                    MessageBox.Show("The layout " + Path.GetFileNameWithoutExtension(fileName) + " has been updated.",
                        AssemblyInfo.AssemblyHelper.GetLabelA(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Reached only when every step succeeded; on an exception the form stays open so
                // the user can choose again.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, AssemblyInfo.AssemblyHelper.GetLabelA(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            bool res;
            // Disposed in the finally block, so the dialog's resources are released whether or not
            // the user confirms.
            OpenFileDialog toSave = new OpenFileDialog();
            try
            {
                toSave.Filter = Properties.Resources.strLayoutSaveDialogFilter;
                toSave.Multiselect = false;
                toSave.RestoreDirectory = false;
                // Starts in the workgroup layouts folder rather than the last folder used, since
                // RestoreDirectory is off.
                toSave.InitialDirectory = GetLayoutsFolder();
                toSave.ShowHelp = false;
                res = (toSave.ShowDialog() == DialogResult.OK);
                if (res)
                {
                    // The full path is stored; btnOk_Click passes it straight to
                    // LayoutFileInfo.CreateLayoutFileInfo.
                    txtNewLayoutName.Text = toSave.FileName;
                }
            }
            finally
            {
                toSave.Dispose();
            }
        }

        public string GetLayoutsFolder()
        {
            string LAYOUTS_FOLDER = "";

            LAYOUTS_FOLDER =
                _app.ActFramework.SupplementalFileManager.Workgroup.GetTypePath(LayoutsSupplementalType, true);

            // Guarantees a trailing backslash, so a folder returned as C:\X comes back as C:\X\,
            // while C:\X\ is left unchanged.
            if (!LAYOUTS_FOLDER.Substring(LAYOUTS_FOLDER.Length - 1, 1).Equals(@"\"))
            {
                LAYOUTS_FOLDER = LAYOUTS_FOLDER + @"\";
            }

            return LAYOUTS_FOLDER;
        }

        /// <summary>
        /// Releases resources held by the form.
        /// </summary>
        /// <param name="disposing">
        /// Whether to release resources held by the form.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose call, not from a finalizer, and
            // only if the designer created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <remarks>
        /// Caution: Do not modify the contents of this method with the
        /// code editor; it is edited using Forms designer. 
        /// </remarks>
        private void InitializeComponent()
        {
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.uxTab = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.lblUse = new DevExpress.XtraEditors.LabelControl();
            this.checkNoLoyaltyPoints = new DevExpress.XtraEditors.CheckEdit();
            this.checkReset = new DevExpress.XtraEditors.CheckEdit();
            this.txtNewLayoutName = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnExit = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNoLoyaltyPoints.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkReset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewLayoutName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowMoreCommandsButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowQatLocationSelector = false;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(643, 32);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // uxTab
            // 
            this.uxTab.Name = "uxTab";
            this.uxTab.Text = "uxTab";
            // 
            // lblUse
            // 
            this.lblUse.Location = new System.Drawing.Point(12, 49);
            this.lblUse.Name = "lblUse";
            this.lblUse.Size = new System.Drawing.Size(327, 13);
            this.lblUse.TabIndex = 2;
            this.lblUse.Text = "Choose an existing layout to modify, uncheck to create a new layout";
            // 
            // checkNoLoyaltyPoints
            // 
            this.checkNoLoyaltyPoints.EditValue = true;
            this.checkNoLoyaltyPoints.Location = new System.Drawing.Point(12, 68);
            this.checkNoLoyaltyPoints.MenuManager = this.ribbonControl1;
            this.checkNoLoyaltyPoints.Name = "checkNoLoyaltyPoints";
            this.checkNoLoyaltyPoints.Properties.Caption = "QSaleBasePoints in Layout";
            this.checkNoLoyaltyPoints.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
            this.checkNoLoyaltyPoints.Properties.RadioGroupIndex = 0;
            this.checkNoLoyaltyPoints.Size = new System.Drawing.Size(141, 20);
            this.checkNoLoyaltyPoints.TabIndex = 3;
            this.checkNoLoyaltyPoints.CheckedChanged += new System.EventHandler(this.checkNoLoyaltyPoints_CheckedChanged);
            // 
            // checkReset
            // 
            this.checkReset.Location = new System.Drawing.Point(12, 94);
            this.checkReset.Name = "checkReset";
            this.checkReset.Properties.Caption = "Layout File";
            this.checkReset.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
            this.checkReset.Properties.RadioGroupIndex = 0;
            this.checkReset.Size = new System.Drawing.Size(141, 20);
            this.checkReset.TabIndex = 3;
            this.checkReset.TabStop = false;
            this.checkReset.CheckedChanged += new System.EventHandler(this.checkNoLoyaltyPoints_CheckedChanged);
            // 
            // txtNewLayoutName
            // 
            this.txtNewLayoutName.Enabled = false;
            this.txtNewLayoutName.Location = new System.Drawing.Point(159, 94);
            this.txtNewLayoutName.MenuManager = this.ribbonControl1;
            this.txtNewLayoutName.Name = "txtNewLayoutName";
            this.txtNewLayoutName.Properties.ReadOnly = true;
            this.txtNewLayoutName.Size = new System.Drawing.Size(426, 20);
            this.txtNewLayoutName.TabIndex = 4;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Location = new System.Drawing.Point(591, 92);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(37, 23);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(472, 139);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "O&k";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(553, 139);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "E&xit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // TabInstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 187);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtNewLayoutName);
            this.Controls.Add(this.checkReset);
            this.Controls.Add(this.checkNoLoyaltyPoints);
            this.Controls.Add(this.lblUse);
            this.Controls.Add(this.ribbonControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabInstallForm";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Qsales QSale BasePoints LayoutOverride";
            this.Load += new System.EventHandler(this.TabInstallForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNoLoyaltyPoints.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkReset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewLayoutName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
