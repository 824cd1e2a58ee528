/*
 * Copies the item list from a QB company file into Act products. SyncQBItems first calls
 * ClearQBItems, then opens a QB session and runs a single item query. Each supported item type is
 * flattened into a four-column DataTable keyed on the item id (id, name, cost, price); an item is
 * skipped when its row cannot be added. The session is ended on both the normal and the error
 * path. The table is then walked against the Act product list: a row whose id matches a product's
 * ItemNumber has its cost and price compared and reassigned, and a row with no match creates a new
 * product.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework.Opportunities;
using Act.Framework;
using System.Data;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Runs in two phases that share only the DataTable dt: a read from the company file that
        /// fills dt, then a write into actFramework.Products that reads dt. Each phase swallows its
        /// own exceptions, so the method returns normally even when the connection, the query or
        /// every product write fails. Only exceptions from phase one that escape the per-item loop
        /// are logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void SyncQBItems()
        {
            ClearQBItems();
            logger.Log((string)LookupString(2648));

            // dt holds one row per accepted item: column 0 is the id, 1 the name, 2 the cost and 3
            // the price. This matches the order of every dt.Rows.Add call below and the column
            // indexes used in the product phase.
            DataTable dt = new DataTable();
            dt.Columns.Add((string)LookupString(2702));

            // Column 0 becomes the primary key, so a second item whose id is already in the table
            // makes Rows.Add throw. The per-item catch then skips that item and the first one
            // keeps its row. This also applies to ids left as "" because reading the name failed.
            DataColumn[] keyColumn = new DataColumn[1];
            keyColumn[0] = dt.Columns[0];
            dt.PrimaryKey = keyColumn;

            dt.Columns.Add((string)LookupString(2714));
            // The cost and price columns get the type returned by Type.GetType for the looked-up
            // name; the product phase reads them back through Convert.ToDecimal.
            dt.Columns.Add((string)LookupString(2734), System.Type.GetType((string)LookupString(2746)));
            dt.Columns.Add((string)LookupString(2776), System.Type.GetType((string)LookupString(2746)));

            // sessionManager is created outside the try so that the catch can still end the
            // session and close the connection.
            QBSessionManager sessionManager = new QBSessionManagerClass();
            bool sessionBegun = false;

            IResponse response = null;

            logger.Log((string)LookupString(2790));

            try
            {
                // OpenConnection and BeginSession run inside the try, so a failure in either is
                // logged by the catch below and leaves dt empty.
                sessionManager.OpenConnection(qbAppId, qbAppName);
                sessionManager.BeginSession(companyFilePath, ENOpenMode.omDontCare);
                // This flag is set as soon as the session is begun. From that point both the
                // normal and the error path end the session and close the connection.
                sessionBegun = true;

                // The message set holds one request, the item query appended below, so its
                // response is read from position 0 of ResponseList.
                IMsgSetRequest requestSet = sessionManager.CreateMsgSetRequest("US", 6, 0);

                requestSet.Attributes.OnError = ENRqOnError.roeContinue;
                IItemQuery itemQ = (IItemQuery)requestSet.AppendItemQueryRq();
                IMsgSetResponse responseSet = (IMsgSetResponse)sessionManager.DoRequests(requestSet);

                response = responseSet.ResponseList.GetAt(0);

                // The as cast yields null when the response detail is not an item list.
                // itemList.Count then throws, the outer catch logs it and closes the session, and
                // dt stays empty for the product phase.
                IORItemRetList itemList = response.Detail as IORItemRetList;

                // Items are visited in response order from index 0 to Count - 1. The type checks
                // below pick one branch per item, and types that match none of them are skipped.
                if (itemList.Count != 0)
                {
                    for (int i = 0; i <= itemList.Count - 1; i++)
                    {                            
                        logger.Log(String.Format("Service1 [Line 74] - item {0} of {1} ", i, itemList.Count - 1));
                        // These defaults are reset for each item, and any field whose read throws
                        // keeps its default. Group and subtotal items never set cost or price, so
                        // they are stored with 0.0 for both.
                        string itemID = "";
                        string itemName = "";
                        double itemCost = 0.0;
                        double itemPrice = 0.0;

                        try
                        {
                            IORItemRet item = (IORItemRet)itemList.GetAt(i);

                            // The branch is chosen by the string form of ortType. Each branch cuts
                            // the id to 64 characters and the name to 255; for example, a
                            // 70-character full name keeps its first 64 characters.
                            if (item.ortType.ToString() == "IIT_Service")
                            {
                                IItemServiceRet m = (IItemServiceRet)item.ItemServiceRet;
                                try
                                {
                                    // Service items use FullName as the id; if this read fails,
                                    // itemID stays "".
                                    itemID = m.FullName.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    try
                                    {
                                        // The ListID value is discarded; reading it only tests
                                        // whether the SalesAndPurchase path can be read. If it
                                        // throws, the catch uses the SalesOrPurchase description
                                        // instead. If that also throws, the outer empty catch
                                        // leaves itemName as "".
                                        m.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        itemName = m.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue();
                                        if (itemName.Length > 255)
                                            itemName = (string)itemName.Substring(0, 255);
                                    }
                                    catch
                                    {
                                        itemName = m.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        if (itemName.Length > 255) itemName = (string)itemName.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Service items are stored with a cost of 0.0.
                                    itemCost = 0.0;
                                }
                                catch
                                {
                                }

                                try 
                                {
                                    try
                                    {
                                        m.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        // The price follows the same test. It is
                                        // SalesAndPurchase.SalesPrice when the expense account
                                        // ListID reads, otherwise SalesOrPurchase.ORPrice.Price,
                                        // otherwise 0.0.
                                        itemPrice = m.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue();
                                    }
                                    catch
                                    {
                                        itemPrice = m.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                    }
                                }
                                catch 
                                {
                                }
                            
                                // An empty description falls back to the id, so a row has a
                                // non-empty name whenever the id was read.
                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }


                            else if (item.ortType.ToString() == "IIT_Group")
                            {
                                // Group items read Name rather than FullName, and only the id and
                                // description; cost and price stay 0.0.
                                IItemGroupRet m = (IItemGroupRet)item.ItemGroupRet;
                                
                                try
                                {
                                    itemID = m.Name.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {

                                    itemName = m.ItemDesc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }
                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_InventoryAssembly")
                            {
                                // Inventory assemblies read the description, price and cost
                                // directly from the item, with no sales/purchase split.
                                IItemInventoryAssemblyRet m = (IItemInventoryAssemblyRet)item.ItemInventoryAssemblyRet;

                                try
                                {
                                    itemID = m.Name.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {

                                    itemName = m.SalesDesc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemPrice = m.SalesPrice.GetValue();

                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemCost = m.PurchaseCost.GetValue();

                                }
                                catch
                                {
                                }


                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_Subtotal")
                            {
                                // Like groups, subtotal items use Name and ItemDesc and keep cost
                                // and price at 0.0.
                                IItemSubtotalRet m = (IItemSubtotalRet)item.ItemSubtotalRet;

                                try
                                {
                                    itemID = m.Name.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {

                                    itemName = m.ItemDesc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }
                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_Discount")
                            {
                                IItemDiscountRet m = (IItemDiscountRet)item.ItemDiscountRet;

                                try
                                { 
                                    itemID = m.FullName.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {

                                    itemName = m.ItemDesc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // A fixed discount rate is stored as a negative price: a rate
                                    // of 5 gives an itemPrice of -5.
                                    itemPrice = -m.ORDiscountRate.DiscountRate.GetValue();
                                }
                                catch
                                {
                                    try
                                    {
                                        // When the fixed rate cannot be read, the percent is
                                        // stored as a positive price and "% discount" is appended
                                        // to the name. For example, a 10 percent discount
                                        // described as "Loyalty" becomes price 10 and name
                                        // "Loyalty% discount". The suffix is added before the
                                        // empty-name fallback, so an item with no description is
                                        // named "% discount" rather than taking its id.
                                        double discountPercent = m.ORDiscountRate.DiscountRatePercent.GetValue();
                                        itemPrice = Convert.ToDouble(discountPercent.ToString().Replace("% discount", ""));
                                        itemName = itemName + "% discount";
                                    }
                                    catch
                                    {
                                    }
                                }
                                
                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_NonInventory")
                            {
                                // Non-inventory items follow the service branch, except that cost
                                // is read from SalesAndPurchase.PurchaseCost and stays 0.0 when
                                // that path cannot be read.
                                IItemNonInventoryRet m = (IItemNonInventoryRet)item.ItemNonInventoryRet;

                                try
                                {
                                    itemID = m.FullName.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {
                                    try
                                    {
                                        m.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        itemName = m.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue();
                                        if (itemName.Length > 255)
                                            itemName = (string)itemName.Substring(0, 255);
                                    }
                                    catch
                                    {
                                        itemName = m.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        if (itemName.Length > 255) itemName = (string)itemName.Substring(0, 255);
                                    }
                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemCost = m.ORSalesPurchase.SalesAndPurchase.PurchaseCost.GetValue();
                                }
                                catch
                                {
                                }

                                try
                                {
                                    try
                                    {
                                        m.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        itemPrice = m.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue();
                                    }
                                    catch
                                    {
                                        itemPrice = m.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                    }
                                }
                                catch
                                {
                                }

                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_OtherCharge")
                            {
                                // Other-charge items read the description only through
                                // SalesOrPurchase and store a cost of 0.0. For price they fall
                                // back from a fixed price to a price percent, the same way
                                // discounts do, including the name suffix.
                                IItemOtherChargeRet m = (IItemOtherChargeRet)item.ItemOtherChargeRet;

                                try
                                {
                                    itemID = m.FullName.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {

                                }
                                try
                                {

                                    itemName = m.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }
                                try
                                {
                                    itemCost = 0.0;
                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemPrice = m.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                }
                                catch
                                {
                                    try
                                    {
                                        double pricePercent = m.ORSalesPurchase.SalesOrPurchase.ORPrice.PricePercent.GetValue();
                                        itemPrice = Convert.ToDouble(pricePercent.ToString().Replace("% discount", ""));
                                        itemName = itemName + "% discount";
                                    }
                                    catch 
                                    {
                                    }
                                }

                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else if (item.ortType.ToString() == "IIT_Inventory")
                            {
                                // Inventory items read SalesDesc, PurchaseCost and SalesPrice
                                // directly, and each keeps its default when its read fails.
                                IItemInventoryRet m = (IItemInventoryRet)item.ItemInventoryRet;

                                try
                                {
                                    itemID = m.FullName.GetValue();
                                    if (itemID.Length > 64)
                                    {
                                        itemID = (string)itemID.Substring(0, 64);
                                    }
                                }
                                catch
                                {
                                }
                                try
                                {
                                    itemName = m.SalesDesc.GetValue();
                                    if (itemName.Length > 255)
                                        itemName = (string)itemName.Substring(0, 255);
                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemCost = m.PurchaseCost.GetValue();
                                }
                                catch
                                {
                                }

                                try
                                {
                                    itemPrice = m.SalesPrice.GetValue();
                                }
                                catch
                                {
                                }

                                if (itemName == "") itemName = itemID;
                                dt.Rows.Add(new object[] { itemID, itemName, itemCost, itemPrice });
                            }
                            else
                            {
                                //product cannot be added 
                                continue;
                            }
                        }

                        catch 
                        {
                            // Any failure not caught inside a branch, such as the cast of the list
                            // entry or a duplicate-key Rows.Add, drops only this item and moves on
                            // to the next.
                            continue;
                        }
                    }
                }

                // sessionBegun is always true here, since reaching this point means the assignment
                // after BeginSession ran.
                if (sessionBegun)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch(Exception ex) 
            {
                // The exception is logged before cleanup. Cleanup runs only if BeginSession
                // succeeded, so a failure in OpenConnection or BeginSession leaves no session to
                // end. Errors while ending the session are ignored, so they do not replace the
                // logged one.
                logger.Log(ex.ToString());

                if (sessionBegun)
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

            // The product phase runs whether or not the query succeeded and works on whatever rows
            // dt holds. With zero rows it only fetches the product list.
            try
            {
                int len;

                // The product list is fetched once before the loop and searched by position n. Any
                // failure here, or anything else outside the per-row try, ends the phase silently.
                ProductList prodList = actFramework.Products.GetProducts(null);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    logger.Log(String.Format("Service1 [Line 690] - item {0} of {1} ", i, dt.Rows.Count));
                    // index stays -1 unless a match is found, and it is read only when found is
                    // true.
                    int index = -1;

                    try
                    {
                        bool found = false;

                        // Products are matched by comparing the table's id column with the
                        // product's ItemNumber. The scan is linear, so the whole phase is rows ×
                        // products.
                        for (int n = 0; n < prodList.Count; n++)
                        {
                            string name1 = dt.Rows[i][0].ToString();
                            string name2 = dt.Rows[i][1].ToString();
                            try
                            {
                                if (name1 == prodList[n].ItemNumber)
                                {
                                    found = true;
                                    index = n;
                                    break;
                                }

                                else
                                {
                                    continue;
                                }
                            }
                            catch
                            {
                            }

                        }
                        string retID = "";
                        string retName = "";

                        // The id and name are cut again to 64 and 255 characters. This matters for
                        // names lengthened by the percent suffix: a 255-character description plus
                        // "% discount" is 265 characters long and is cut back to 255 here.
                        if (dt.Rows[i][0].ToString().Length > 64)
                            retID = (string)dt.Rows[i][0].ToString().Substring(0, 64);
                        else
                            retID = dt.Rows[i][0].ToString();

                        if (dt.Rows[i][1].ToString().Length > 255)
                            retName = (string)dt.Rows[i][1].ToString().Substring(0, 255);
                        else
                            retName = dt.Rows[i][1].ToString();


                        if (!found)
                        {
                            bool cont = false;
                            while (!cont)
                            {
                                try
                                {
                                    // The name and id together are held to 252 characters before
                                    // the product is created. With a 64-character id and a
                                    // 255-character name, len is 188 and the name is cut to 188
                                    // characters. A shorter pair, such as 10 and 100, is left as
                                    // is.
                                    int length = retName.Length;
                                    int size = retID.Length;

                                    len = 252 - size;

                                    if (size + length > 252)
                                    {
                                        retName = (string)retName.Substring(0, len);
                                    }

                                    // Cost (column 2) then price (column 3), in the order of
                                    // CreateProduct's parameters.
                                    Product p = actFramework.Products.CreateProduct(String.Format((string)LookupString(3368), retName, retID), retID, Convert.ToDecimal(dt.Rows[i][2]), Convert.ToDecimal(dt.Rows[i][3]));
                                    cont = true;
                                }
                                catch
                                {
                                    // If CreateProduct or anything else in the attempt throws,
                                    // "_2" is appended to the name and the attempt repeats. Each
                                    // further failure appends another "_2", and the loop ends only
                                    // when CreateProduct returns.
                                    retName = retName + "_2";
                                }
                            }
                        }
                        else
                        {
                            bool changed = false;
                            // For a matched product, the row's cost and price are compared as
                            // decimals with the product's Cost and Price. If either differs, both
                            // are assigned from the row. For example, a row cost of 12.5 against a
                            // stored 12 rewrites both values, even if the price already matched.
                            if (Convert.ToDecimal(dt.Rows[i][2]) != prodList[index].Cost)
                                changed = true;
                            if (Convert.ToDecimal(dt.Rows[i][3]) != prodList[index].Price)
                                changed = true;
                            if (changed)
                            {
                                prodList[index].Price = Convert.ToDecimal(dt.Rows[i][3]);
                                prodList[index].Cost = Convert.ToDecimal(dt.Rows[i][2]);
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

            // Logged whenever the method reaches its end, regardless of how many items or products
            // succeeded.
            logger.Log("Service1 [Line 786] - code ran");
        }


    }
}
