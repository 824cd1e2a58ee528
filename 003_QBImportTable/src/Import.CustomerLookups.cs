/*
 * Runs the item sync behind a button and finds the parent chain of a QuickBooks customer.
 * btn_ItemSync_Click may clear items after a Yes answer, then always runs one of two sync
 * routines. QBListBrokenChild reads the cached customer list (QBCore.QBCustomerCache) and climbs
 * up to four ParentRef levels from a ListID. It then looks up Act contacts whose
 * QBCore.fd_QBInternalID matches any ancestor it found, trying the longest chain first.
 * QBCustomerLookupByID opens its own QuickBooks session to fetch a single parent ListID. Both
 * lookups swallow exceptions and return null or "" instead of throwing.
 */
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Keystroke.InteropQBFC8;
using System;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sync button, QuickBooks items are synced
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_ItemSync_Click(object sender, EventArgs e)
        {
            // Only a Yes answer clears the existing items. Any other answer skips the clear, but
            // the sync further down still runs.
            if (MessageBox.Show(DecodeResourceString(92854), DecodeResourceString(92954), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                lbl_status.Text = DecodeResourceString(92984);
                // DoEvents lets the status label repaint before ClearQBItems ties up the UI
                // thread.
                Application.DoEvents();
                ClearQBItems();
            }

            // The checkbox chooses between SyncQBItems and SyncQBItemsNoDesc, so exactly one of
            // them runs on every click.
            if (chk_ItemSync.Checked)
                SyncQBItems();
            else
                SyncQBItemsNoDesc();
        }

        /// <summary>
        /// Search for the Act contacts linked to the parents of a QuickBooks client, using its 'ListID'
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactList QBListBrokenChild(string ID)
        {
            // An empty string means that level was not found. The lookup branches below test for
            // "" to see how far up the chain the scans reached.
            string parentId = "", grandParentId = "", thirdParentId = "", fourthParentId = "";
            ContactList ret = null;

            try
            {
                // This is a linear scan of the cached customers, and the first entry whose ListID
                // matches wins. Any exception here is swallowed and leaves parentId as "".
                ICustomerRetList iCustomerRetList = (ICustomerRetList)QBCore.QBCustomerCache.Detail;
                for (int i = 0; i <= iCustomerRetList.Count - 1; i++)
                {
                    ICustomerRet customer = (ICustomerRet)iCustomerRetList.GetAt(i);
                    if (customer.ListID.GetValue() == ID)
                    {
                        parentId = customer.ParentRef.ListID.GetValue();
                        break;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Climbs one level, searching for the customer whose ListID equals the parentId
                // found above. Each later scan depends on the result of the scan before it.
                ICustomerRetList iCustomerRetList = (ICustomerRetList)QBCore.QBCustomerCache.Detail;
                for (int i = 0; i <= iCustomerRetList.Count - 1; i++)
                {
                    ICustomerRet customer = (ICustomerRet)iCustomerRetList.GetAt(i);
                    if (customer.ListID.GetValue() == parentId)
                    {
                        grandParentId = customer.ParentRef.ListID.GetValue();
                        break;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Third level, keyed on grandParentId.
                ICustomerRetList iCustomerRetList = (ICustomerRetList)QBCore.QBCustomerCache.Detail;
                for (int i = 0; i <= iCustomerRetList.Count - 1; i++)
                {
                    ICustomerRet customer = (ICustomerRet)iCustomerRetList.GetAt(i);
                    if (customer.ListID.GetValue() == grandParentId)
                    {
                        thirdParentId = customer.ParentRef.ListID.GetValue();
                        break;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Fourth level, keyed on thirdParentId. The chain stops here, so ancestors above
                // four levels are never considered.
                ICustomerRetList iCustomerRetList = (ICustomerRetList)QBCore.QBCustomerCache.Detail;
                for (int i = 0; i <= iCustomerRetList.Count - 1; i++)
                {
                    ICustomerRet customer = (ICustomerRet)iCustomerRetList.GetAt(i);
                    if (customer.ListID.GetValue() == thirdParentId)
                    {
                        fourthParentId = customer.ParentRef.ListID.GetValue();
                        break;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // The branches run from deepest to shallowest, and the first one whose IDs are all
                // non-empty returns. For example, if only the parent and grandparent resolved, the
                // four-ID and three-ID branches are skipped and the two-ID branch runs.
                if (parentId != "" && grandParentId != "" && thirdParentId != "" && fourthParentId != "")
                {
                    CriteriaColumn column = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                    // The criteria are joined with Or, and the last one uses None to end the
                    // chain. A contact matches if its fd_QBInternalID equals any one of the
                    // ancestor IDs.
                    Criteria[] criteria = new Criteria[4]
                    {
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) parentId),
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) grandParentId),
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) thirdParentId),
                        new Criteria(LogicalOperator.None, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) fourthParentId)
                    };
                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                    ret = lookup.GetContacts(null);
                    // The return sits inside the try. If the lookup throws, the empty catch lets
                    // control fall through to the next branch, which uses fewer IDs.
                    return ret;
                }
            }
            catch
            {
            }

            try
            {
                // Same lookup built from three ancestor IDs. It runs when the fourth level is
                // missing or the four-ID attempt threw.
                if (parentId != "" && grandParentId != "" && thirdParentId != "")
                {
                    CriteriaColumn column = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                    Criteria[] criteria = new Criteria[3]
                    {
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) parentId),
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) grandParentId),
                        new Criteria(LogicalOperator.None, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) thirdParentId)
                    };
                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                    ret = lookup.GetContacts(null);
                    return ret;
                }
            }
            catch
            {
            }

            try
            {
                // Two-ID form, for parent and grandparent.
                if (parentId != "" && grandParentId != "")
                {
                    CriteriaColumn column = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                    Criteria[] criteria = new Criteria[2]
                    {
                        new Criteria(LogicalOperator.Or, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) parentId),
                        new Criteria(LogicalOperator.None, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) grandParentId)
                    };
                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                    ret = lookup.GetContacts(null);
                    return ret;
                }
            }
            catch
            {
            }

            try
            {
                // Single-criterion form. It uses LogicalOperator.None because there is nothing to
                // chain.
                if (parentId != "")
                {
                    CriteriaColumn column = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                    Criteria[] criteria = new Criteria[1]
                    {
                        new Criteria(LogicalOperator.None, (byte) 0, (byte) 0, column, OperatorEnum.EqualTo, (object) parentId)
                    };
                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                    ret = lookup.GetContacts(null);
                    return ret;
                }
            }
            catch
            {
            }

            // Reached when parentId stayed empty or every lookup attempt threw.
            ret = null;
            return ret;
        }

        /// <summary>
        /// Search for quickbooks client using its 'ListID' and return the 'ListID' of its parent
        /// </summary>
        /// <param name="ID">'ListID' of the QuickBooks client</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string QBCustomerLookupByID(string ID)
        {
            // Declared outside the try so the catch block can still end the session and close the
            // connection.
            QBSessionManager QBSessionManager = null;
            try
            {
                QBSessionManager = new QBSessionManagerClass();
                QBSessionManager.OpenConnection(DecodeResourceString(542), DecodeResourceString(552));
                QBSessionManager.BeginSession("", ENOpenMode.omDontCare);

                // The request set targets "US" with 6 and 0 passed as the version numbers.
                IMsgSetRequest requestMsgSet = QBSessionManager.CreateMsgSetRequest("US", 6, 0);
                // roeContinue makes QuickBooks keep processing the remaining requests in the set
                // after one of them fails.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                ICustomerQuery query = (ICustomerQuery)requestMsgSet.AppendCustomerQueryRq();
                // The query is limited to the single ListID passed in, and one owner ID is added
                // to the query.
                query.ORCustomerListQuery.ListIDList.Add(ID);
                query.OwnerIDList.Add(DecodeResourceString(968));

                IMsgSetResponse responseMsgSet = (IMsgSetResponse)QBSessionManager.DoRequests(requestMsgSet);
                IResponseList responseList = (IResponseList)responseMsgSet.ResponseList;
                // The session and connection are closed before the response list is read. The loop
                // below works only on the already returned response objects.
                QBSessionManager.EndSession();
                QBSessionManager.CloseConnection();

                // Only the first customer of the first response with a non-null Detail and a type
                // value of 1015 is examined. The inner loop returns on j = 0.
                for (int i = 0; i <= (int)responseList.Count - 1; i++)
                {
                    IResponse subResponse = (IResponse)responseList.GetAt(i);
                    if (subResponse.Detail != null)
                    {
                        int type = (int)subResponse.Type.GetValue();
                        if (type == 1015)
                        {
                            ICustomerRetList iCustRetList = (ICustomerRetList)subResponse.Detail;
                            for (int j = 0; j <= (int)iCustRetList.Count - 1; j++)
                            {
                                string parentId = "";
                                try
                                {
                                    // Any exception while reading the customer or its ParentRef
                                    // returns "", the same value as a customer that was not found.
                                    ICustomerRet iCroute = (ICustomerRet)iCustRetList.GetAt(j);
                                    parentId = iCroute.ParentRef.ListID.GetValue();
                                }
                                catch
                                {
                                    return "";
                                }
                                return parentId;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Each cleanup call is wrapped on its own, so a failed EndSession still leads to
                // CloseConnection. If the constructor failed, the manager is null and both calls
                // throw and are ignored.
                try { QBSessionManager.EndSession(); } catch { }
                try { QBSessionManager.CloseConnection(); } catch { }
                return "";
            }
            // Reached when no response in the list matched the type check or carried a detail.
            return "";
        }
    }
}
