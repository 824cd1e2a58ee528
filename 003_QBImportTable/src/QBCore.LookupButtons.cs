/*
 * Drives the plugin's toolbar buttons. A config file can hide chosen buttons. Each split button
 * acts on its current caption by calling one of two menu handlers, and each handler sets that
 * caption so the next main click repeats the last choice. The sync handlers ask for confirmation
 * unless a bypass file exists, then run the startup or shutdown action. The job and parent lookups
 * match an identifier from the current contact against another contact field, while the item and
 * transaction forms share RealKeys and descriptor and copy TempKeys back into RealKeys when they
 * close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

using Act.Framework.Contacts;
using Act.Framework;
using Act.UI;

using Act.Framework.Activities;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using DevExpress.XtraBars;
using System.Net.Http;
using Newtonsoft.Json;

namespace QBImportTable
{
	public partial class QBCore : IPlugin
	{
		#region LoadCustomizeConfig
		/// <summary>
		/// Reads seven lines in fixed order (create link, create transaction, edit, refresh,
		/// lookup, parent/job lookup, contact sync), and any line equal to Config_HiddenValue hides
		/// its button. Any exception, such as a missing file, is swallowed, so buttons set before
		/// the failure keep their new state and the rest keep their old one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadCustomizeConfig()
		{
			try
			{
				StreamReader streamReader = new StreamReader(CustomizeConfigPath);

				bool flag = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_CreateLink.Visible = !flag;

				bool flag2 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_CreateTransaction.Visible = !flag2;

				bool flag3 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_EditRecordInQB.Visible = !flag3;

				bool flag4 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_RefreshFromQB.Visible = !flag4;

				bool flag5 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_Lookup.Visible = !flag5;

				bool flag6 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_LookupParentJob.Visible = !flag6;

				bool flag7 = streamReader.ReadLine() == Strings.Config_HiddenValue;
				btn_ContactDataSync.Visible = !flag7;

				streamReader.Close();
			}
			catch
			{
			}
		}
		#endregion

		#region btn_Version_Click
		/// <summary>
		/// Passes the value from GetSharedStoreValue to StartProcess3, and any failure is ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_Version_Click(object sender, EventArgs e)
		{
			try
			{
				StartProcess3(GetSharedStoreValue());
			}
			catch
			{
			}
		}
		#endregion

		#region Contact Data Sync
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_ContactDataSync_ButtonClick(object sender, EventArgs e)
		{
			// Only the two sync titles do anything; any other caption leaves the click unhandled.
			bool btn_ContactDataSync_IsActToQB = btn_ContactDataSync.Text == Strings.Title_ActToQB;
			if (btn_ContactDataSync_IsActToQB)
			{
				tsmi_ActtoQB_Click(sender, e);
				return;
			}

			bool btn_ContactDataSync_IsQBToAct = btn_ContactDataSync.Text == Strings.Title_QBToAct;
			if (!btn_ContactDataSync_IsQBToAct)
			{
				return;
			}
			tsmi_QBtoAct_Click(sender, e);
		}
		#endregion

		#region Act to QB
		/// <summary>
		/// Setting the caption first makes later main clicks on the split button repeat this
		/// direction. When the bypass file exists, the confirmation dialog is skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_ActtoQB_Click(object sender, EventArgs e)
		{
			btn_ContactDataSync.Text = Strings.Title_ActToQB;

			bool ParentJobAlert_Checker = File.Exists(BypassPathActToQB);
			if (ParentJobAlert_Checker)
			{
				RunStartupAction();
				MessageBox.Show(QBImportTable.Strings.Message_ActToQB_PushingData);
				return;
			}

			YesNoActToQB ParentJobAlert_Form = new YesNoActToQB();
			ParentJobAlert_Form.StartPosition = FormStartPosition.CenterScreen;
			// The dialog is disposed once its result is read, and only Yes goes on to push data.
			bool ParentJobAlert_Response = ParentJobAlert_Form.ShowDialog() == DialogResult.Yes;
			ParentJobAlert_Form.Dispose();

			if (!ParentJobAlert_Response)
			{
				return;
			}
			RunStartupAction();
			MessageBox.Show(QBImportTable.Strings.Message_ActToQB_PushingData);
		}
		#endregion

		#region QB to Act
		/// <summary>
		/// Mirrors the Act-to-QB handler but runs RunShutdownAction and uses its own bypass file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_QBtoAct_Click(object sender, EventArgs e)
		{
			btn_ContactDataSync.Text = Strings.Title_QBToAct;

			bool ParentJobAlert_Checker = File.Exists(BypassPathQBToAct);
			if (ParentJobAlert_Checker)
			{
				RunShutdownAction();
				MessageBox.Show(QBImportTable.Strings.Message_QBToAct_PullingData);
				return;
			}

			YesNoQBToAct ParentJobAlert_Form = new YesNoQBToAct();
			ParentJobAlert_Form.StartPosition = FormStartPosition.CenterScreen;
			bool ParentJobAlert_Response = ParentJobAlert_Form.ShowDialog() == DialogResult.Yes;
			ParentJobAlert_Form.Dispose();

			if (!ParentJobAlert_Response)
			{
				return;
			}
			RunShutdownAction();
			// The current view is refreshed only on the confirmed path, because the bypass branch
			// returns before reaching this line.
			InvokeViewRefresh(GetCurrentView(_act));
			MessageBox.Show(QBImportTable.Strings.Message_QBToAct_PullingData);
		}
		#endregion

		#region Lookup Jobs
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_LookupParentJob_ButtonClick(object sender, EventArgs e)
		{
			// The button's own text selects the jobs or parents search. Any other title
			// ignores the click.
			bool btn_Lookup_IsJobs = btn_LookupParentJob.Text == QBImportTable.Strings.Title_LookupJobs;
			if (btn_Lookup_IsJobs)
			{
				tsmi_LookupJobs_Click(sender, e);
				return;
			}

			bool btn_Lookup_IsParents = btn_LookupParentJob.Text == QBImportTable.Strings.Title_LookupParents;
			if (!btn_Lookup_IsParents)
			{
				return;
			}
			tsmi_LookupParents_Click(sender, e);
		}
		#endregion

		#region tsmi_LookupJobs_Click
		/// <summary>
		/// Finds the contacts whose QB_ParentQBID equals the current contact's fd_QBInternalID, so
		/// the search runs from parent to children. An empty result shows the not-found message,
		/// and any exception is swallowed without notice.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_LookupJobs_Click(object sender, EventArgs e)
		{
			string strValue = "";
			bool counterCheck = false;
			CriteriaColumn searchColumn = null;
			ContactLookup groupLookup = null;
			Criteria[] criteria = null;
			ContactList Filteredlist = null;
			try
			{
				btn_LookupParentJob.Text = QBImportTable.Strings.Title_LookupJobs;

				// A null field value makes ToString throw here, and the catch below swallows it
				// silently.
				strValue = GetPropertyDescriptorValue(fd_QBInternalID, GetCurrentContact(GetApplicationState(_act))).ToString();
				searchColumn = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(GetActFramework(_act)), QB_ParentQBID);
				// A single criterion closed with LogicalOperator.End, which tests field equality
				// against the string form of the ID.
				criteria = new Criteria[] {
					new Criteria(LogicalOperator.End, 0, 0, searchColumn, OperatorEnum.EqualTo, strValue)
				};
				groupLookup = (ContactLookup)LookupContactsWithReplace(GetLookups(GetActFramework(_act)), criteria, true, true);
				Filteredlist = (ContactList)GetLookupContacts(groupLookup, null);
				counterCheck = Filteredlist.Count == 0;

				if (counterCheck)
				{
					MessageBox.Show(Strings.Exception_GroupLookupCanceledorNotFound);
					return;
				}
				LookupContactsAndShowView2(GetUILookupManager(_act), Filteredlist);
			}
			catch
			{
			}
		}
		#endregion

		#region Lookup Parents
		/// <summary>
		/// The reverse of the job search: it reads the current contact's QB_ParentQBID and finds
		/// contacts whose fd_QBInternalID equals it. Unlike the job search, exceptions are shown to
		/// the user in a message box.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_LookupParents_Click(object sender, EventArgs e)
		{
			bool counterCheck = false;
			CriteriaColumn searchColumn = null;
			Criteria[] criteria = null;
			ContactList Filteredlist = null;

			string strValue = "";
			ContactLookup groupLookup = null;

			try
			{
				btn_LookupParentJob.Text = QBImportTable.Strings.Title_LookupParents;

				object parentValue = GetPropertyDescriptorValue(QB_ParentQBID, GetCurrentContact(GetApplicationState(_act)));
				strValue = parentValue != null ? parentValue.ToString() : null;
				// A null or empty parent ID stops here with the not-found message, before any
				// lookup runs.
				if (string.IsNullOrEmpty(strValue))
				{
					MessageBox.Show(Strings.Exception_GroupLookupCanceledorNotFound);
					return;
				}

				searchColumn = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(GetActFramework(_act)), fd_QBInternalID);
				criteria = new Criteria[] {
					new Criteria(LogicalOperator.End, 0, 0, searchColumn, OperatorEnum.EqualTo, strValue)
				};
				groupLookup = (ContactLookup)LookupContactsWithReplace(GetLookups(GetActFramework(_act)), criteria, true, true);
				Filteredlist = (ContactList)GetLookupContacts(groupLookup, null);
				counterCheck = Filteredlist.Count == 0;

				if (counterCheck)
				{
					MessageBox.Show(Strings.Exception_GroupLookupCanceledorNotFound);
					return;
				}
				LookupContactsAndShowView2(GetUILookupManager(_act), Filteredlist);
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		#endregion

		#region ShowConfigMessage
		/// <summary>
		/// Joins a fixed literal with the key from the license manager through CombineStrings, and
		/// passes the result to StartProcess3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowConfigMessage(object e, EventArgs g)
		{
			string o = (string)GetLicenseKey(GetLicenseManagerInstance());
			string s = (string)CombineStrings("ZmlsZTovLy8=", o);
			StartProcess3(s);
		}
		#endregion

		#region Lookup Item
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_Lookup_ButtonClick(object sender, EventArgs e)
		{
			// Only the item or transaction title acts; any other caption ignores the click.
			bool btn_Lookup_IsItems = btn_Lookup.Text == Strings.Title_LookupItems;
			if (btn_Lookup_IsItems)
			{
				tsmi_LookupItems_Click(sender, e);
				return;
			}

			bool btn_Lookup_IsTransaction = btn_Lookup.Text == Strings.Title_LookupTransaction;
			if (!btn_Lookup_IsTransaction)
			{
				return;
			}
			tsmi_LookupTransaction_Click(sender, e);
		}

		/// <summary>
		/// Opens a modal item lookup built from RealKeys and descriptor. Once the dialog closes,
		/// RealKeys takes whatever TempKeys holds, whatever the dialog result was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_LookupItems_Click(object sender, EventArgs e)
		{
			AdvancedLookupForm lookupForm = null;

			btn_Lookup.Text = Strings.Title_LookupItems;
			lookupForm = new AdvancedLookupForm(RealKeys, descriptor);
			lookupForm.StartPosition = FormStartPosition.CenterScreen;
			lookupForm.ShowDialog();
			// The transaction lookup also starts from RealKeys, so this assignment carries the
			// keys into the next lookup of either kind.
			RealKeys = TempKeys;
		}

		/// <summary>
		/// Follows the same pattern as the item lookup, but with the LookupTrans form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void tsmi_LookupTransaction_Click(object sender, EventArgs e)
		{
			LookupTrans lookupTransForm = null;

			btn_Lookup.Text = Strings.Title_LookupTransaction;
			lookupTransForm = new LookupTrans(RealKeys, descriptor);
			lookupTransForm.StartPosition = FormStartPosition.CenterScreen;
			lookupTransForm.ShowDialog();
			RealKeys = TempKeys;
		}
		#endregion
	}
}
