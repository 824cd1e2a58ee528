/*
 * A dialog that lists Act opportunities whose sales process matches one looked-up name, then
 * applies a chosen import routine to the current contact list. PopulateOpportunityList fills the
 * list with each opportunity's ID. UpdateRadioButtons ties the option buttons to the combo choice.
 * ConfirmAndSave hands the first selected item's ID to the routine that matches the combo text.
 * The helper methods find field descriptors by display name, and TestCustomerQueryRq fills the
 * item cache that QBCore holds for all callers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Opportunities;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
	/// <summary>
	/// Summary description for OppPicker.
	/// </summary>
	public partial class OppPicker : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox ListGroup;
		private System.Windows.Forms.ListView ItemList;
		private System.Windows.Forms.ColumnHeader SecondColumn;
		private System.Windows.Forms.GroupBox DateGroup;
		private DevExpress.XtraEditors.DateEdit DatePicker;
		private DevExpress.XtraEditors.SimpleButton ConfirmButton;
		private DevExpress.XtraEditors.SimpleButton CancelButton;
		private System.Windows.Forms.ColumnHeader FirstColumn;
		private System.Windows.Forms.GroupBox OptionGroup;
		private System.Windows.Forms.RadioButton FirstOption;
		private System.Windows.Forms.RadioButton SecondOption;
		private System.Windows.Forms.GroupBox InfoGroup;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.GroupBox ComboGroup;
		private DevExpress.XtraEditors.ComboBoxEdit PickerCombo;

		#region construction and init

		public OppPicker()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region controlroutines
		
		private void OnRefreshClicked(object sender, System.EventArgs e)
		{
			// Closing the form is this handler's whole effect; no list reload happens here.
			Close();
		}
		
		private void UpdateRadioButtons(object sender, EventArgs e)
		{
			// When the combo text equals this looked-up string, FirstOption cannot be used. A
			// checked FirstOption is moved to SecondOption first, so the group never keeps a
			// disabled selection.
			if(PickerCombo.Text == LookupString(40844))
			{
				if(FirstOption.Checked == true)
				{
					FirstOption.Checked = false;
					SecondOption.Checked = true;
				}

				FirstOption.Enabled = false;
			}
			else
			{
				FirstOption.Enabled = true;
			}
		}
		
		
		private void ConfirmAndSave(object sender, EventArgs e)
		{
			// An import needs one chosen opportunity, so with nothing selected the user only gets
			// a message.
			if(ItemList.SelectedItems.Count == 0)
			{				
				MessageBox.Show(LookupString(41184));
				return;
			}
			// The prompt shows how many contacts the import will touch, taken from the current
			// contact list at click time.
			DialogResult myresult = MessageBox.Show(LookupString(41264) + QBCore._act.ApplicationState.CurrentContactList.Count.ToString() + LookupString(41316),
				LookupString(3660), MessageBoxButtons.YesNo,MessageBoxIcon.Question);

			if(myresult != DialogResult.Yes)
				return;

			try
			{
				Act.Framework.Contacts.ContactList mycontacts =(Act.Framework.Contacts.ContactList) QBCore._act.ApplicationState.CurrentContactList;

				// Only the combo text picks the routine, and only the first selected item's Tag is
				// passed. If the text matches none of the four strings, nothing runs. Any
				// exception from a routine ends the call without a message.
				if(PickerCombo.Text == LookupString(28754))
					ImportOpportunity2(mycontacts, ItemList.SelectedItems[0].Tag.ToString());
				else if(PickerCombo.Text == LookupString(40844))
					ImportEstimates(mycontacts, ItemList.SelectedItems[0].Tag.ToString());
				else if(PickerCombo.Text == LookupString(41340))
					ImportOpportunity(mycontacts, ItemList.SelectedItems[0].Tag.ToString());
				else if(PickerCombo.Text == LookupString(40864))
					CreateQuickBooksOrders(mycontacts, ItemList.SelectedItems[0].Tag.ToString());
			}
			catch
			{//do nothing
			}
		}



		#endregion

		#region workerroutines
	
		private void PopulateOpportunityList(object sender, EventArgs e)
		{
			// The date picker resets to the current time each time the list is filled.
			DatePicker.DateTime = DateTime.Now;
			statusLabel.Text = LookupString(41062) + QBCore._act.ApplicationState.CurrentContactList.Count.ToString() + LookupString(41104);

			OpportunityList oplst  = (OpportunityList)QBCore._act.ActFramework.Opportunities.GetOpportunities(null);
			int recno = 0;
					
			// Every opportunity from the unfiltered query is checked. An exception on one record,
			// such as from reading its stage or process, skips only that record.
			while(recno < oplst.Count)
			{
				try
				{
					string myvalue = oplst[recno].Stage.Process.Name.ToString();

					if(myvalue == LookupString(41162))
					{
						string[] strarray = new string[2];
						ListViewItem item;
						strarray[0] = oplst[recno].ID.ToString();
						strarray[1] = oplst[recno].Name.ToString();
						item = new ListViewItem(strarray);
						// The ID is kept in Tag as well as in the first column, because
						// ConfirmAndSave reads the Tag.
						item.Tag = oplst[recno].ID.ToString();
						ItemList.Items.Add(item);
					}
				}

				catch
				{//do nothing
				}

				recno++;
			}		
		}
	

		private Act.Framework.ComponentModel.DBFieldDescriptor FindFieldDescriptor(string cdName,ActFramework actx)
		{
			Act.Framework.ComponentModel.DBFieldDescriptor[] directfed;
		
			directfed = (Act.Framework.ComponentModel.DBFieldDescriptor[])GetEntityFieldDescriptors(((Act.Framework.Opportunities.ProductManager)actx.Products).OpportunityProductManager);
			int cnt = 0;
			bool match = false;
			// The counter moves past the match before the loop test stops it, so the hit sits at
			// cnt-1. A match at index 2 leaves cnt at 3 and returns directfed[2]. The first of any
			// duplicate display names wins, and no match returns null.
			while(cnt < directfed.Length && match == false)
			{
				match = (directfed[cnt].DisplayName == cdName);
				
				cnt++;
			}
			
			if (match)
				return directfed[cnt-1];
			else return null;
		}
		
		/// <summary>
		/// Uses the same first-match search as FindFieldDescriptor, but over the opportunity field
		/// descriptors. It returns the internal Name rather than the descriptor.
		/// </summary>
		private string FindMutableFieldName(string cdName)
		{
			Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] oppFeds;
	
			oppFeds = (Act.Framework.MutableEntities.MutableEntityFieldDescriptor[])GetMutableFieldDescriptors(QBCore._act.ActFramework.Opportunities);

			int cnt = 0;
			bool match = false;
			while(cnt < oppFeds.Length && match == false)
			{
				match = (oppFeds[cnt].DisplayName == cdName);
				
				cnt++;
			}
			
			if (match)
				return oppFeds[cnt-1].Name;
			else return null;
		}

		private Keystroke.InteropQBFC8.IMsgSetRequest CreateMsgSetRequest3
			(
			QBSessionManager sessionManager, 
			Int16 majorBuild)
		{
			// The request set uses the "US" locale, the given major version and minor version 0.
			return (Keystroke.InteropQBFC8.IMsgSetRequest)
				sessionManager.CreateMsgSetRequest(
				"US", 
				majorBuild, 
				0);
		}

		private void TestCustomerQueryRq()
		{		
			QBSessionManager sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();
			bool cacheFilled = false;
			bool sessionOpened = false;

			try
			{
				try
				{
					// A cache that is already filled means the connection is skipped completely,
					// so the item query runs at most once while QBCore.QBItemCache stays set.
					if (QBCore.QBItemCache != null)
						cacheFilled = true;
				}
				catch
				{//do nothing
				}

				if (!cacheFilled)
				{
					sessionManager.OpenConnection("", "QSales Select API");
					sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
				
					Keystroke.InteropQBFC8.IMsgSetRequest rqset = CreateMsgSetRequest3(sessionManager, 6);
					// With roeContinue, a failing request does not stop the rest of the set.
					rqset.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;

					//build the request
					Keystroke.InteropQBFC8.IItemQuery ItemQRq = rqset.AppendItemQueryRq();

					//submit the request
					Keystroke.InteropQBFC8.IMsgSetResponse respSet = (Keystroke.InteropQBFC8.IMsgSetResponse)
						sessionManager.DoRequests(rqset);

					// Only the first response is cached, which is the single item query added
					// above.
					QBCore.QBItemCache = (Keystroke.InteropQBFC8.IResponse)(respSet.ResponseList.GetAt(0));
					sessionOpened = true;
				}

				// EndSession and CloseConnection run only after a successful query. The same check
				// guards the error path below.
				if (sessionOpened)
				{
					//close the session and connection with QuickBooks
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}
			catch (Exception err)
			{
				MessageBox.Show(err.ToString());
				if (sessionOpened)
				{
					//close the session and connection with QuickBooks
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}

		}

		#endregion

		#region Controls

		/// <summary>
		/// Static, so it can be called without a dialog instance. It returns the first contact
		/// field whose display name equals F, or null when none matches, with the index found at
		/// cnt-1 as in FindFieldDescriptor.
		/// </summary>
		public static Act.Framework.Contacts.ContactFieldDescriptor FindContactField(string F)
		{
			Act.Framework.Contacts.ContactFieldDescriptor[] feds;
			
			feds = (Act.Framework.Contacts.ContactFieldDescriptor[]) GetContactFieldDescriptors4(QBCore._act.ActFramework.Contacts);
			
			int cnt = 0;
			bool match = false;
			while(cnt < feds.Length && match == false)
			{
				match = (feds[cnt].DisplayName == F);				
				cnt++;
			}
			
			if (match)
				return feds[cnt-1];
			else
				return null;
		}
		

		#endregion

	}
}
