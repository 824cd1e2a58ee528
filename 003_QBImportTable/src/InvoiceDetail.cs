/*
 * Shows one invoice record in a grid window, splitting multi-line field values into one row per
 * line. The constructor stores the application and entity descriptor so that CustomEntityFieldName
 * can map display names to stored field names, then reads each invoice field through that lookup.
 * The number of line breaks in the memo sets the row count, and the other fields are split line by
 * line alongside it. All rows go into the list view built by InitializeComponent in one step, and
 * any uncaught error ends in a message box with the list left empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework.CustomEntities;

namespace QBImportTable
{
	public class InvoiceDetail : System.Windows.Forms.Form
	{
		public Act.Framework.CustomEntities.CustomEntityDescriptor descriptor;
		public Act.UI.ActApplication actApplication;
		public System.ComponentModel.Container components = null;
		public System.Windows.Forms.ListView listView1;
		public System.Windows.Forms.ColumnHeader columnHeader1;
		public System.Windows.Forms.ColumnHeader columnHeader2;
		public System.Windows.Forms.ColumnHeader columnHeader3;
		public System.Windows.Forms.ColumnHeader columnHeader4;
		public System.Windows.Forms.ColumnHeader columnHeader5;
		public System.Windows.Forms.ColumnHeader columnHeader6;
		public System.Windows.Forms.ColumnHeader columnHeader7;
		public System.Windows.Forms.ColumnHeader columnHeader8;

		/// <summary>
		/// Scans the field descriptors of the Policy sub-entity for the first exact, case-sensitive
		/// display-name match and returns its stored name, or null if none matches; the descriptors
		/// are fetched again on every call.
		/// </summary>
		public string CustomEntityFieldName(string DisplayName)
		{
			CustomEntityDescriptor des = descriptor;
			Act.Framework.CustomEntities.CustomSubEntityManager<Policy> subMgr = (actApplication.ActFramework.CustomEntities).GetSubEntityManager<Policy>(des);
			CustomEntityFieldDescriptor[] fieldDes = (CustomEntityFieldDescriptor[])subMgr.GetCustomEntityFieldDescriptors();
			string name;
			for (int j=0;j<fieldDes.Length;j++)
			{
				if (fieldDes[j].DisplayName==DisplayName)
				{
					name=fieldDes[j].Name;
					return name;
				}
			}
			name = null;
			return name;
		}
		
		public InvoiceDetail(Act.UI.ActApplication app, 
			CustomEntityDescriptor des,
			Policy Invoice)
		{
			try
			{
				InitializeComponent();
				// These two assignments must come before the first CustomEntityFieldName call,
				// which reads both fields.
				descriptor=des;
				actApplication=app;
				// Date and invoice number have no local catch, so a missing field or an unparsable
				// date jumps to the outer catch before any row is added.
				string date=Invoice.CustomEntityFields[CustomEntityFieldName("Invoice Date"), true].ToString();
				DateTime dt =Convert.ToDateTime(date);
				string [] a=new string[7];
				a[0]=dt.Date.ToShortDateString();
				string number=Invoice.CustomEntityFields[CustomEntityFieldName("Invoice #"), true].ToString();
				a[1]=number;
				// The optional fields below fall back to an empty string when lookup or reading
				// fails.
				string memo="";
				try
				{
					memo=Invoice.CustomEntityFields[CustomEntityFieldName("Memo"), true].ToString();
				}
				catch{}
				string description="";
				try
				{
					description=Invoice.CustomEntityFields[CustomEntityFieldName("Description"), true].ToString();
				}
				catch{}
				string account="";
				try
				{
					account=Invoice.CustomEntityFields[CustomEntityFieldName("Account_name"), true].ToString();	
				}
				catch{}
				string customer="";
				try
				{
					customer=Invoice.CustomEntityFields[CustomEntityFieldName("Customer name"), true].ToString();	
				}
				catch{}
				string item="";
				try
				{
					item=Invoice.CustomEntityFields[CustomEntityFieldName("Item(s)"), true].ToString();	
				}
				catch{}
				string cost="";
				try
				{
					cost=Invoice.CustomEntityFields[CustomEntityFieldName("Cost"), true].ToString();	
				}
				catch{}
				
				// Rows are counted from '\n' in the memo only, giving lines+1 rows; for example,
				// "A\r\nB" has one break and gives two rows.
				int lines=0;
				for (int i=0;i<memo.Length;i++)
				{
					if (memo[i]=='\n') lines++;
				}
				ListViewItem[] row=new ListViewItem[lines+1];
				for (int m=0;m<=lines;m++)
				{
					// Date and invoice number repeat on every row, and the eight entries match the
					// eight column headers in order.
					string[] R={dt.Date.ToShortDateString(),number,"","","","","",""};
					// The last row receives whatever text is left in each field, with any
					// remaining line breaks removed.
					if (m==lines)
					{
						R[2]=memo.Replace(Environment.NewLine,"");
						R[3]=description.Replace(Environment.NewLine,"");
						R[4]=account.Replace(Environment.NewLine,"");
						R[5]=customer.Replace(Environment.NewLine,"");
						R[6]=item.Replace(Environment.NewLine,"");
						R[7]=cost.Replace(Environment.NewLine,"");
					}
					else
					{
						// Cuts off the text before the next Environment.NewLine for this row and
						// keeps the rest for later rows; for example, memo "A\r\nB" gives "A" here
						// and leaves "B".
						try
						{
							int p=memo.IndexOf(Environment.NewLine);
							string subs=memo.Substring(0,p);
							R[2]=subs.Replace(Environment.NewLine,"");	
							memo=memo.Substring(p+Environment.NewLine.Length,memo.Length-p-Environment.NewLine.Length);
						}
						catch
						{
							R[2]=memo;
						}
						// Description, account, customer, item and cost are each split the same
						// way, so line k of each field lands on the same row as memo line k.
						try
						{
							int p;
							string subs;
											
							p=description.IndexOf(Environment.NewLine);
							subs=description.Substring(0,p);
							description=description.Substring(p+Environment.NewLine.Length,
								description.Length-p-Environment.NewLine.Length);
							R[3]=subs.Replace(Environment.NewLine,"");	
						}
						catch
						{
							R[3]=description;
						}
										
						try
						{
							int p;
							string subs="";
											
							p=account.IndexOf(Environment.NewLine);
							subs=account.Substring(0,p);
							account=account.Substring(p+Environment.NewLine.Length,
								account.Length-p-Environment.NewLine.Length);
							R[4]=subs.Replace(Environment.NewLine,"");	
						}
						catch
						{
							R[4]=account;
						}
										
						try
						{
							int p;
							string subs="";
											
							p=customer.IndexOf(Environment.NewLine);
							subs=customer.Substring(0,p);
							customer=customer.Substring(p+Environment.NewLine.Length,
								customer.Length-p-Environment.NewLine.Length);
							R[5]=subs.Replace(Environment.NewLine,"");	
						}
						catch
						{
							R[5]=customer;
						}
										
						try
						{
							int p;
							string subs="";
											
							p=item.IndexOf(Environment.NewLine);
							subs=item.Substring(0,p);
							item=item.Substring(p+Environment.NewLine.Length,
								item.Length-p-Environment.NewLine.Length);
							R[6]=subs.Replace(Environment.NewLine,"");	
						}
						catch
						{
							R[6]=item;
						}
										
						try
						{
							int p;
							string subs="";
											
							p=cost.IndexOf(Environment.NewLine);
							subs=cost.Substring(0,p);
							cost=cost.Substring(p+Environment.NewLine.Length,
								cost.Length-p-Environment.NewLine.Length);
							R[7]=subs.Replace(Environment.NewLine,"");	
						}
						catch
						{
							R[7]=cost;
						}
						
					}
					row[m]=new ListViewItem(R);
				}
				// Adding all rows in one call means a failure while building any row leaves the
				// list empty.
				listView1.Items.AddRange(row);
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the components container; the base form is disposed
			// on both paths.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Invoice #";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4,
																						this.columnHeader5,
																						this.columnHeader6,
																						this.columnHeader7,
																						this.columnHeader8});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(911, 262);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Date";
			this.columnHeader1.Width = 77;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Memo";
			this.columnHeader3.Width = 344;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 202;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Account";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 38;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Customer";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Item";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Cost";
			this.columnHeader8.Width = 49;
			// 
			// InvoiceDetail
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(911, 262);
			this.Controls.Add(this.listView1);
			this.Name = "InvoiceDetail";
			this.Load += new System.EventHandler(this.InvoiceDetail_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Attached to Load in InitializeComponent; its body is empty, so loading adds nothing
		/// beyond what the constructor did.
		/// </summary>
		public void InvoiceDetail_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}
