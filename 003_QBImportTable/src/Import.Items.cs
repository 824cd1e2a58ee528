/*
 * Pulls the item list through a QBFC session in a single item query and flattens each supported
 * item kind into a row of name, description, cost and price, held in a table keyed on name. It
 * then pushes those rows into the Act product list. The first phase stores the response in the
 * shared QBItemCache2 field and closes the session. The second phase reads only the table, so it
 * still runs when the first phase failed and left the table empty. Progress goes to lbl_status,
 * with Application.DoEvents after each update so the label repaints during the long loops.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Opportunities;


namespace QBImportTable
{
    public partial class Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the two phases in order: read and flatten the QBFC items, then create or update Act
        /// products. Nothing is returned. Per-item and per-row exceptions are swallowed, so one bad
        /// item or product never stops the rest. Only an exception outside the item loop in the
        /// first phase is shown to the user. Matching is by exact name against the product item
        /// number: unmatched rows create products, and matched rows have price and cost rewritten
        /// when either differs.
        /// </summary>
        public void SyncQBItems()
        {
            DataTable dt;
            DataColumn[] keys;
            QBSessionManager sessionManager = null;
            // Nothing in this method sets this flag to true, so the session-opening block below
            // runs on every call.
            bool sessionBegun = false;
            bool connectionOpen = false;
            // Used only by the create-retry loop in the second phase: id receives the name length
            // and length receives the room left for the description out of 252 characters.
            int id = 0;
            int length = 0;

            lbl_status.Text = (string)DecodeResourceString(92544);
            Application.DoEvents();

            dt = new DataTable();
            // Column 0 holds the item name and becomes the primary key, so adding a second row
            // with the same name throws. The per-item catch then drops that later duplicate, so
            // the first item with a given name wins.
            dt.Columns.Add((string)DecodeResourceString(13848));
            keys = new DataColumn[1];
            keys[0] = dt.Columns[0];
            dt.PrimaryKey = keys;
            dt.Columns.Add((string)DecodeResourceString(45804));
            // Columns 2 and 3 hold cost and price, in that order. Every row below supplies both as
            // doubles.
            dt.Columns.Add((string)DecodeResourceString(92598), Type.GetType((string)DecodeResourceString(92610)));
            dt.Columns.Add((string)DecodeResourceString(14160), Type.GetType((string)DecodeResourceString(92610)));

            // Create the session Manager object
            sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            lbl_status.Text = (string)DecodeResourceString(92640);
            Application.DoEvents();

            try
            {
                // Reset before the request so the close paths at the end only act once DoRequests
                // has returned.
                connectionOpen = false;

                if (!sessionBegun)
                {
                    // Connect to QuickBooks and begin a session
                    sessionManager.OpenConnection("", "Keystroke QBImport");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    // Builds a request set for country "US" at SDK message version 6.0. The single
                    // item query appended below carries no filters, so it asks for the whole item
                    // list.
                    IMsgSetRequest requestMsgSet = (IMsgSetRequest)sessionManager.CreateMsgSetRequest("US", 6, 0);
                    // With roeContinue, an error in one request does not stop later requests in
                    // the set. Here the set holds only the item query.
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    IItemQuery ItemQueryRq = requestMsgSet.AppendItemQueryRq();
                    IMsgSetResponse responseMsgSet = (IMsgSetResponse)sessionManager.DoRequests(requestMsgSet);


                    // The first and only response is kept in a form-level field, so it stays
                    // available after the session is closed.
                    QBItemCache2 = responseMsgSet.ResponseList.GetAt(0);
                    // Both close paths below test this flag, so the session is ended only after a
                    // response has been received.
                    connectionOpen = true;
                }

                // If the response detail is not an item list, the 'as' cast yields null and
                // reading Count throws. The outer catch then reports the exception and the table
                // stays empty.
                IORItemRetList ItemList = QBItemCache2.Detail as IORItemRetList;

                if (ItemList.Count > 0)
                {
                    for (int j = 0; j <= ItemList.Count - 1; j++)
                    {
                        // The counter is zero-based and the total is Count - 1. For example, ten
                        // items show 0/9 through 9/9.
                        lbl_status.Text = "Processing Records " + j.ToString() + "/" + (ItemList.Count - 1).ToString() + " of the Product List.";
                        Application.DoEvents();
                        // These four values are reset for every item. A field that fails to read
                        // therefore leaves an empty string or 0, and kinds that never read cost or
                        // price add 0 for them.
                        string name = "";
                        string description = "";
                        double price = 0;
                        double cost = 0;
                        // Any exception for this item, including a duplicate-name key violation on
                        // Rows.Add, skips only this item and the loop moves on.
                        try
                        {
                            IORItemRet oRItemRet = (IORItemRet)ItemList.GetAt(j);

                            // Dispatch is on the item's type name. A kind that matches none of the
                            // branches below adds no row.
                            if (oRItemRet.ItemRetType.GetValue() == "ItemServiceRet")
                            {
                                IItemServiceRet ItemServiceRet = oRItemRet.ItemServiceRet;
                                try
                                {
                                    name = (string)ItemServiceRet.FullName.GetValue();
                                    // One pass of this loop is enough. After the cut the name is
                                    // exactly 64 characters, so the condition fails on the next
                                    // check.
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    try
                                    {
                                        // This read is only a probe. When the item has no
                                        // SalesAndPurchase branch or no expense account reference,
                                        // dereferencing the missing object throws and control
                                        // moves to the SalesOrPurchase branch in the catch.
                                        ItemServiceRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue();
                                        description = (string)ItemServiceRet.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue();
                                        while (description.Length > 255)
                                        {
                                            description = description.Substring(0, 255);
                                        }
                                    }
                                    catch
                                    {
                                        // If this fallback also throws, the enclosing empty catch
                                        // leaves the description as "". It is then replaced by the
                                        // name further down.
                                        description = (string)ItemServiceRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        if (description.Length > 255) description = (string)description.Substring(0, 255);
                                    }

                                }
                                catch
                                {
                                }
                                try
                                {
                                    // Cost is only available on the SalesAndPurchase branch. Items
                                    // on the SalesOrPurchase branch always get a cost of 0.
                                    cost = ((double)ItemServiceRet.ORSalesPurchase.SalesAndPurchase.PurchaseCost.GetValue());
                                }
                                catch
                                {
                                    cost = 0;
                                }
                                try
                                {
                                    try
                                    {
                                        // Same probe as for the description: the SalesAndPurchase
                                        // sales price is used only when the expense account
                                        // reference is present, and otherwise the SalesOrPurchase
                                        // price is used.
                                        ItemServiceRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue();
                                        price = ((double)ItemServiceRet.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue());
                                    }
                                    catch
                                    {
                                        price = ((double)ItemServiceRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue());
                                    }
                                }
                                catch
                                {
                                }
                                // An empty description takes the name. For example, an item named
                                // "Setup" with no description gets "Setup" in both columns.
                                if (description == "") description = name;
                                // The value order must match the column order: name, description,
                                // cost, price.
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemGroupRet")
                            {
                                // Groups read only a name and a description, so their cost and
                                // price stay 0.
                                IItemGroupRet ItemGroupRet = oRItemRet.ItemGroupRet;
                                try
                                {
                                    // Groups, assemblies and subtotals read Name. Service,
                                    // discount, non-inventory, other-charge and inventory items
                                    // read FullName.
                                    name = (string)ItemGroupRet.Name.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    description = (string)ItemGroupRet.ItemDesc.GetValue();
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemInventoryAssemblyRet")
                            {
                                // Assemblies carry sales description, price and cost directly on
                                // the item, so no branch probing is needed.
                                IItemInventoryAssemblyRet ItemInventoryAssemblyRet = oRItemRet.ItemInventoryAssemblyRet;
                                try
                                {
                                    name = (string)ItemInventoryAssemblyRet.Name.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    description = (string)ItemInventoryAssemblyRet.SalesDesc.GetValue();
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    price = ((double)ItemInventoryAssemblyRet.SalesPrice.GetValue());
                                }
                                catch
                                {
                                }
                                try
                                {
                                    cost = ((double)ItemInventoryAssemblyRet.PurchaseCost.GetValue());
                                }
                                catch
                                {
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemSubtotalRet")
                            {
                                // Subtotals, like groups, read only name and description and keep
                                // cost and price at 0.
                                IItemSubtotalRet ItemSubtotalRet = oRItemRet.ItemSubtotalRet;
                                try
                                {
                                    name = (string)ItemSubtotalRet.Name.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    description = (string)ItemSubtotalRet.ItemDesc.GetValue();
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemDiscountRet")
                            {
                                IItemDiscountRet ItemDiscountRet = oRItemRet.ItemDiscountRet;
                                try
                                {
                                    name = (string)ItemDiscountRet.FullName.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                Double _rate;
                                try
                                {
                                    description = (string)ItemDiscountRet.ItemDesc.GetValue();
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // A fixed discount amount is stored as a negative price. For
                                    // example, a discount rate of 5 becomes -5.
                                    price = -1 * ((double)ItemDiscountRet.ORDiscountRate.DiscountRate.GetValue());
                                }
                                catch
                                {
                                    try
                                    {
                                        // This path runs only when the fixed rate is absent. The
                                        // percentage is turned into a string, a decoded text is
                                        // removed from it, and the result is parsed back into a
                                        // positive price. The same text is appended to the
                                        // description. If the percentage is also absent, price
                                        // stays 0.
                                        _rate = (Double)ItemDiscountRet.ORDiscountRate.DiscountRatePercent.GetValue();
                                        price = Convert.ToDouble(_rate.ToString().Replace((string)DecodeResourceString(41758), ""));
                                        description = description + (string)DecodeResourceString(41758);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemNonInventoryRet")
                            {
                                // Non-inventory items follow the same probe-and-fallback pattern
                                // as service items for description, cost and price.
                                IItemNonInventoryRet ItemNonInventoryRet = oRItemRet.ItemNonInventoryRet;
                                try
                                {
                                    name = (string)ItemNonInventoryRet.FullName.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    try
                                    {
                                        ItemNonInventoryRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue();
                                        description = (string)ItemNonInventoryRet.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue();
                                        while (description.Length > 255)
                                        {
                                            description = description.Substring(0, 255);
                                        }
                                    }
                                    catch
                                    {
                                        description = (string)(ItemNonInventoryRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue());
                                        if (description.Length > 255) description = (string)description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // There is no fallback here, so an item on the SalesOrPurchase
                                    // branch keeps a cost of 0.
                                    cost = (double)(ItemNonInventoryRet.ORSalesPurchase.SalesAndPurchase.PurchaseCost.GetValue());
                                }
                                catch
                                {
                                }
                                try
                                {
                                    try
                                    {
                                        ItemNonInventoryRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue();
                                        price = (double)(ItemNonInventoryRet.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue());
                                    }
                                    catch
                                    {
                                        price = (double)(ItemNonInventoryRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue());
                                    }
                                }
                                catch
                                {
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemOtherChargeRet")
                            {
                                IItemOtherChargeRet ItemOtherChargeRet = oRItemRet.ItemOtherChargeRet;
                                try
                                {
                                    name = (string)ItemOtherChargeRet.FullName.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // Other-charge items read the description only from the
                                    // SalesOrPurchase branch. On the other branch this throws, and
                                    // the description ends up as the name.
                                    description = (string)(ItemOtherChargeRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue());
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    // Cost for other-charge items is always 0.
                                    cost = 0;
                                }
                                catch
                                {
                                }
                                try
                                {
                                    price = (double)(ItemOtherChargeRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue());
                                }
                                catch
                                {
                                    try
                                    {
                                        // When the item has no fixed price, the percentage is
                                        // handled as in the discount branch: the decoded text is
                                        // removed to get the price and then appended to the
                                        // description.
                                        Double _rate = (Double)ItemOtherChargeRet.ORSalesPurchase.SalesOrPurchase.ORPrice.PricePercent.GetValue();
                                        price = Convert.ToDouble(_rate.ToString().Replace((string)DecodeResourceString(41758), ""));
                                        description = description + (string)DecodeResourceString(41758);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                            else if (oRItemRet.ItemRetType.GetValue() == "ItemInventoryRet")
                            {
                                // Inventory items read sales description, price and cost straight
                                // from the item, like assemblies.
                                IItemInventoryRet ItemInventoryRet = oRItemRet.ItemInventoryRet;
                                try
                                {
                                    name = (string)ItemInventoryRet.FullName.GetValue();
                                    while (name.Length > 64)
                                    {
                                        name = name.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    description = (string)(ItemInventoryRet.SalesDesc.GetValue());
                                    while (description.Length > 255)
                                    {
                                        description = description.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    price = ((double)ItemInventoryRet.SalesPrice.GetValue());
                                }
                                catch
                                {
                                }
                                try
                                {
                                    cost = ((double)ItemInventoryRet.PurchaseCost.GetValue());
                                }
                                catch
                                {
                                }
                                if (description == "") description = name;
                                dt.Rows.Add(new object[] { name, description, cost, price });
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Normal close after all items are processed. Rows already added to the table
                // carry on into the Act phase.
                if (connectionOpen)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text. The session is then closed if it was opened, and
                // any error while closing is ignored so the Act phase still runs.
                MessageBox.Show(ex.ToString());
                if (connectionOpen)
                {
                    try
                    {
                        sessionManager.EndSession();
                        sessionManager.CloseConnection();
                    }
                    catch
                    {
                    }
                }
            }

            try
            {
                // The product list is fetched once and searched for every row. If this call or
                // anything outside the per-row catch throws, the whole Act phase is skipped
                // without a message.
                Act.Framework.Opportunities.ProductList myProductList = actApplication.ActFramework.Products.GetProducts(null);
                for (int z = 0; z < dt.Rows.Count; z++)
                {
                    lbl_status.Text = "Adding QuickBooks record " + z.ToString() + "/" + dt.Rows.Count.ToString();
                    Application.DoEvents();
                    // Holds the index of the matching product in myProductList, or -1 when there
                    // is no match.
                    int y = -1;
                    try
                    {
                        bool found = false;
                        // The match is an exact, case-sensitive comparison of the trimmed name
                        // with the product's item number, repeated for every row. The work
                        // therefore grows with rows times products.
                        for (int i = 0; i < myProductList.Count; i++)
                        {
                            string myname = ((DataRow)dt.Rows[z])[0].ToString();
                            try
                            {
                                // An exception while reading one product's item number is ignored,
                                // and that product is treated as a non-match.
                                if (myname == myProductList[i].ItemNumber)
                                {
                                    found = true;
                                    y = i;
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                        string name = "";
                        string desc = "";

                        // Cuts the name to 64 characters and the description to 255 characters.
                        // Rows built in the first phase already meet these limits, so these cuts
                        // only guard against longer values reaching the table.
                        if (((DataRow)dt.Rows[z])[0].ToString().Length > 64) name = ((string)((string)((DataRow)dt.Rows[z])[0].ToString()).Substring(0, 64)); else name = ((DataRow)dt.Rows[z])[0].ToString();
                        if (((DataRow)dt.Rows[z])[1].ToString().Length > 255) desc = ((string)((DataRow)dt.Rows[z])[1].ToString()).Substring(0, 255); else desc = ((DataRow)dt.Rows[z])[1].ToString();

                        if (!found)
                        {
                            // lastTried remembers the description sent on the previous attempt. It
                            // is what stops the retry loop when a retry would send the same text
                            // again.
                            bool pass = false;
                            string lastTried = null;
                            // This loop ends when CreateProduct returns without throwing, or when
                            // a retry would send the same description again.
                            // Each failed attempt lengthens the description and tries again.
                            while (pass == false)
                            {
                                try
                                {
                                    int x = desc.Length;
                                    id = name.Length;
                                    // Name and description together are limited to 252 characters.
                                    // For example, a name of 60 characters and a description of
                                    // 200 give 260, so the description is cut to 252 - 60 = 192.
                                    length = 252 - id;
                                    if ((x + id) > 252)
                                    {
                                        desc = (string)desc.Substring(0, length);
                                    }
                                    // After a failure, the appended text can be cut off again by
                                    // the limit above, giving the same description as before. For
                                    // example, with a 64-character name the description is capped
                                    // at 188 characters, so a failed 188-character description
                                    // comes back unchanged and the loop stops without creating a
                                    // product.
                                    if (desc == lastTried) break;
                                    lastTried = desc;

                                    Act.Framework.Opportunities.Product myProduct = actApplication.ActFramework.Products.CreateProduct
                                        (
                                            desc + (string)DecodeResourceString(92814) + name + (string)DecodeResourceString(21126),
                                            name,
                                            Convert.ToDecimal(((DataRow)dt.Rows[z])[3]),
                                            Convert.ToDecimal(((DataRow)dt.Rows[z])[2])
                                        );
                                    pass = true;

                                }
                                catch
                                {
                                    // A failed create appends a decoded text to the description
                                    // before the next attempt, so each retry sends a different
                                    // description unless the limit cuts it back.
                                    desc = desc + (string)DecodeResourceString(1034);

                                }

                            }
                        }
                        else
                        {
                            // Row column 2 is compared with the product's Cost and column 3 with
                            // its Price. If either differs, both are assigned from the row.
                            bool update = false;
                            if (Convert.ToDecimal(((DataRow)dt.Rows[z])[2]) != ((Act.Framework.Opportunities.Product)myProductList[y]).Cost)
                            {
                                update = true;
                            }
                            if (Convert.ToDecimal(((DataRow)dt.Rows[z])[3]) != ((Act.Framework.Opportunities.Product)myProductList[y]).Price)
                            {
                                update = true;
                            }
                            if (update)
                            {
                                ((Act.Framework.Opportunities.Product)myProductList[y]).Price = Convert.ToDecimal(((DataRow)dt.Rows[z])[3]);
                                ((Act.Framework.Opportunities.Product)myProductList[y]).Cost = Convert.ToDecimal(((DataRow)dt.Rows[z])[2]);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // Set whatever happened in either phase, because every failure above is caught before
            // this point.
            lbl_status.Text = "QuickBooks and Sales360 Product data synced.";
            Application.DoEvents();
        }

    }
}
