/*
 * Builds the settings dialog: two main tabs, three mode pages picked by radio buttons, and
 * OK/Cancel.
 */
namespace QBImportTable.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class UserSettingsForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Controls are set while layout is suspended and inside BeginInit/EndInit, then all of
		/// them resume together.
		/// </summary>
		private void InitializeComponent()
		{
			this.formAssistant = new DevExpress.XtraBars.FormAssistant();
			this.mainTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.generalTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.modeLabel = new System.Windows.Forms.Label();
			this.modeTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.firstModeTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.firstFieldLabel = new DevExpress.XtraEditors.LabelControl();
			this.firstFieldTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.secondFieldLabel = new DevExpress.XtraEditors.LabelControl();
			this.secondFieldTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.passwordLabel = new DevExpress.XtraEditors.LabelControl();
			this.firstModeButton = new DevExpress.XtraEditors.SimpleButton();
			this.optionsLabel = new DevExpress.XtraEditors.LabelControl();
			this.thirdOptionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.passwordTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.secondOptionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.numberSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.firstOptionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.secondModeTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.secondModeBottomButton = new DevExpress.XtraEditors.SimpleButton();
			this.secondModeHiddenButton = new System.Windows.Forms.Button();
			this.secondModeTopButton = new DevExpress.XtraEditors.SimpleButton();
			this.secondModeProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
			this.thirdModeTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.thirdModeBottomButton = new DevExpress.XtraEditors.SimpleButton();
			this.thirdModeHiddenButton = new System.Windows.Forms.Button();
			this.thirdModeTopButton = new DevExpress.XtraEditors.SimpleButton();
			this.thirdModeProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
			this.alternateModeLabel = new System.Windows.Forms.Label();
			this.thirdModeRadioButton = new System.Windows.Forms.RadioButton();
			this.secondModeRadioButton = new System.Windows.Forms.RadioButton();
			this.firstModeRadioButton = new System.Windows.Forms.RadioButton();
			this.secondTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.secondTextLabel = new DevExpress.XtraEditors.LabelControl();
			this.firstTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.firstTextLabel = new DevExpress.XtraEditors.LabelControl();
			this.editorTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.editorSecondButton = new DevExpress.XtraEditors.SimpleButton();
			this.editorTextLabel = new DevExpress.XtraEditors.LabelControl();
			this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
			this.editorFirstButton = new DevExpress.XtraEditors.SimpleButton();
			this.editorTitleLabel = new DevExpress.XtraEditors.LabelControl();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)this.mainTabControl).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.generalTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.modeTabControl).BeginInit();
			this.modeTabControl.SuspendLayout();
			this.firstModeTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.firstFieldTextEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.secondFieldTextEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.thirdOptionCheckEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.passwordTextEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.secondOptionCheckEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numberSpinEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.firstOptionCheckEdit.Properties).BeginInit();
			this.secondModeTabPage.SuspendLayout();
			this.thirdModeTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.secondTextEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.firstTextEdit.Properties).BeginInit();
			this.editorTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainTabControl
			// 
			this.mainTabControl.Location = new System.Drawing.Point(12, 12);
			this.mainTabControl.Name = GetString(39028);
			this.mainTabControl.SelectedTabPage = this.generalTabPage;
			this.mainTabControl.Size = new System.Drawing.Size(628, 501);
			this.mainTabControl.TabIndex = 0;
			this.mainTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
			{
				this.generalTabPage,
				this.editorTabPage
			});
			// 
			// generalTabPage
			// 
			this.generalTabPage.Controls.Add(this.modeLabel);
			this.generalTabPage.Controls.Add(this.modeTabControl);
			this.generalTabPage.Controls.Add(this.alternateModeLabel);
			this.generalTabPage.Controls.Add(this.thirdModeRadioButton);
			this.generalTabPage.Controls.Add(this.secondModeRadioButton);
			this.generalTabPage.Controls.Add(this.firstModeRadioButton);
			this.generalTabPage.Controls.Add(this.secondTextEdit);
			this.generalTabPage.Controls.Add(this.secondTextLabel);
			this.generalTabPage.Controls.Add(this.firstTextEdit);
			this.generalTabPage.Controls.Add(this.firstTextLabel);
			this.generalTabPage.Name = GetString(113062);
			this.generalTabPage.Size = new System.Drawing.Size(626, 476);
			this.generalTabPage.Text = GetString(113096);
			// 
			// modeLabel
			// 
			this.modeLabel.AutoSize = true;
			this.modeLabel.Location = new System.Drawing.Point(11, 84);
			this.modeLabel.Name = GetString(30838);
			this.modeLabel.Size = new System.Drawing.Size(227, 13);
			this.modeLabel.TabIndex = 239;
			this.modeLabel.Text = GetString(113142);
			// 
			// modeTabControl
			// 
			this.modeTabControl.Appearance.BackColor = GetPageBackColor();
			this.modeTabControl.Appearance.Options.UseBackColor = true;
			this.modeTabControl.Location = new System.Drawing.Point(3, 126);
			this.modeTabControl.Name = GetString(113238);
			this.modeTabControl.SelectedTabPage = this.firstModeTabPage;
			this.modeTabControl.Size = new System.Drawing.Size(620, 347);
			this.modeTabControl.TabIndex = 240;
			this.modeTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
			{
				this.firstModeTabPage,
				this.secondModeTabPage,
				this.thirdModeTabPage
			});
			// 
			// firstModeTabPage
			// 
			this.firstModeTabPage.Appearance.PageClient.BackColor = GetPageBackColor();
			this.firstModeTabPage.Appearance.PageClient.Options.UseBackColor = true;
			this.firstModeTabPage.Controls.Add(this.firstFieldLabel);
			this.firstModeTabPage.Controls.Add(this.firstFieldTextEdit);
			this.firstModeTabPage.Controls.Add(this.secondFieldLabel);
			this.firstModeTabPage.Controls.Add(this.secondFieldTextEdit);
			this.firstModeTabPage.Controls.Add(this.passwordLabel);
			this.firstModeTabPage.Controls.Add(this.firstModeButton);
			this.firstModeTabPage.Controls.Add(this.optionsLabel);
			this.firstModeTabPage.Controls.Add(this.thirdOptionCheckEdit);
			this.firstModeTabPage.Controls.Add(this.passwordTextEdit);
			this.firstModeTabPage.Controls.Add(this.secondOptionCheckEdit);
			this.firstModeTabPage.Controls.Add(this.numberSpinEdit);
			this.firstModeTabPage.Controls.Add(this.firstOptionCheckEdit);
			this.firstModeTabPage.Name = GetString(113288);
			this.firstModeTabPage.Size = new System.Drawing.Size(618, 322);
			this.firstModeTabPage.Text = GetString(113302);
			// 
			// firstFieldLabel
			// 
			this.firstFieldLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.firstFieldLabel.Appearance.Options.UseFont = true;
			this.firstFieldLabel.Location = new System.Drawing.Point(13, 12);
			this.firstFieldLabel.Name = GetString(47108);
			this.firstFieldLabel.Size = new System.Drawing.Size(77, 18);
			this.firstFieldLabel.TabIndex = 232;
			this.firstFieldLabel.Text = GetString(113332);
			// 
			// firstFieldTextEdit
			// 
			this.firstFieldTextEdit.Location = new System.Drawing.Point(130, 9);
			this.firstFieldTextEdit.Name = GetString(113358);
			this.firstFieldTextEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.firstFieldTextEdit.Properties.Appearance.Options.UseFont = true;
			this.firstFieldTextEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.firstFieldTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.firstFieldTextEdit.Size = new System.Drawing.Size(227, 24);
			this.firstFieldTextEdit.TabIndex = 222;
			this.firstFieldTextEdit.Text = "";
			// 
			// secondFieldLabel
			// 
			this.secondFieldLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.secondFieldLabel.Appearance.Options.UseFont = true;
			this.secondFieldLabel.Location = new System.Drawing.Point(13, 42);
			this.secondFieldLabel.Name = GetString(113422);
			this.secondFieldLabel.Size = new System.Drawing.Size(100, 18);
			this.secondFieldLabel.TabIndex = 231;
			this.secondFieldLabel.Text = GetString(113454);
			// 
			// secondFieldTextEdit
			// 
			this.secondFieldTextEdit.Location = new System.Drawing.Point(130, 39);
			this.secondFieldTextEdit.Name = GetString(113484);
			this.secondFieldTextEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.secondFieldTextEdit.Properties.Appearance.Options.UseFont = true;
			this.secondFieldTextEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.secondFieldTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.secondFieldTextEdit.Size = new System.Drawing.Size(227, 24);
			this.secondFieldTextEdit.TabIndex = 223;
			this.secondFieldTextEdit.Text = "";
			// 
			// passwordLabel
			// 
			this.passwordLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.passwordLabel.Appearance.Options.UseFont = true;
			this.passwordLabel.Location = new System.Drawing.Point(13, 72);
			this.passwordLabel.Name = GetString(113516);
			this.passwordLabel.Size = new System.Drawing.Size(96, 18);
			this.passwordLabel.TabIndex = 230;
			this.passwordLabel.Text = GetString(113548);
			// 
			// firstModeButton
			// 
			this.firstModeButton.Location = new System.Drawing.Point(363, 10);
			this.firstModeButton.Name = GetString(113578);
			this.firstModeButton.Size = new System.Drawing.Size(117, 23);
			this.firstModeButton.TabIndex = 235;
			this.firstModeButton.Text = GetString(113616);
			this.firstModeButton.Click += new System.EventHandler(this.FirstModeButton_Click);
			// 
			// optionsLabel
			// 
			this.optionsLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.optionsLabel.Appearance.Options.UseFont = true;
			this.optionsLabel.Location = new System.Drawing.Point(13, 135);
			this.optionsLabel.Name = GetString(113650);
			this.optionsLabel.Size = new System.Drawing.Size(66, 18);
			this.optionsLabel.TabIndex = 229;
			this.optionsLabel.Text = GetString(113682);
			// 
			// thirdOptionCheckEdit
			// 
			this.thirdOptionCheckEdit.Location = new System.Drawing.Point(130, 182);
			this.thirdOptionCheckEdit.Name = GetString(113706);
			this.thirdOptionCheckEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f);
			this.thirdOptionCheckEdit.Properties.Appearance.Options.UseFont = true;
			this.thirdOptionCheckEdit.Properties.Caption = GetString(113726);
			this.thirdOptionCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.thirdOptionCheckEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.thirdOptionCheckEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.thirdOptionCheckEdit.Properties.RadioGroupIndex = 0;
			this.thirdOptionCheckEdit.Size = new System.Drawing.Size(75, 22);
			this.thirdOptionCheckEdit.TabIndex = 228;
			this.thirdOptionCheckEdit.TabStop = false;
			// 
			// passwordTextEdit
			// 
			this.passwordTextEdit.Location = new System.Drawing.Point(130, 69);
			this.passwordTextEdit.Name = GetString(113736);
			this.passwordTextEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.passwordTextEdit.Properties.Appearance.Options.UseFont = true;
			this.passwordTextEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.passwordTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.passwordTextEdit.Properties.UseSystemPasswordChar = true;
			this.passwordTextEdit.Size = new System.Drawing.Size(227, 24);
			this.passwordTextEdit.TabIndex = 224;
			this.passwordTextEdit.Text = "";
			// 
			// secondOptionCheckEdit
			// 
			this.secondOptionCheckEdit.Location = new System.Drawing.Point(130, 159);
			this.secondOptionCheckEdit.Name = GetString(113768);
			this.secondOptionCheckEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f);
			this.secondOptionCheckEdit.Properties.Appearance.Options.UseFont = true;
			this.secondOptionCheckEdit.Properties.Caption = GetString(113788);
			this.secondOptionCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.secondOptionCheckEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.secondOptionCheckEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.secondOptionCheckEdit.Properties.RadioGroupIndex = 0;
			this.secondOptionCheckEdit.Size = new System.Drawing.Size(75, 22);
			this.secondOptionCheckEdit.TabIndex = 227;
			this.secondOptionCheckEdit.TabStop = false;
			// 
			// numberSpinEdit
			// 
			this.numberSpinEdit.EditValue = new decimal(new int[]
			{
				0,
				0,
				0,
				0
			});
			this.numberSpinEdit.Location = new System.Drawing.Point(130, 99);
			this.numberSpinEdit.Name = GetString(113798);
			this.numberSpinEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.numberSpinEdit.Properties.Appearance.Options.UseFont = true;
			this.numberSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
			{
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			});
			this.numberSpinEdit.Properties.IsFloatValue = false;
			this.numberSpinEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.numberSpinEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.numberSpinEdit.Properties.MaskSettings.Set(GetString(48510), GetString(113822));
			this.numberSpinEdit.Size = new System.Drawing.Size(125, 24);
			this.numberSpinEdit.TabIndex = 225;
			this.numberSpinEdit.Text = "";
			// 
			// firstOptionCheckEdit
			// 
			this.firstOptionCheckEdit.EditValue = true;
			this.firstOptionCheckEdit.Location = new System.Drawing.Point(130, 136);
			this.firstOptionCheckEdit.Name = GetString(113832);
			this.firstOptionCheckEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f);
			this.firstOptionCheckEdit.Properties.Appearance.Options.UseFont = true;
			this.firstOptionCheckEdit.Properties.Caption = GetString(113852);
			this.firstOptionCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
			this.firstOptionCheckEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.firstOptionCheckEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.firstOptionCheckEdit.Properties.RadioGroupIndex = 0;
			this.firstOptionCheckEdit.Size = new System.Drawing.Size(75, 22);
			this.firstOptionCheckEdit.TabIndex = 226;
			// 
			// secondModeTabPage
			// 
			this.secondModeTabPage.Appearance.PageClient.BackColor = GetPageBackColor();
			this.secondModeTabPage.Appearance.PageClient.Options.UseBackColor = true;
			this.secondModeTabPage.Controls.Add(this.secondModeBottomButton);
			this.secondModeTabPage.Controls.Add(this.secondModeHiddenButton);
			this.secondModeTabPage.Controls.Add(this.secondModeTopButton);
			this.secondModeTabPage.Controls.Add(this.secondModeProgressPanel);
			this.secondModeTabPage.Name = GetString(113862);
			this.secondModeTabPage.Size = new System.Drawing.Size(618, 322);
			this.secondModeTabPage.Text = GetString(113886);
			// 
			// secondModeBottomButton
			// 
			this.secondModeBottomButton.Location = new System.Drawing.Point(49, 46);
			this.secondModeBottomButton.Name = GetString(113908);
			this.secondModeBottomButton.Size = new System.Drawing.Size(265, 23);
			this.secondModeBottomButton.TabIndex = 22;
			this.secondModeBottomButton.Text = GetString(113616);
			this.secondModeBottomButton.Click += new System.EventHandler(this.SecondModeBottomButton_Click);
			// 
			// secondModeHiddenButton
			// 
			this.secondModeHiddenButton.Location = new System.Drawing.Point(138, 105);
			this.secondModeHiddenButton.Name = GetString(113938);
			this.secondModeHiddenButton.Size = new System.Drawing.Size(75, 23);
			this.secondModeHiddenButton.TabIndex = 21;
			this.secondModeHiddenButton.Text = GetString(29196);
			this.secondModeHiddenButton.UseVisualStyleBackColor = true;
			this.secondModeHiddenButton.Visible = false;
			this.secondModeHiddenButton.Click += new System.EventHandler(this.SecondModeHiddenButton_Click);
			// 
			// secondModeTopButton
			// 
			this.secondModeTopButton.Location = new System.Drawing.Point(49, 17);
			this.secondModeTopButton.Name = GetString(113980);
			this.secondModeTopButton.Size = new System.Drawing.Size(265, 23);
			this.secondModeTopButton.TabIndex = 17;
			this.secondModeTopButton.Text = GetString(114006);
			this.secondModeTopButton.Click += new System.EventHandler(this.SecondModeTopButton_Click);
			// 
			// secondModeProgressPanel
			// 
			this.secondModeProgressPanel.Appearance.BackColor = GetPanelBackColor();
			this.secondModeProgressPanel.Appearance.Options.UseBackColor = true;
			this.secondModeProgressPanel.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.secondModeProgressPanel.Description = GetString(114080);
			this.secondModeProgressPanel.Location = new System.Drawing.Point(6, 5);
			this.secondModeProgressPanel.Name = GetString(114116);
			this.secondModeProgressPanel.Size = new System.Drawing.Size(465, 94);
			this.secondModeProgressPanel.TabIndex = 20;
			this.secondModeProgressPanel.Text = GetString(35618);
			this.secondModeProgressPanel.Visible = false;
			this.secondModeProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Bar;
			// 
			// thirdModeTabPage
			// 
			this.thirdModeTabPage.Controls.Add(this.thirdModeBottomButton);
			this.thirdModeTabPage.Controls.Add(this.thirdModeHiddenButton);
			this.thirdModeTabPage.Controls.Add(this.thirdModeTopButton);
			this.thirdModeTabPage.Controls.Add(this.thirdModeProgressPanel);
			this.thirdModeTabPage.Name = GetString(114140);
			this.thirdModeTabPage.Size = new System.Drawing.Size(618, 322);
			this.thirdModeTabPage.Text = GetString(114158);
			// 
			// thirdModeBottomButton
			// 
			this.thirdModeBottomButton.Location = new System.Drawing.Point(50, 47);
			this.thirdModeBottomButton.Name = GetString(114174);
			this.thirdModeBottomButton.Size = new System.Drawing.Size(265, 23);
			this.thirdModeBottomButton.TabIndex = 23;
			this.thirdModeBottomButton.Text = GetString(113616);
			this.thirdModeBottomButton.Click += new System.EventHandler(this.ThirdModeBottomButton_Click);
			// 
			// thirdModeHiddenButton
			// 
			this.thirdModeHiddenButton.Location = new System.Drawing.Point(138, 117);
			this.thirdModeHiddenButton.Name = GetString(114204);
			this.thirdModeHiddenButton.Size = new System.Drawing.Size(75, 23);
			this.thirdModeHiddenButton.TabIndex = 22;
			this.thirdModeHiddenButton.Text = GetString(29196);
			this.thirdModeHiddenButton.UseVisualStyleBackColor = true;
			this.thirdModeHiddenButton.Visible = false;
			this.thirdModeHiddenButton.Click += new System.EventHandler(this.ThirdModeHiddenButton_Click);
			// 
			// thirdModeTopButton
			// 
			this.thirdModeTopButton.Location = new System.Drawing.Point(50, 18);
			this.thirdModeTopButton.Name = GetString(114246);
			this.thirdModeTopButton.Size = new System.Drawing.Size(265, 23);
			this.thirdModeTopButton.TabIndex = 18;
			this.thirdModeTopButton.Text = GetString(114276);
			this.thirdModeTopButton.Click += new System.EventHandler(this.ThirdModeTopButton_Click);
			// 
			// thirdModeProgressPanel
			// 
			this.thirdModeProgressPanel.Appearance.BackColor = GetPanelBackColor();
			this.thirdModeProgressPanel.Appearance.Options.UseBackColor = true;
			this.thirdModeProgressPanel.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.thirdModeProgressPanel.Description = GetString(114080);
			this.thirdModeProgressPanel.Location = new System.Drawing.Point(5, 3);
			this.thirdModeProgressPanel.Name = GetString(114344);
			this.thirdModeProgressPanel.Size = new System.Drawing.Size(465, 108);
			this.thirdModeProgressPanel.TabIndex = 21;
			this.thirdModeProgressPanel.Text = GetString(35618);
			this.thirdModeProgressPanel.Visible = false;
			this.thirdModeProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Bar;
			// 
			// alternateModeLabel
			// 
			this.alternateModeLabel.AutoSize = true;
			this.alternateModeLabel.Location = new System.Drawing.Point(11, 84);
			this.alternateModeLabel.Name = GetString(114368);
			this.alternateModeLabel.Size = new System.Drawing.Size(227, 13);
			this.alternateModeLabel.TabIndex = 239;
			this.alternateModeLabel.Text = GetString(113142);
			// 
			// thirdModeRadioButton
			// 
			this.thirdModeRadioButton.AutoSize = true;
			this.thirdModeRadioButton.Location = new System.Drawing.Point(148, 103);
			this.thirdModeRadioButton.Name = GetString(114396);
			this.thirdModeRadioButton.Size = new System.Drawing.Size(58, 17);
			this.thirdModeRadioButton.TabIndex = 238;
			this.thirdModeRadioButton.Text = GetString(114158);
			this.thirdModeRadioButton.UseVisualStyleBackColor = true;
			this.thirdModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
			// 
			// secondModeRadioButton
			// 
			this.secondModeRadioButton.AutoSize = true;
			this.secondModeRadioButton.Location = new System.Drawing.Point(70, 103);
			this.secondModeRadioButton.Name = GetString(114416);
			this.secondModeRadioButton.Size = new System.Drawing.Size(69, 17);
			this.secondModeRadioButton.TabIndex = 237;
			this.secondModeRadioButton.Text = GetString(113886);
			this.secondModeRadioButton.UseVisualStyleBackColor = true;
			this.secondModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
			// 
			// firstModeRadioButton
			// 
			this.firstModeRadioButton.AutoSize = true;
			this.firstModeRadioButton.Checked = true;
			this.firstModeRadioButton.Location = new System.Drawing.Point(11, 103);
			this.firstModeRadioButton.Name = GetString(114432);
			this.firstModeRadioButton.Size = new System.Drawing.Size(51, 17);
			this.firstModeRadioButton.TabIndex = 236;
			this.firstModeRadioButton.TabStop = true;
			this.firstModeRadioButton.Text = GetString(113302);
			this.firstModeRadioButton.UseVisualStyleBackColor = true;
			this.firstModeRadioButton.CheckedChanged += new System.EventHandler(this.ModeRadioButton_CheckedChanged);
			// 
			// secondTextEdit
			// 
			this.secondTextEdit.Location = new System.Drawing.Point(128, 48);
			this.secondTextEdit.Name = GetString(114448);
			this.secondTextEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.secondTextEdit.Properties.Appearance.Options.UseFont = true;
			this.secondTextEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.secondTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.secondTextEdit.Size = new System.Drawing.Size(227, 24);
			this.secondTextEdit.TabIndex = 221;
			this.secondTextEdit.Text = "";
			// 
			// secondTextLabel
			// 
			this.secondTextLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.secondTextLabel.Appearance.Options.UseFont = true;
			this.secondTextLabel.Location = new System.Drawing.Point(11, 51);
			this.secondTextLabel.Name = GetString(47176);
			this.secondTextLabel.Size = new System.Drawing.Size(87, 18);
			this.secondTextLabel.TabIndex = 233;
			this.secondTextLabel.Text = GetString(114488);
			// 
			// firstTextEdit
			// 
			this.firstTextEdit.Location = new System.Drawing.Point(128, 18);
			this.firstTextEdit.Name = GetString(114518);
			this.firstTextEdit.Properties.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.firstTextEdit.Properties.Appearance.Options.UseFont = true;
			this.firstTextEdit.Properties.LookAndFeel.SkinName = GetString(113386);
			this.firstTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.firstTextEdit.Size = new System.Drawing.Size(227, 24);
			this.firstTextEdit.TabIndex = 220;
			this.firstTextEdit.Text = "";
			// 
			// firstTextLabel
			// 
			this.firstTextLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.firstTextLabel.Appearance.Options.UseFont = true;
			this.firstTextLabel.Location = new System.Drawing.Point(11, 21);
			this.firstTextLabel.Name = GetString(47448);
			this.firstTextLabel.Size = new System.Drawing.Size(85, 18);
			this.firstTextLabel.TabIndex = 234;
			this.firstTextLabel.Text = GetString(114556);
			// 
			// editorTabPage
			// 
			this.editorTabPage.Controls.Add(this.editorSecondButton);
			this.editorTabPage.Controls.Add(this.editorTextLabel);
			this.editorTabPage.Controls.Add(this.richEditControl);
			this.editorTabPage.Controls.Add(this.editorFirstButton);
			this.editorTabPage.Controls.Add(this.editorTitleLabel);
			this.editorTabPage.Name = GetString(114584);
			this.editorTabPage.Size = new System.Drawing.Size(626, 476);
			this.editorTabPage.Text = GetString(114612);
			// 
			// editorSecondButton
			// 
			this.editorSecondButton.Location = new System.Drawing.Point(280, 19);
			this.editorSecondButton.Name = GetString(114674);
			this.editorSecondButton.Size = new System.Drawing.Size(75, 23);
			this.editorSecondButton.TabIndex = 239;
			this.editorSecondButton.Text = GetString(114704);
			this.editorSecondButton.Click += new System.EventHandler(this.EditorSecondButton_Click);
			// 
			// editorTextLabel
			// 
			this.editorTextLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.editorTextLabel.Appearance.Options.UseFont = true;
			this.editorTextLabel.Location = new System.Drawing.Point(13, 68);
			this.editorTextLabel.Name = GetString(29838);
			this.editorTextLabel.Size = new System.Drawing.Size(112, 18);
			this.editorTextLabel.TabIndex = 238;
			this.editorTextLabel.Text = GetString(114730);
			// 
			// richEditControl
			// 
			this.richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			this.richEditControl.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
			this.richEditControl.Location = new System.Drawing.Point(13, 92);
			this.richEditControl.Name = GetString(114770);
			this.richEditControl.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.richEditControl.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.richEditControl.Size = new System.Drawing.Size(610, 200);
			this.richEditControl.TabIndex = 237;
			this.richEditControl.Text = GetString(96584);
			// 
			// editorFirstButton
			// 
			this.editorFirstButton.Location = new System.Drawing.Point(199, 18);
			this.editorFirstButton.Name = GetString(114800);
			this.editorFirstButton.Size = new System.Drawing.Size(75, 23);
			this.editorFirstButton.TabIndex = 236;
			this.editorFirstButton.Text = GetString(36802);
			this.editorFirstButton.Click += new System.EventHandler(this.EditorFirstButton_Click);
			// 
			// editorTitleLabel
			// 
			this.editorTitleLabel.Appearance.Font = new System.Drawing.Font(GetString(113314), 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.editorTitleLabel.Appearance.Options.UseFont = true;
			this.editorTitleLabel.Location = new System.Drawing.Point(13, 20);
			this.editorTitleLabel.Name = GetString(24914);
			this.editorTitleLabel.Size = new System.Drawing.Size(170, 18);
			this.editorTitleLabel.TabIndex = 235;
			this.editorTitleLabel.Text = GetString(114834);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(565, 519);
			this.cancelButton.Name = GetString(29174);
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = GetString(35882);
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(484, 519);
			this.okButton.Name = GetString(29144);
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 7;
			this.okButton.Text = GetString(35868);
			this.okButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// UserSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(668, 554);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.mainTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = GetString(114890);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = GetString(79754);
			this.Load += new System.EventHandler(this.UserSettingsForm_Load);
			((System.ComponentModel.ISupportInitialize)this.mainTabControl).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.generalTabPage.ResumeLayout(false);
			this.generalTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.modeTabControl).EndInit();
			this.modeTabControl.ResumeLayout(false);
			this.firstModeTabPage.ResumeLayout(false);
			this.firstModeTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.firstFieldTextEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.secondFieldTextEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.thirdOptionCheckEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.passwordTextEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.secondOptionCheckEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numberSpinEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.firstOptionCheckEdit.Properties).EndInit();
			this.secondModeTabPage.ResumeLayout(false);
			this.thirdModeTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.secondTextEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.firstTextEdit.Properties).EndInit();
			this.editorTabPage.ResumeLayout(false);
			this.editorTabPage.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
