/*
 * A Windows Forms dialog that finds QuickBooks vendors and writes the chosen vendor's list ID onto
 * the current Act contact. When the form loads, it fills a grid with up to three QuickBooks
 * queries built from the current contact's company, full name and reordered name. The Search
 * button instead clears the grid and runs one query built from the typed text. Each query opens
 * its own QuickBooks session, sends one vendor request with a "contains" name filter, and closes
 * the session before reading the results into the shared table keyed by list ID. Link, or a
 * double-click on the grid, stores the selected ID on the contact, refreshes the Act view and
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;

namespace QBImportTable
{
	public partial class AdvancedLinkVendor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every result loop skips a response whose Type value differs from this constant.
		/// </summary>
		private const short VendorQueryResponseType = 1110;

		public System.ComponentModel.IContainer components;

		public DevExpress.XtraGrid.GridControl gridControl1;
		public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Holds the single table "Link" built in InitializeComponent. Both the load and search
		/// paths write to it through Tables[0].
		/// </summary>
		public System.Data.DataSet dataSet1;
		public System.Data.DataTable dataTable1;
		public System.Data.DataColumn dataColumn1;
		public System.Data.DataColumn dataColumn2;
		public System.Data.DataColumn dataColumn3;
		public DevExpress.XtraGrid.Columns.GridColumn colQBID;
		public DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
		public DevExpress.XtraGrid.Columns.GridColumn colCompanyName;
		public System.Windows.Forms.GroupBox groupBox1;
		public DevExpress.XtraEditors.SimpleButton btn_Search;
		public System.Windows.Forms.TextBox txt_CustomerName;
		public System.Windows.Forms.Label label1;
		public DevExpress.XtraEditors.SimpleButton btn_Cancel;
		public DevExpress.XtraEditors.SimpleButton btn_Link;

		public AdvancedLinkVendor()
		{
			// PrepareForm runs before InitializeComponent, so the form it receives has no child
			// controls yet.
			PrepareForm(this);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Handles Search. Empty text shows a message and leaves the current rows in place.
		/// Otherwise the rows are replaced by the active vendors whose names contain the text.
		/// </summary>
		public void simpleButton1_Click(object sender, System.EventArgs e)
		{
			string  strName;

			// Only an empty string is rejected, so text made only of spaces still runs a query.
			bool bProceed = (string)(txt_CustomerName.Text) != "";
			if (!bProceed)
			{
				MessageBox.Show("Enter a vendor name.");
				return;
			}

			// Clearing first means the results replace the rows added at load time rather than
			// merging with them.
			dataSet1.Tables[0].Rows.Clear();

			btn_Search.Text = "Searching ...";

			strName = txt_CustomerName.Text;

			QBSessionManager sessionManager = new QBSessionManagerClass();
			// The empty arguments let QBFC use the company file QuickBooks has open, and
			// omDontCare accepts either single-user or multi-user mode.
			sessionManager.OpenConnection("","Keystroke QBWCF");
			sessionManager.BeginSession("",ENOpenMode.omDontCare);

			IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
			// roeContinue tells QuickBooks to keep processing after a failed request. With a
			// single request, any error comes back as a status on that response.
			requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
			IVendorQuery VendorQueryRq = requestMsgSet.AppendVendorQueryRq();
			VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.Name.SetValue(strName);
			// mcContains matches vendors whose name holds the text anywhere in it. For example,
			// "ACME" also matches "NEW ACME SUPPLY".
			VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

			IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
			IResponseList responseList = responseMsgSet.ResponseList;

			// DoRequests has already returned the full response set, so the session is closed
			// before the results are read.
			sessionManager.EndSession();
			sessionManager.CloseConnection();

			int i;
			for (i = 0; (i <= (responseList.Count - 1)); i ++)
			{
				IResponse response= responseList.GetAt(i);

				// Detail is null when the request returned an error status or found no vendors.
				// Such responses are skipped.
				bool bResponse = response.Detail!=null;

				if (!bResponse) continue;
				short statusCode = response.Type.GetValue();

				if (statusCode != VendorQueryResponseType) continue;

				//receive response from QuickBooks
				IVendorRetList VendorRet = (IVendorRetList)response.Detail;

				for(int j = 0; j <= VendorRet.Count-1; j++)
				{
					// Any exception for one record skips only that record. This includes a
					// duplicate QBID, which the table's primary key rejects.
					try
					{
						IVendorRet Data = (IVendorRet)VendorRet.GetAt(j);
						string sName = "";
						string sCompany = "";

						try
						{
							// When the optional element is absent, GetValue throws and the field
							// stays an empty string.
							sName = (string)Data.Name.GetValue();
						}
						catch{}
						try
						{
							sCompany = (string)Data.CompanyName.GetValue();
						}
						catch{}
						// Inactive vendors are left out of Search results.
						bool bActive = Data.IsActive.GetValue();

						if (bActive)
							dataSet1.Tables[0].Rows.Add(new object[]{Data.ListID.GetValue(), sName, sCompany});

					}
					catch{}
				}
			}

			btn_Search.Text = "Search";
		}

		/// <summary>
		/// Pre-fills the grid from the current Act contact. A lookup that throws leaves its string
		/// empty, and any search string shorter than two characters skips its query.
		/// </summary>
		public void AdvancedLink_Load(object sender, System.EventArgs e)
		{
			string strName = "";

			Act.UI.ActApplication	_act =	(Act.UI.ActApplication)QBCore._act;

			try{ strName = ((ActApplicationState)_act.ApplicationState).CurrentContact.FullName.ToUpper();}
			catch{}

			string strCompany = "";
			try{ strCompany = ((ActApplicationState)_act.ApplicationState).CurrentContact.Company.ToUpper();}
			catch{}

			string strReversedName = "";
			try
			{
				string strFirst = "";
				string strLast = "";
				// For "SMITH, JOHN", nComma is 5. The last name is "SMITH", and the first name is
				// ", JOHN" with the comma and spaces removed, giving "JOHN SMITH". Spaces inside a
				// part are removed too, so "VAN DYKE, ANN" gives "ANN VANDYKE".
				int nComma = strName.IndexOf(',');
				if (nComma > 0)
				{
					strLast = strName.Substring(0, nComma);
					strLast = strLast.Replace(",", "").Replace(" ", "");
					strFirst = strName.Substring(nComma, strName.Length - nComma);
					strFirst = strFirst.Replace(",", "").Replace(" ", "");
				}
				// Without a comma, both parts stay empty and the result is a single space. Its
				// length of 1 then fails the check below, so the reversed-name query is skipped.
				strReversedName = string.Format("{0} {1}", strFirst, strLast);
			}
			catch{}

			// The queries run in the order company, full name, reversed name. Because of the
			// Contains checks, the first query to return a list ID decides that row's name and
			// company.
			if(strCompany.Length>=2)
			{
				QBSessionManager sessionManager = new QBSessionManagerClass();
				sessionManager.OpenConnection("","Keystroke QBWCF");
				sessionManager.BeginSession("",ENOpenMode.omDontCare);

				IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
				requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

				IVendorQuery VendorQueryRq = requestMsgSet.AppendVendorQueryRq();
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.Name.SetValue(strCompany);
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

				IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
				IResponseList responseList = responseMsgSet.ResponseList;

				sessionManager.EndSession();
				sessionManager.CloseConnection();

				int i;
				for (i = 0; (i <= (responseList.Count - 1)); i ++)
				{
					IResponse response= responseList.GetAt(i);

					bool bResponse = response.Detail!=null;

					if (!bResponse) continue;
					short statusCode = response.Type.GetValue();

					if (statusCode != VendorQueryResponseType) continue;

					//receive response from QuickBooks
					IVendorRetList VendorRet = (IVendorRetList)response.Detail;

					for(int j = 0; j <= VendorRet.Count-1; j++)
					{
						IVendorRet Data = (IVendorRet)VendorRet.GetAt(j);
						string sName = "";
						string sCompany = "";

						try
						{
							sName = (string)Data.Name.GetValue();
						}
						catch{}
						try
						{
							sCompany = (string)Data.CompanyName.GetValue();
						}
						catch{}
						bool bActive = Data.IsActive.GetValue();

						// Rows.Contains looks up by the primary key QBID. Vendors already in the
						// table from an earlier query are not added again.
						if (bActive && !dataSet1.Tables[0].Rows.Contains(Data.ListID.GetValue()))
							dataSet1.Tables[0].Rows.Add(new object[]{Data.ListID.GetValue(), sName, sCompany});
					}
				}
			}

			if(strName.Length>=2)
			{
				QBSessionManager sessionManager = new QBSessionManagerClass();
				sessionManager.OpenConnection("","Keystroke QBWCF");
				sessionManager.BeginSession("",ENOpenMode.omDontCare);

				IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
				requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

				IVendorQuery VendorQueryRq = requestMsgSet.AppendVendorQueryRq();
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.Name.SetValue(strName);
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

				IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
				IResponseList responseList = responseMsgSet.ResponseList;

				sessionManager.EndSession();
				sessionManager.CloseConnection();

				int i;
				for (i = 0; (i <= (responseList.Count - 1)); i ++)
				{
					IResponse response= responseList.GetAt(i);

					bool bResponse = response.Detail!=null;

					if (!bResponse) continue;
					short statusCode = response.Type.GetValue();

					if (statusCode != VendorQueryResponseType) continue;

					//receive response from QuickBooks
					IVendorRetList VendorRet = (IVendorRetList)response.Detail;

					for(int j = 0; j <= VendorRet.Count-1; j++)
					{
						IVendorRet Data = (IVendorRet)VendorRet.GetAt(j);
						string sName = "";
						string sCompany = "";

						try
						{
							sName = (string)Data.Name.GetValue();
						}
						catch{}
						try
						{
							sCompany = (string)Data.CompanyName.GetValue();
						}
						catch{}

						// Unlike the company query, this query and the reversed-name query add
						// inactive vendors as well.
						if (!dataSet1.Tables[0].Rows.Contains(Data.ListID.GetValue()))
							dataSet1.Tables[0].Rows.Add(new object[]{Data.ListID.GetValue(), sName, sCompany});
					}
				}
			}

			if(strReversedName.Length>=2)
			{
				QBSessionManager sessionManager = new QBSessionManagerClass();
				sessionManager.OpenConnection("","Keystroke QBWCF");
				sessionManager.BeginSession("",ENOpenMode.omDontCare);

				IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
				requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

				IVendorQuery VendorQueryRq = requestMsgSet.AppendVendorQueryRq();
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.Name.SetValue(strReversedName);
				VendorQueryRq.ORVendorListQuery.VendorListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

				IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
				IResponseList responseList = responseMsgSet.ResponseList;

				sessionManager.EndSession();
				sessionManager.CloseConnection();

				int i;
				for (i = 0; (i <= (responseList.Count - 1)); i ++)
				{
					IResponse response= responseList.GetAt(i);

					bool bResponse = response.Detail!=null;

					if (!bResponse) continue;
					short statusCode = response.Type.GetValue();

					if (statusCode != VendorQueryResponseType) continue;

					//receive response from QuickBooks
					IVendorRetList VendorRet = (IVendorRetList)response.Detail;

					for(int j = 0; j <= VendorRet.Count-1; j++)
					{
						IVendorRet Data = (IVendorRet)VendorRet.GetAt(j);
						string sName = "";
						string sCompany = "";

						try
						{
							sName = (string)Data.Name.GetValue();
						}
						catch{}
						try
						{
							sCompany = (string)Data.CompanyName.GetValue();
						}
						catch{}

						if (!dataSet1.Tables[0].Rows.Contains(Data.ListID.GetValue()))
							dataSet1.Tables[0].Rows.Add(new object[]{Data.ListID.GetValue(), sName, sCompany});
					}
				}
			}
		}

		public void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// A double-click on the grid does the same as pressing Link.
		/// </summary>
		public void gridControl1_DoubleClick(object sender, System.EventArgs e)
		{
			btn_Link_Click(sender, e);
		}

		/// <summary>
		/// Uses only the first selected row. If no row is selected, or saving fails, a message is
		/// shown and the form stays open.
		/// </summary>
		public void btn_Link_Click(object sender, System.EventArgs e)
		{
			int[] row_handles;
			string strID;

			if (gridView1.SelectedRowsCount <= 0)
			{
				MessageBox.Show("Select Vendor");
				return;
			}
			row_handles = gridView1.GetSelectedRows(); 

			// QBID is not a visible grid column, but it is still in the bound row, so it is read
			// by field name.
			strID = gridView1.GetRowCellValue(row_handles[0], "QBID").ToString();

			//Linking
			try
			{
				ActApplicationState state = (ActApplicationState)((Act.UI.ActApplication)QBCore._act).ApplicationState;
				state.CurrentContact.Update();
				// The field object comes from QBCore. The contact is saved both before and after
				// the value is set, and either save throwing ends in "Vendor not linked.".
				QBCore.fd_QBInternalID.SetValue(state.CurrentContact, strID);
				state.CurrentContact.Update();
			}
			catch
			{
				MessageBox.Show("Vendor not linked.");
				return;
			}

			// This message is shown only when the save above succeeded.
			MessageBox.Show("Vendor linked.");

			Act.UI.ActApplication _act = (Act.UI.ActApplication)QBCore._act;
			// The current view is refreshed so that it shows the newly linked ID.
			_act.RefreshView(_act.CurrentView.ToString());
			this.Close();
		}

		/// <summary>
		/// Releases the designer components container before the base Form cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Binds the grid to the "Link" table, whose QBID column is the primary key with a unique
		/// constraint. That key is what makes Rows.Contains work and makes a duplicate Add throw.
		/// Only the name and company columns are shown, and the button, double-click and Load
		/// events are wired here.
		/// </summary>
		public void InitializeComponent()
		{
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.dataSet1 = new System.Data.DataSet();
			this.dataTable1 = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colQBID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCustomerName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCompanyName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btn_Search = new DevExpress.XtraEditors.SimpleButton();
			this.txt_CustomerName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
			this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// gridControl1
			//
			this.gridControl1.DataMember = "Link";
			this.gridControl1.DataSource = this.dataSet1;
			this.gridControl1.Location = new System.Drawing.Point(12, 61);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(367, 106);
			this.gridControl1.TabIndex = 0;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});
			this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
			//
			// dataSet1
			//
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
			this.dataTable1});
			//
			// dataTable1
			//
			this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
			this.dataColumn1,
			this.dataColumn2,
			this.dataColumn3});
			this.dataTable1.Constraints.AddRange(new System.Data.Constraint[] {
			new System.Data.UniqueConstraint("Constraint1", new string[] {
						"QBID"}, true)});
			this.dataTable1.PrimaryKey = new System.Data.DataColumn[] {
			this.dataColumn1};
			this.dataTable1.TableName = "Link";
			//
			// dataColumn1
			//
			this.dataColumn1.AllowDBNull = false;
			this.dataColumn1.ColumnName = "QBID";
			//
			// dataColumn2
			//
			this.dataColumn2.ColumnName = "CustomerName";
			//
			// dataColumn3
			//
			this.dataColumn3.ColumnName = "CompanyName";
			//
			// gridView1
			//
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colQBID,
			this.colCustomerName,
			this.colCompanyName});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.Editable = false;
			this.gridView1.OptionsCustomization.AllowGroup = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			//
			// colQBID
			//
			this.colQBID.FieldName = "QBID";
			this.colQBID.Name = "colQBID";
			//
			// colCustomerName
			//
			this.colCustomerName.FieldName = "CustomerName";
			this.colCustomerName.Name = "colCustomerName";
			this.colCustomerName.Visible = true;
			this.colCustomerName.VisibleIndex = 0;
			//
			// colCompanyName
			//
			this.colCompanyName.FieldName = "CompanyName";
			this.colCompanyName.Name = "colCompanyName";
			this.colCompanyName.Visible = true;
			this.colCompanyName.VisibleIndex = 1;
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.btn_Search);
			this.groupBox1.Controls.Add(this.txt_CustomerName);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(367, 43);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Search";
			//
			// btn_Search
			//
			this.btn_Search.Location = new System.Drawing.Point(278, 10);
			this.btn_Search.Name = "btn_Search";
			this.btn_Search.Size = new System.Drawing.Size(75, 23);
			this.btn_Search.TabIndex = 2;
			this.btn_Search.Text = "Search";
			this.btn_Search.Click += new System.EventHandler(this.simpleButton1_Click);
			//
			// txt_CustomerName
			//
			this.txt_CustomerName.Location = new System.Drawing.Point(112, 13);
			this.txt_CustomerName.Name = "txt_CustomerName";
			this.txt_CustomerName.Size = new System.Drawing.Size(150, 20);
			this.txt_CustomerName.TabIndex = 1;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Vendor Name";
			//
			// btn_Cancel
			//
			this.btn_Cancel.Location = new System.Drawing.Point(290, 173);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			//
			// btn_Link
			//
			this.btn_Link.Location = new System.Drawing.Point(199, 173);
			this.btn_Link.Name = "btn_Link";
			this.btn_Link.Size = new System.Drawing.Size(75, 23);
			this.btn_Link.TabIndex = 4;
			this.btn_Link.Text = "Link";
			this.btn_Link.Click += new System.EventHandler(this.btn_Link_Click);
			//
			// AdvancedLinkVendor
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(387, 208);
			this.Controls.Add(this.btn_Link);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gridControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AdvancedLinkVendor";
			this.ShowIcon = false;
			this.Text = "Link Vendor";
			this.Load += new System.EventHandler(this.AdvancedLink_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
