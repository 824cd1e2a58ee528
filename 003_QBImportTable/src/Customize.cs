/*
 * A settings dialog of seven DevExpress check boxes, saved as one "True" or "False" line each in
 * an ini file under the user's application-data folder. On Load, LoadConfig reads that file and
 * unchecks any box whose line is "False". OK runs SaveConfig and then closes, while Cancel closes
 * without writing. LoadConfig and SaveConfig must list the boxes in the same order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace QBImportTable
{
	public class Customize : System.Windows.Forms.Form
	{
		public System.ComponentModel.IContainer components;

		public DevExpress.XtraEditors.CheckEdit chk_QBCreateLink;

		public DevExpress.XtraEditors.CheckEdit chk_Invoice;

		public DevExpress.XtraEditors.CheckEdit chk_EditRecord;

		public DevExpress.XtraEditors.CheckEdit chk_RefreshData;

		public DevExpress.XtraEditors.CheckEdit chk_LookupItems;

		public DevExpress.XtraEditors.CheckEdit chk_ActQB;

		public DevExpress.XtraEditors.SimpleButton btn_Cancel;

		public DevExpress.XtraEditors.SimpleButton btn_OK;

		public DevExpress.XtraEditors.CheckEdit chk_LookupJobs;

		public Customize()
		{
			this.InitializeComponent();
		}

		public void Customize_Load(object sender, EventArgs e)
		{
			this.LoadConfig();
		}

		public void btn_Cancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		public string CustomizeConfigPath
		{
			get
			{
				// StreamWriter does not create the QSalesForAct folder; if it is absent,
				// SaveConfig's writer throws, its empty catch absorbs this and nothing is saved.
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSalesForAct\\CustomizeInfo.ini");
			}
		}

		public void btn_OK_Click(object sender, EventArgs e)
		{
			this.SaveConfig();
			base.Close();
		}

		public void LoadConfig()
		{
			try
			{
				// With no file yet, this throws FileNotFoundException, the empty catch swallows
				// it, and every box stays checked.
				StreamReader streamReader = new StreamReader(this.CustomizeConfigPath);
				// Each ReadLine takes the next line in the order SaveConfig writes. A missing line
				// reads as null, which never equals "False", so that box keeps its current state.
				bool flag = streamReader.ReadLine() == "False";
				if (flag)
				{
					this.chk_QBCreateLink.Checked = false;
				}
				bool flag2 = streamReader.ReadLine() == "False";
				if (flag2)
				{
					this.chk_Invoice.Checked = false;
				}
				bool flag3 = streamReader.ReadLine() == "False";
				if (flag3)
				{
					this.chk_EditRecord.Checked = false;
				}
				bool flag4 = streamReader.ReadLine() == "False";
				if (flag4)
				{
					this.chk_RefreshData.Checked = false;
				}
				bool flag5 = streamReader.ReadLine() == "False";
				if (flag5)
				{
					this.chk_LookupItems.Checked = false;
				}
				bool flag6 = streamReader.ReadLine() == "False";
				if (flag6)
				{
					this.chk_LookupJobs.Checked = false;
				}
				bool flag7 = streamReader.ReadLine() == "False";
				if (flag7)
				{
					this.chk_ActQB.Checked = false;
				}
				streamReader.Close();
			}
			catch
			{
			}
		}

		public void SaveConfig()
		{
			try
			{
				// Opens in overwrite mode, so each save replaces the whole file.
				StreamWriter streamWriter = new StreamWriter(this.CustomizeConfigPath);
				// bool.ToString gives exactly "True" or "False", which is the text LoadConfig
				// compares against.
				streamWriter.WriteLine(this.chk_QBCreateLink.Checked.ToString());
				streamWriter.WriteLine(this.chk_Invoice.Checked.ToString());
				streamWriter.WriteLine(this.chk_EditRecord.Checked.ToString());
				streamWriter.WriteLine(this.chk_RefreshData.Checked.ToString());
				streamWriter.WriteLine(this.chk_LookupItems.Checked.ToString());
				// LookupJobs is written before ActQB, matching LoadConfig's read order even though
				// their TabIndex order differs.
				streamWriter.WriteLine(this.chk_LookupJobs.Checked.ToString());
				streamWriter.WriteLine(this.chk_ActQB.Checked.ToString());
				streamWriter.Close();
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every box starts with EditValue true, so LoadConfig only ever needs to uncheck.
		/// </summary>
		public void InitializeComponent()
		{
			this.chk_QBCreateLink = new DevExpress.XtraEditors.CheckEdit();
			this.chk_Invoice = new DevExpress.XtraEditors.CheckEdit();
			this.chk_EditRecord = new DevExpress.XtraEditors.CheckEdit();
			this.chk_RefreshData = new DevExpress.XtraEditors.CheckEdit();
			this.chk_LookupItems = new DevExpress.XtraEditors.CheckEdit();
			this.chk_ActQB = new DevExpress.XtraEditors.CheckEdit();
			this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
			this.btn_OK = new DevExpress.XtraEditors.SimpleButton();
			this.chk_LookupJobs = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.chk_QBCreateLink.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_Invoice.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_EditRecord.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_RefreshData.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_LookupItems.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_ActQB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_LookupJobs.Properties)).BeginInit();
			base.SuspendLayout();
			this.chk_QBCreateLink.EditValue = true;
			this.chk_QBCreateLink.Location = new System.Drawing.Point(12, 12);
			this.chk_QBCreateLink.Name = "chk_QBCreateLink";
			this.chk_QBCreateLink.Properties.Caption = "QB 錄入時自動帶入 QS 的客戶、搬遷地址和訂單單號";
            this.chk_QBCreateLink.Size = new System.Drawing.Size(196, 19);
			this.chk_QBCreateLink.TabIndex = 0;
			this.chk_Invoice.EditValue = true;
			this.chk_Invoice.Location = new System.Drawing.Point(12, 37);
			this.chk_Invoice.Name = "chk_Invoice";
			this.chk_Invoice.Properties.Caption = "報價單同時取得發票號碼";
			this.chk_Invoice.Size = new System.Drawing.Size(196, 19);
			this.chk_Invoice.TabIndex = 1;
			this.chk_EditRecord.EditValue = true;
			this.chk_EditRecord.Location = new System.Drawing.Point(12, 62);
			this.chk_EditRecord.Name = "chk_EditRecord";
			this.chk_EditRecord.Properties.Caption = "按「修改紀錄」後，自動進入修改頁面";
			this.chk_EditRecord.Size = new System.Drawing.Size(196, 19);
			this.chk_EditRecord.TabIndex = 2;
			this.chk_RefreshData.EditValue = true;
			this.chk_RefreshData.Location = new System.Drawing.Point(12, 87);
			this.chk_RefreshData.Name = "chk_RefreshData";
			this.chk_RefreshData.Properties.Caption = "修改後，重新搜尋資料";
			this.chk_RefreshData.Size = new System.Drawing.Size(196, 19);
			this.chk_RefreshData.TabIndex = 3;
			this.chk_LookupItems.EditValue = true;
			this.chk_LookupItems.Location = new System.Drawing.Point(12, 112);
			this.chk_LookupItems.Name = "chk_LookupItems";
            this.chk_LookupItems.Properties.Caption = "按「下一步」時，請自動查詢項目單價";
            this.chk_LookupItems.Size = new System.Drawing.Size(196, 19);
			this.chk_LookupItems.TabIndex = 4;
			this.chk_ActQB.EditValue = true;
			this.chk_ActQB.Location = new System.Drawing.Point(12, 162);
			this.chk_ActQB.Name = "chk_ActQB";
			this.chk_ActQB.Properties.Caption = "搬遷單自動建立 QB 下訂單";
			this.chk_ActQB.Size = new System.Drawing.Size(196, 19);
			this.chk_ActQB.TabIndex = 5;
			this.btn_Cancel.Location = new System.Drawing.Point(130, 197);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 6;
			this.btn_Cancel.Text = "取消";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			this.btn_OK.Location = new System.Drawing.Point(49, 197);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 7;
			this.btn_OK.Text = "確定";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			this.chk_LookupJobs.EditValue = true;
			this.chk_LookupJobs.Location = new System.Drawing.Point(12, 137);
			this.chk_LookupJobs.Name = "chk_LookupJobs";
            this.chk_LookupJobs.Properties.Caption = "按「下一步」時，請自動查詢贊助單價";
            this.chk_LookupJobs.Size = new System.Drawing.Size(196, 19);
			this.chk_LookupJobs.TabIndex = 8;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(217, 232);
			base.Controls.Add(this.chk_LookupJobs);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.btn_Cancel);
			base.Controls.Add(this.chk_ActQB);
			base.Controls.Add(this.chk_LookupItems);
			base.Controls.Add(this.chk_RefreshData);
			base.Controls.Add(this.chk_EditRecord);
			base.Controls.Add(this.chk_Invoice);
			base.Controls.Add(this.chk_QBCreateLink);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "Customize";
			this.Text = "客制化設定";
			base.Load += new System.EventHandler(this.Customize_Load);
			((System.ComponentModel.ISupportInitialize)(this.chk_QBCreateLink.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_Invoice.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_EditRecord.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_RefreshData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_LookupItems.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_ActQB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chk_LookupJobs.Properties)).EndInit();
			base.ResumeLayout(false);
		}
	}
}
