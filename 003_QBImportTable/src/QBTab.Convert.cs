/*
 * Turns the record behind the focused grid row into an ACT opportunity with one product line per
 * line of its invoice text, and passes the record to Email_Data when the test button is pressed.
 * btn_Convert_Click reads the record's fields and looks up a contact by a key taken from the
 * current contact. It creates and links the opportunity, then splits the line-broken item,
 * description, quantity and price text in parallel to build the products. FindOpportunityFieldName
 * and ProdServFed turn display names into the field names these steps write to.
 */
using System;
using System.Windows.Forms;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;

using Act.Framework;
using Act.Framework.Lookups;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using DevExpress.XtraGrid.Views.Grid ;
using Act.UI;
using System.Linq;
using System.Data ;
using System.Runtime.CompilerServices;

namespace QBImportTable {
    public sealed partial class QBTab : UserControl {

        /// <summary>
        /// Scans the opportunity field descriptors for an exact, case-sensitive DisplayName match
        /// and returns that descriptor's internal Name, or null when none matches;
        /// btn_Convert_Click uses the result as the Fields key for "Type" and "QuoteNumber".
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public string FindOpportunityFieldName(string OppAlias)
        {
            MutableEntityFieldDescriptor[] ed = (MutableEntityFieldDescriptor[])GetMutableEntityFieldDescriptors3 (_actApp.ActFramework.Opportunities);
            for (int i = 0; i < ed.Length; i++)
            {
                if (ed [i].DisplayName == OppAlias)
                {
                    return ed [i].Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Does the same scan over the opportunity product descriptors but returns the whole
        /// descriptor; its caller reads .Name directly, so a miss throws and the outer catch in
        /// btn_Convert_Click reports it.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public DBFieldDescriptor ProdServFed(string OppAlias, ActFramework fwk)
        {
            DBFieldDescriptor[] ed = (DBFieldDescriptor[])GetEntityFieldDescriptors (fwk.Products.OpportunityProductManager);
            for (int i = 0; i < ed.Length; i++)
            {
                if (ed [i].DisplayName == OppAlias)
                {
                    return ed [i];
                }
            }
            return null;
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void btn_Convert_Click(object sender, EventArgs e)
        {
            try {
                // A negative handle means no data row is focused, so nothing is converted.
                int row = gridView.FocusedRowHandle;
		        if (row < 0)
		            return ;
		        DataRow dr = (DataRow)gridView.GetDataRow (row);
                // Column 0 of the bound row holds the record's Guid; if no record matches, Add is
                // null and every field read below fails into its empty catch, so InvType stays
                // empty and the type check returns.
                Guid id = (Guid)dr [0];
                Policy Add = manager.GetCustomEntitiesByID (new SortCriteria[0], new Guid[] { id }).FirstOrDefault ();
                ContactList cl;
                ContactLookup so;
                string ContactKey = "" ;
                // Any failure reading the key from the current contact leaves ContactKey empty,
                // which shows a message and stops before anything is created.
                try {
                    ContactKey = GetPropertyValue (FindContactField ((string)BoxInt (9726)), _actApp.ApplicationState.CurrentContact).ToString () ;
                } catch {}
                if (ContactKey == "") {
                    MessageBox.Show ((string)BoxInt (49812)) ;
                    return ;
                }
                // Searches contacts whose same field equals ContactKey; only the first result is
                // linked, and an empty result throws into the outer catch.
                CriteriaColumn column = (CriteriaColumn)GetCriteriaColumnFor (_actApp.ActFramework.Lookups, FindContactField ((string)BoxInt (9726)));
                Criteria[] criteria = new Criteria[] { new Criteria (LogicalOperator.End, 0, 0, column, OperatorEnum.EqualTo, ContactKey) };
                so = (ContactLookup)LookupContactsWithReplace (_actApp.ActFramework.Lookups, criteria, true, true);
                cl = so.GetContacts (null);
                Guid[] cd = new Guid[]{ new Guid (cl [0].ID.ToString ()) };
                // Each field is read in its own try so a missing field only leaves that value as
                // an empty string.
                string InvNum = "", InvType = "", InvDesc = "", InvIDnum = "", InvDate = "", InvQty = "", InvPrice = "" ;
                try {
                    InvNum = Add.Fields [qb_s_InvoiceID, true].ToString () ;
                } catch {}
                // InvID prefers qb_s_Number and falls back to qb_s_InvoiceID when it is empty; it
                // is used only in the opportunity name.
                string InvID = "" ;
                try {
                    InvID = Add.Fields [qb_s_Number, true].ToString () ;
                    if (InvID == "")
                    {
                        InvID = Add.Fields [qb_s_InvoiceID, true].ToString () ;
                    }
                } catch {}
                try {
                    InvType = Add.Fields [qb_s_Type, true].ToString () ;
                } catch {}
                try {
                    InvDate = Add.Fields [qb_s_DuteDate, true].ToString () ;
                } catch {}
                try {
                    InvIDnum = Add.Fields [qb_d_ItemNum, true].ToString () ;
                } catch {}
                try {
                    InvDesc = Add.Fields [qb_d_ItemDesc, true].ToString () ;
                } catch {}
                try {
                    InvQty = Add.Fields [qb_d_Qty, true].ToString () ;
                } catch {}
                try {
                    InvPrice = Add.Fields [qb_d_Price, true].ToString () ;
                } catch {}
                // Only these four document types are converted; any other value, including an
                // empty one, returns without a message.
                if (InvType != "Invoice" && InvType != "Estimate" && InvType != "CreditMemo" && InvType != "SalesOrder") {
                    return ;
                }
                // A missing date defaults to today; Convert.ToDateTime parses with the current
                // culture, and unparsable text throws into the outer catch.
                if (InvDate == "") InvDate = DateTime.Now.ToShortDateString ();
                // The name is a fixed prefix plus type and ID, so type Invoice with ID 1001 gives
                // the prefix followed by "Invoice : 1001"; the opportunity is saved before
                // products are attached to it.
                Opportunity Note = (Opportunity)CreateNewOpportunity (_actApp.ActFramework.Opportunities, "動態: " + InvType + " : " + InvID, OpportunityStatus.Open, null, Convert.ToDateTime (InvDate), false);
                UpdateOpportunityContacts (Note, cd, null);
                Note.Fields [FindOpportunityFieldName ("Type"), true] = InvType;
                Note.Fields [FindOpportunityFieldName ("QuoteNumber"), true] = InvNum;
                Note.Update ();
                // seq counts '\n' characters in the description, and the loop below runs once per
                // count with j from 0 to seq-1.
                int seq = 0;
                for (int l = 0; l < InvDesc.Length; l++)
                {
                    if (InvDesc [l] == '\n')
                    {
                        seq ++;
                    }
                }
                for (int j = 0; j < seq; j++)
                {
                    // Nd1 to Nd4 hold this line's item number, description, quantity and price,
                    // and Nd5 holds the catalog cost found for the item number.
                    string Nd1 = "", Nd2 = "", Nd3 = "", Nd4 = "", Nd5 = "";
                    if (j == seq)
                    {
                        Nd1 = InvIDnum.Replace (Environment.NewLine, "");
                        Nd2 = InvDesc.Replace (Environment.NewLine, "");
                        Nd3 = InvQty.Replace (Environment.NewLine, "");
                        Nd4 = InvPrice.Replace (Environment.NewLine, "");
                        try {
                            ProductList productList = _actApp.ActFramework.Products.GetProducts (null);
                            for (int p = 0; p < productList.Count; p++)
                            {
                                if (productList [p].ItemNumber.ToUpper () == Nd1.ToUpper ())
                                {
                                    Nd5 = productList [p].Cost.ToString () ;
                                    break ;
                                }
                            }
                        } catch {
                        }
                    }
                    else
                    {
                        string Nd1_original, Nd2_original, Nd3_original, Nd4_original ;
                        decimal Nd7, Nd8 ;
                        try
                        {
                            // Takes the text before the first NewLine as this line and removes it
                            // with its separator from InvDesc, so the next pass sees the next
                            // line; for "A\r\nB" this gives "A", then "B". With no separator,
                            // IndexOf returns -1, Substring throws, and the catch takes the whole
                            // remaining text.
                            int index_number = InvDesc.IndexOf (Environment.NewLine); //開始到換行直接為我要的值
                            Nd2_original = InvDesc.Substring(0, index_number); //拆解字串
                            InvDesc = InvDesc.Substring(index_number + Environment.NewLine.Length, InvDesc.Length - index_number - Environment.NewLine.Length); //把字串結尾一段拿出來(後面的跑完會放)
                            Nd2 = Nd2_original.Replace (Environment.NewLine, "");
                        }
                        catch
                        {
                            Nd2 = InvDesc ;
                        }
                        try
                        {
                            // Item numbers are split the same way, so the n-th item number pairs
                            // with the n-th description by position.
                            int index_number = InvIDnum.IndexOf (Environment.NewLine); //開始到換行直接為我要的值
                            Nd1_original = InvIDnum.Substring(0, index_number); //拆解字串
                            InvIDnum = InvIDnum.Substring(index_number + Environment.NewLine.Length, InvIDnum.Length - index_number - Environment.NewLine.Length); //把字串結尾一段拿出來(後面的跑完會放)
                            Nd1 = Nd1_original.Replace (Environment.NewLine, "");
                        }
                        catch
                        {
                            Nd1 = InvIDnum ;
                        }
                        try
                        {
                            // Loads every product and matches the item number case-insensitively,
                            // taking the first match's cost; no match leaves Nd5 empty, which
                            // later becomes a cost of 0.
                            ProductList productList = _actApp.ActFramework.Products.GetProducts (null);
                            for (int p = 0; p < productList.Count; p++)
                            {
                                if (productList [p].ItemNumber.ToUpper () == Nd1.ToUpper ())
                                {
                                    Nd5 = productList [p].Cost.ToString () ;
                                    break ;
                                }
                            }
                        } catch {
                        }
                        try
                        {
                            // Quantities are split by the same method as descriptions to stay
                            // aligned with them.
                            int index_number = InvQty.IndexOf (Environment.NewLine); //開始到換行直接為我要的值
                            Nd3_original = InvQty.Substring(0, index_number); //拆解字串
                            InvQty = InvQty.Substring(index_number + Environment.NewLine.Length, InvQty.Length - index_number - Environment.NewLine.Length); //把字串結尾一段拿出來(後面的跑完會放)
                            Nd3 = Nd3_original.Replace (Environment.NewLine, "");
                        }
                        catch
                        {
                            Nd3 = InvQty ;
                        }
                        try
                        {
                            // Prices are split in the same way.
                            int index_number = InvPrice.IndexOf (Environment.NewLine); //開始到換行直接為我要的值
                            Nd4_original = InvPrice.Substring(0, index_number); //拆解字串
                            InvPrice = InvPrice.Substring(index_number + Environment.NewLine.Length, InvPrice.Length - index_number - Environment.NewLine.Length); //把字串結尾一段拿出來(後面的跑完會放)
                            Nd4 = Nd4_original.Replace (Environment.NewLine, "");
                        }
                        catch
                        {
                            Nd4 = InvPrice ;
                        }
                        string XXX = "", YYY = "" ;
                        // Truncates the item number to 64 characters and the description to 255
                        // before they are stored on the product.
                        if (Convert.ToInt32 (Nd1.Length) > 64)
                            XXX = Nd1.Substring (0, 64);
                        else
                            XXX = Nd1;
                        if (Convert.ToInt32 (Nd2.Length) > 255)
                            YYY = Nd2.Substring (0, 255);
                        else
                            YYY = Nd2;
                        // Quantity and price text that does not parse as a decimal leaves the
                        // value at 0.
                        Nd7 = 0 ;
                        Nd8 = 0 ;
                        try {
                            Nd7 = Convert.ToDecimal (Nd3) ; //qty
                        } catch {
                        }
                        try {
                            Nd8 = Convert.ToDecimal (Nd4) ; //sales
                        } catch {
                        }
                        // A line whose item number and description are both empty creates no
                        // product.
                        if (YYY != "" || XXX != "")
                        {
                            OpportunityProduct op = _actApp.ActFramework.Products.OpportunityProductManager.CreateCustomEntity () ;
                            op.Name = YYY;
                            op.ItemNumber = XXX;
                            op.Quantity = Nd7;
                            try {
                                op.Cost = Convert.ToDecimal (Nd5) ;
                            } catch {
                                op.Cost = 0 ;
                            }
                            op.Price = Nd8;
                            op.Discount = 0;
                            string ModelId = "" ;
                            // For j below 10, ModelId is the string from BoxInt(968) followed by
                            // j; from 10 on it is j alone, e.g. "12".
                            if (j < 10)
                                ModelId = (string)BoxInt (968) + j.ToString ();
                            else
                                ModelId = j.ToString ();
                            op.Fields [ProdServFed ("ModelId", _actApp.ActFramework).Name, true] = ModelId;
                            // Links the product to the new opportunity before saving it.
                            SetCustomEntityOpportunities (op, GetOpportunityAsList (_actApp.ActFramework.Opportunities, Note));
                            op.Update ();
                        }
                    }
                }
                // Saves the opportunity again after its products are added, then opens it in the
                // ACT UI.
                Note.Update ();
                ShowOpportunity2 (GetUIOpportunityManager (_actApp), Note);
            } catch (Exception ex){
                MessageBox.Show (ex.ToString ()) ;
                return ;
            }
        }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public void btn_Test_Click(object sender, EventArgs e)
        {
            // Uses the same row-to-record lookup as the convert button, then passes the record to
            // Email_Data unless its Active_DQ2 field matches a fixed GUID string.
            try {
                int row = gridView.FocusedRowHandle;
                if (row < 0)
                    return ;
                DataRow dr = (DataRow)gridView.GetDataRow (row);
                Guid id = (Guid)dr [0];
                Policy Add = manager.GetCustomEntitiesByID (new SortCriteria[0], new Guid[] { id }).FirstOrDefault ();
                try {
                    // The comparison is an exact, case-sensitive string match; if the field cannot
                    // be read, the error is ignored and Email_Data still runs.
                    if ("00F17FBF-5BBF-E611-80D8-000C2930D158" == Add.Fields [CustomEntityFieldName ("Active_DQ2"), true].ToString ()) {
                        return ;
                    }
                } catch {
                }
                Email_Data (Add);
            } catch (Exception ex) {
                // Errors are only written to the trace when the switch enables error-level
                // tracing; otherwise they are dropped silently.
                if (IsTraceError (GetSwitch ())) {
                    WriteTraceLine ("エラー:" + ex, GetCategory (GetSwitch ()), System.Diagnostics.TraceLevel.Error);
                }
            }
        }
    }
}
