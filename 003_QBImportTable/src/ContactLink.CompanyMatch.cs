/*
 * Builds a cache of QuickBooks customer records, matches it against the locally cached companies,
 * and fills the grids that show both. CompCacheQBData opens a QuickBooks session and sends one
 * customer query filtered by modification date. It closes the connection, then walks the returned
 * response list twice: once to size CompQBCache and once to fill it. CompLoadGrid adds one grid
 * row per CompCache entry, in cache order. CompMatchyMatch then writes each match into the grid
 * row whose index equals the CompCache index. LoadGrid separately rebuilds ContactTable from
 * CCache.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Keystroke.InteropQBFC8;
using Infragistics.Win;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;

namespace QBImportTable
{
	public partial class ContactLink:XtraForm
	{
		public void CompCacheQBData()
		{
			QBSessionManager QuickBooks;
			IMsgSetRequest requestset2;
			IMsgSetResponse responses2;
			ICustomerQuery guery2;
			IResponseList components;
			IResponse response;
			IResponse response2;
			ICustomerRetList list;
			ICustomerRetList list2;
			ICustomerRet ret;
			int i2;

			lbl_CompStatus.Text=(string)GetResourceString(21340);
			QuickBooks=new QBSessionManagerClass();
			OpenQBConnection(QuickBooks,GetResourceString(542),GetResourceString(552));
			BeginQBSession(QuickBooks,"",ENOpenMode.omDontCare);
			requestset2=(IMsgSetRequest)NewMsgSetRequest(QuickBooks,6);
			// Set to continue on error, so a failing request in the set does not stop the requests
			// after it.
			SetOnError(GetRequestAttributes(requestset2),ENRqOnError.roeContinue);
			guery2=(ICustomerQuery)AppendCustomerQueryRequest(requestset2);
			// Limits the query to customers modified between a date parsed from a resource string
			// and the current time.
			SetDateTimeValue(GetFromModifiedDate(GetCustomerListFilter(GetCustomerQuery(guery2))),ParseDateTime(GetResourceString(20630)),true);
			SetDateTimeValue(GetToModifiedDate(GetCustomerListFilter(GetCustomerQuery(guery2))),GetCurrentDateTime(),false);
			responses2=(IMsgSetResponse)SendRequests(QuickBooks,requestset2);
			components=(IResponseList)GetResponseList(responses2);
			// The session ends and the connection closes before parsing, so everything below reads
			// only from the held response list.
			EndQBSession(QuickBooks);
			QuickBooks.CloseConnection();
			lbl_status.Text=(string)GetResourceString(21414);

			// The first pass only counts records so the cache array can be sized exactly; for
			// example, two customer responses with 3 and 4 records give an array of 7.
			i2=0;
			for(int i=0; i<=GetResponseCount(components)-1; i++)
			{
				response=(IResponse)GetResponseAt(components,i);
				if(GetResponseDetail(response)==null)
				{
					continue;
				}
				if(GetResponseTypeValue(GetResponseType(response))!=1015)
				{
					continue;
				}
				list=(ICustomerRetList)GetResponseDetail(response);
				for(int j=0; j<=GetCustomerRetCount(list)-1; j++)
				{
					i2++;
				}
			}
			CompQBCache=new ContactLink.QBAccountCache[i2];

			// The second pass repeats the first pass's filters, so i2 never exceeds the array
			// length counted above.
			i2=0;
			for(int k=0; k<=GetResponseCount(components)-1; k++)
			{
				response2=(IResponse)GetResponseAt(components,k);
				if(GetResponseDetail(response2)==null)
				{
					continue;
				}
				if(GetResponseTypeValue(GetResponseType(response2))!=1015)
				{
					continue;
				}
				list2=(ICustomerRetList)GetResponseDetail(response2);
				for(int n=0; n<=GetCustomerRetCount(list2)-1; n++)
				{
					ret=(ICustomerRet)GetCustomerRetAt(list2,n);
					// Each field is read in its own try, so a missing field blanks only that
					// field. A failed account number read leaves QBAccountNumber unset rather than
					// empty.
					try
					{
						CompQBCache[i2].Company=(string)GetStringValue(GetCompanyName(ret));
					}
					catch
					{
						CompQBCache[i2].Company="";
					}
					try
					{
						CompQBCache[i2].Fullname=(string)GetStringValue(GetContactRef(ret));
					}
					catch
					{
						CompQBCache[i2].Fullname="";
					}
					try
					{
						CompQBCache[i2].QBAccountNumber=(string)GetIdValue(GetCustomerRetListId(ret));
					}
					catch
					{
					}
					try
					{
						// Records with a non-empty parent list id are marked SkipMe and never
						// matched. If reading the parent reference throws, SkipMe is set to false.
						if(GetBaseRefListId(GetParentRef(ret)).ToString()!="")
						{
							CompQBCache[i2].SkipMe=true;
						}
					}
					catch
					{
						CompQBCache[i2].SkipMe=false;
					}
					try
					{
						// The combo box text picks which customer field becomes MatchCrit. If no
						// option equals the text, or the read throws, MatchCrit stays unset.
						if(cmb_CompanyQBField.Text==(string)GetResourceString(20812))
						{
							CompQBCache[i2].MatchCrit=(string)GetIdValue(GetCustomerRetListId(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(1192))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetCustomerName(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(1352))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetCompanyName(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(20830))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetContactRef(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(20850))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetAccountNumber(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(20882))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetPhone(ret));
						}
						else if(cmb_CompanyQBField.Text==(string)GetResourceString(20910))
						{
							CompQBCache[i2].MatchCrit=(string)GetStringValue(GetEmail(ret));
						}
					}
					catch
					{
					}
					// The increment sits outside every try, so each record keeps its own slot even
					// when all its reads fail.
					i2++;
				}
			}
		}
		/// <summary>
		/// Compares every CompCache entry with every QuickBooks entry. A later match overwrites an
		/// earlier one in the same grid row, so the last matching QuickBooks entry wins.
		/// </summary>
		public void CompMatchyMatch()
		{
			string a;
			string b;
			try
			{
				for(int i=0; i<CompCache.Length; i++)
				{
					for(int j=0; j<CompQBCache.Length; j++)
					{
						if (CompQBCache[j].SkipMe) { continue; }
						// Entries whose criterion is empty or equals resource string 1034 cannot
						// match anything.
						if (CompQBCache[j].MatchCrit == "" || CompQBCache[j].MatchCrit == (string)GetResourceString(1034))
						{
							continue;
						}
						try
						{
							// Upper-casing both sides makes the comparison case-insensitive. If
							// either value throws here, for example a null MatchCrit, the inner
							// catch skips only that pair.
							a=((string)CompCache[i].MatchCrit).ToUpper();
							b=CompQBCache[j].MatchCrit.ToUpper();
							// In this mode four resource strings are stripped from both values
							// before they are compared.
							if(cmb_CompanyQBField.Text==(string)GetResourceString(20882))
							{
								a=a.Replace((string)GetResourceString(21120),"").Replace((string)GetResourceString(21126),"").Replace((string)GetResourceString(21132),"").Replace((string)GetResourceString(1034),"");
								b=b.Replace((string)GetResourceString(21120),"").Replace((string)GetResourceString(21126),"").Replace((string)GetResourceString(21132),"").Replace((string)GetResourceString(1034),"");
							}
							if(a==b)
							{
								// Columns 2 to 4 and the named account column receive the match
								// status, contact name, company and QuickBooks list id.
								this.grid_CompMatchData.Rows[i].Cells[2].Value=GetResourceString(1262);
								this.grid_CompMatchData.Rows[i].Cells[4].Value=CompQBCache[j].Fullname;
								this.grid_CompMatchData.Rows[i].Cells[3].Value=CompQBCache[j].Company;
								this.grid_CompMatchData.Rows[i].Cells[(string)GetResourceString(21472)].Value=CompQBCache[j].QBAccountNumber;
							}
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Each row starts with placeholder status text, so rows without a match keep those
		/// placeholders.
		/// </summary>
		public void CompLoadGrid()
		{
			string[] rowData;
			for(int i=0; i<CompCache.Length; i++)
			{
				rowData=new string[6];
				rowData[0]=CompCache[i].Guid;
				rowData[1]=CompCache[i].Company;
				rowData[2]=(string)GetResourceString(21488);
				rowData[3]=(string)GetResourceString(21500);
				rowData[4]="";
				rowData[5]="";
				object[] parameters=rowData;
				grid_CompMatchData.Rows.Add(parameters);
			}
		}
		public void LoadGrid()
		{
			DataRow dataRow;
			// Invoke runs the unbinding on the UI thread, which allows LoadGrid to be called from
			// another thread.
			Invoke((MethodInvoker)delegate { ContactGrid.DataSource=null; });
			ContactTable=new DataTable();
			ContactTable.Columns.Add((string)GetResourceString(21548));
			ContactTable.Columns.Add((string)GetResourceString(21556));
			ContactTable.Columns.Add((string)GetResourceString(21586));
			ContactTable.Columns.Add((string)GetResourceString(21616));
			ContactTable.Columns.Add((string)GetResourceString(21638));
			ContactTable.Columns.Add((string)GetResourceString(21668));
			ContactTable.Columns.Add((string)GetResourceString(21696));
			ContactTable.Columns.Add((string)GetResourceString(21722));
			ContactTable.Columns.Add((string)GetResourceString(1512));
			contactCount=CCache.Length;
			for(int i=0; i<CCache.Length; i++)
			{
				dataRow=ContactTable.NewRow();
				dataRow[0]=CCache[i].Guid;
				dataRow[1]=CCache[i].Company;
				dataRow[2]=CCache[i].Contact;
				dataRow[3]=GetResourceString(21488);
				dataRow[4]=GetResourceString(21500);
				// Nine columns are defined but only the first seven are written, so the last two
				// stay DBNull.
				dataRow[5]="";
				dataRow[6]="";
				ContactTable.Rows.Add(dataRow);
			}
		}
	}
}
