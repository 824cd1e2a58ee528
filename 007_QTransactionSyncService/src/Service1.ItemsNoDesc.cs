/*
 * Pulls item records from a QB company file through a QBFC session and reconciles them with the
 * product list held by actFramework. SyncQBItemsNoDesc first fills an in-memory DataTable with a
 * name, a description that falls back to the name, a cost and a price for each item of a handled
 * type, skipping repeated names. The session is opened, queried once and closed before any product
 * is read, so reconciliation works only from that table. Each row then either updates the cost and
 * price of the product whose ItemNumber equals the name, or becomes a new product. It relies on
 * the logger, qbAppId, qbAppName, qbFilePath and actFramework fields of the partial class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data;

using Keystroke.InteropQBFC8;

using Act.Framework;
using Act.Framework.Opportunities;
using QSales.Lic;

namespace QTransactionSync.Service {
    public partial class Service1 : ServiceBase {

        /// <summary>
        /// The attribute stops the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SyncQBItemsNoDesc() {

            ClearQBItems();
            logger.Log((string)LookupString(2648));

            // Column 0 holds the item name and is the primary key, so a second item with the same
            // name makes Rows.Add throw; the per-item catch then skips it. Column 1 holds the
            // description, column 2 the cost and column 3 the price.
            DataTable dtActivity = new DataTable();
            dtActivity.Columns.Add((string)LookupString(2702));
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = dtActivity.Columns[0];
            dtActivity.PrimaryKey = PrimaryKeyColumns;
            dtActivity.Columns.Add((string)LookupString(2714));
            // Cost and price share one column type, resolved at run time from the looked-up type
            // name.
            dtActivity.Columns.Add((string)LookupString(2734), System.Type.GetType((string)LookupString(2746)));
            dtActivity.Columns.Add((string)LookupString(2776), System.Type.GetType((string)LookupString(2746)));

            // MustDispose records that a session was begun, so that only then are EndSession and
            // CloseConnection called.
            bool MustDispose = false;
            IResponse Response = null;

            //Create application instance
            QBSessionManager SessApp = new QBSessionManagerClass();
            logger.Log((string)LookupString(2790));
            // Any failure while opening the session or reading the response is logged.
            // Reconciliation below still runs with whatever rows were collected, which may be
            // none.
            try {
                // MustDispose was set false just above, so this block runs on every call.
                if (!MustDispose) {
                    //Create session and open conection
                    SessApp.OpenConnection(qbAppId, qbAppName);
                    // omDontCare accepts whatever open mode the company file is already in.
                    SessApp.BeginSession(qbFilePath, ENOpenMode.omDontCare);
                    // Set as soon as the session is begun, so a failing request still has the
                    // session ended and the connection closed.
                    MustDispose = true;

                    // The request targets the US edition with message-set version 6.0.
                    IMsgSetRequest SetRequest = SessApp.CreateMsgSetRequest("US", 6, 0);
                    // roeContinue keeps later requests running after an error; this set holds only
                    // the one item query.
                    SetRequest.Attributes.OnError = ENRqOnError.roeContinue;

                    // No filters are set on the query.
                    IItemQuery ItemQReturn = SetRequest.AppendItemQueryRq();
                    // DoRequests sends the set and blocks until QB answers.
                    IMsgSetResponse SetResponse = (IMsgSetResponse)SessApp.DoRequests(SetRequest);
                    // Index 0 is the response to the only request in the set.
                    Response = SetResponse.ResponseList.GetAt(0);
                }

                // If Detail is not an item list, for example when no items come back, itemlist is
                // null and the Count below throws; the outer catch then logs it and closes the
                // session.
                IORItemRetList itemlist = Response.Detail as IORItemRetList;

                if (itemlist.Count != 0) {
                    for (int i = 0; i <= itemlist.Count - 1; i++) {
                        // The total shown is the last index, so five items log 0/4 through 4/4.
                        logger.Log("Processing QB item " + i + @"/" + (itemlist.Count - 1));
                        // These are reset for every item, so a field that fails to read leaves an
                        // empty string or zero rather than the previous item's value.
                        String serviceType = "", parent = "";
                        double serviceCost = 0, serviceCharge = 0;
                        try {
                            IORItemRet itemRet;
                            itemRet = itemlist.GetAt(i);

                            // The branch is chosen by the enum's name. A type without a branch
                            // here adds no row.
                            if (itemRet.ORItemRetType.ToString() == "ItemService") {
                                IItemServiceRet ItemRet;
                                ItemRet = itemRet.ItemServiceRet;

                                try {
                                    serviceType = ItemRet.FullName.GetValue().ToString();
                                    // Keeps the first 64 characters, the same cap the product
                                    // creation applies to the name.
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    try {
                                        // The value is discarded; the read only probes for the
                                        // SalesAndPurchase form with an expense account. If it
                                        // throws, the catch reads the SalesOrPurchase description
                                        // instead.
                                        ItemRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        parent = ItemRet.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue().ToString();
                                        while (parent.Length > 255) {
                                            parent = parent.Substring(0, 255);
                                        }
                                    } catch {
                                        // If this fallback also throws, the outer catch leaves
                                        // parent empty, and it is then replaced by the name.
                                        parent = ItemRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue().ToString();
                                        if (parent.Length > 255) parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                try {
                                    serviceCost = 0;

                                } catch {
                                }

                                try {
                                    try {
                                        ItemRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        // SalesPrice is taken only when the item has the
                                        // SalesAndPurchase form; otherwise the single Price of the
                                        // SalesOrPurchase form is used.
                                        serviceCharge = ItemRet.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue();
                                    } catch {
                                        serviceCharge = ItemRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                    }
                                } catch {
                                }

                                // An empty description takes the name, so column 1 is empty only
                                // when the name is too.
                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemGroup") {
                                // Groups and subtotals carry no cost or price, so their rows keep
                                // the 0 set at the top of the loop.
                                IItemGroupRet ItemRet = (IItemGroupRet)itemRet.ItemGroupRet;

                                try {
                                    serviceType = ItemRet.Name.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    parent = ItemRet.ItemDesc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemInventoryAssembly") {
                                // Assembly items read the flat SalesDesc, PurchaseCost and
                                // SalesPrice fields, with no sales/purchase choice.
                                IItemInventoryAssemblyRet ItemRet = (IItemInventoryAssemblyRet)itemRet.ItemInventoryAssemblyRet;

                                try {
                                    serviceType = ItemRet.Name.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    parent = ItemRet.SalesDesc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                try {
                                    serviceCost = ItemRet.PurchaseCost.GetValue();
                                } catch {
                                }

                                try {
                                    serviceCharge = ItemRet.SalesPrice.GetValue();
                                } catch {
                                }
                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemSubtotal") {
                                IItemSubtotalRet ItemRet = (IItemSubtotalRet)itemRet.ItemSubtotalRet;

                                try {
                                    serviceType = ItemRet.Name.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    parent = ItemRet.ItemDesc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemDiscount") {
                                IItemDiscountRet ItemRet = (IItemDiscountRet)itemRet.ItemDiscountRet;

                                try {
                                    serviceType = ItemRet.FullName.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    parent = ItemRet.ItemDesc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                try {
                                    // A fixed discount amount is stored negated, so a discount of
                                    // 5 becomes a price of -5.
                                    serviceCharge = -ItemRet.ORDiscountRate.DiscountRate.GetValue();
                                } catch {
                                    try {
                                        double val = ItemRet.ORDiscountRate.DiscountRatePercent.GetValue();
                                        // A percent discount keeps its absolute value through the
                                        // text: -10 prints as "-10", loses the sign and parses
                                        // back as 10. The description gains a trailing "-".
                                        serviceCharge = double.Parse(val.ToString().Replace("-", ""));
                                        // The "-" is appended before the empty check, so an item
                                        // with no description ends up with "-" rather than its
                                        // name.
                                        parent = parent + "-";
                                    } catch {
                                    }
                                }

                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemNonInventory") {

                                IItemNonInventoryRet ItemRet = (IItemNonInventoryRet)itemRet.ItemNonInventoryRet;

                                try {
                                    serviceType = ItemRet.FullName.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    try {
                                        // The same probe as for service items decides between the
                                        // SalesAndPurchase and SalesOrPurchase forms.
                                        ItemRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        parent = ItemRet.ORSalesPurchase.SalesAndPurchase.SalesDesc.GetValue().ToString();
                                        while (parent.Length > 255) {
                                            parent = parent.Substring(0, 255);
                                        }
                                    } catch {
                                        parent = ItemRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue().ToString();
                                        if (parent.Length > 255) parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                try {
                                    // Cost exists only in the SalesAndPurchase form; for
                                    // SalesOrPurchase items this throws and cost stays 0.
                                    serviceCost = ItemRet.ORSalesPurchase.SalesAndPurchase.PurchaseCost.GetValue();
                                } catch {
                                }

                                try {
                                    try {
                                        ItemRet.ORSalesPurchase.SalesAndPurchase.ExpenseAccountRef.ListID.GetValue().ToString();
                                        serviceCharge = ItemRet.ORSalesPurchase.SalesAndPurchase.SalesPrice.GetValue();
                                    } catch {
                                        serviceCharge = ItemRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                    }
                                } catch {
                                }
                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemOtherCharge") {

                                IItemOtherChargeRet ItemRet = (IItemOtherChargeRet)itemRet.ItemOtherChargeRet;
                                try {
                                    serviceType = ItemRet.FullName.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }

                                } catch {
                                }

                                try {
                                    parent = ItemRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }

                                } catch {
                                }

                                try {
                                    serviceCost = 0;

                                } catch {
                                }

                                try {
                                    // A fixed price is read first. If the charge is a percentage,
                                    // Price throws and the fallback stores the percent without its
                                    // sign and appends "-" to the description, as for discounts.
                                    serviceCharge = ItemRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                } catch {
                                    try {
                                        double val = ItemRet.ORSalesPurchase.SalesOrPurchase.ORPrice.PricePercent.GetValue();
                                        serviceCharge = double.Parse(val.ToString().Replace("-", ""));
                                        parent = parent + "-";
                                    } catch {
                                    }

                                }

                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            } else if (itemRet.ORItemRetType.ToString() == "ItemInventory") {

                                // Inventory items use the same flat fields as assemblies.
                                IItemInventoryRet ItemRet = (IItemInventoryRet)itemRet.ItemInventoryRet;

                                try {
                                    serviceType = ItemRet.FullName.GetValue().ToString();
                                    while (serviceType.Length > 64) {
                                        serviceType = serviceType.Substring(0, 64);
                                    }
                                } catch {
                                }

                                try {
                                    parent = ItemRet.SalesDesc.GetValue().ToString();
                                    while (parent.Length > 255) {
                                        parent = parent.Substring(0, 255);
                                    }
                                } catch {
                                }

                                try {
                                    serviceCost = ItemRet.PurchaseCost.GetValue();
                                } catch {
                                }

                                try {
                                    serviceCharge = ItemRet.SalesPrice.GetValue();
                                } catch {
                                }

                                if (parent == "") parent = serviceType;
                                dtActivity.Rows.Add(serviceType, parent, serviceCost, serviceCharge);
                            }

                        } catch {
                        }

                    }
                }

                // The normal path closes the session here. If EndSession or CloseConnection
                // throws, the catch below tries both again inside its own empty catch.
                if (MustDispose) {
                    SessApp.EndSession();

                    //Close connection to QB
                    SessApp.CloseConnection();
                }

            } catch (Exception e) {
                // Rows added before the failure stay in the table and are still reconciled below.
                logger.Log(e.ToString());
                if (MustDispose) {
                    try {
                        SessApp.EndSession();
                        SessApp.CloseConnection();
                    } catch {
                    }
                }
            }

            // Reconcile product list
            try {
                // The product list is loaded once. Products created during this loop are not added
                // to it; the primary key already keeps each name to a single row.
                ProductList productListNew = actFramework.Products.GetProducts(null);

                for (int i = 0; i < dtActivity.Rows.Count; i++) {
                    logger.Log("Processing transaction " + i + @"/" + dtActivity.Rows.Count);
                    // Index of the matched product in productListNew, or -1 when there is no
                    // match.
                    int insertedSlot = -1;
                    try {
                        bool alreadyExistsNonStrict = false;
                        for (int j = 0; j < productListNew.Count; j++) {
                            // Despite the variable names, column 0 is the item name and column 1
                            // the description.
                            string ArrayDescr = dtActivity.Rows[i][0].ToString();
                            string ArrayName = dtActivity.Rows[i][1].ToString();
                            try {
                                // Matching is an exact, case-sensitive comparison of the item name
                                // with the product ItemNumber, and the first match wins. Names that
                                // differ only in case create a new product.
                                if (ArrayDescr.Equals(productListNew[j].ItemNumber.ToString())) {
                                    alreadyExistsNonStrict = true;
                                    insertedSlot = j;
                                    break;
                                }
                            } catch {
                            }
                        }
                        String ss1 = "";
                        String ss2 = "";
                        // These repeat the 64 and 255 caps applied during extraction.
                        if (dtActivity.Rows[i][0].ToString().Length > 64) ss1 = dtActivity.Rows[i][0].ToString().Substring(0, 64); else ss1 = dtActivity.Rows[i][0].ToString();
                        if (dtActivity.Rows[i][1].ToString().Length > 255) ss2 = dtActivity.Rows[i][1].ToString().Substring(0, 255); else ss2 = dtActivity.Rows[i][1].ToString();

                        if (!alreadyExistsNonStrict) {
                            bool problem = true;
                            int backup = 0;
                            // Up to 21 attempts are made: backup runs from 0 to 20 across the
                            // failed calls, and the loop stops once it reaches 21. A row that
                            // still fails is dropped silently.
                            while (problem) {
                                try {
                                    if (backup > 20) {
                                        break;
                                    }
                                    int nameLength = ss2.Length;
                                    int descrLength = ss1.Length;
                                    // The description is trimmed so both texts together fit in 252
                                    // characters. For example, a 64-character name with a
                                    // 255-character description gives a subtractor of 188, and the
                                    // description is cut to 188 for a total of 252.
                                    int subtractor = 252 - descrLength;
                                    // This runs on every attempt, so a description lengthened by
                                    // ".." is trimmed again once the total passes 252.
                                    if (nameLength + descrLength > 252) {
                                        ss2 = ss2.Substring(0, subtractor);
                                    }
                                    // Cost (column 2) then price (column 3), in the order of
                                    // CreateProduct's parameters. decimal.Parse reads the double's
                                    // text, so a value printed in exponent form can throw and cost
                                    // an attempt.
                                    Product newProduct = (Product)actFramework.Products.CreateProduct(ss2.ToString(), ss1.ToString(), decimal.Parse(dtActivity.Rows[i][2].ToString()), decimal.Parse(dtActivity.Rows[i][3].ToString()));
                                    problem = false;
                                } catch {
                                    // After a failure the description gets ".." added and the call
                                    // is retried.
                                    ss2 = ss2 + "..";
                                    backup++;
                                }
                            }
                        } else {
                            bool addmore = false;
                            // A change in either cost or price triggers an update of both.
                            if (decimal.Parse(dtActivity.Rows[i][2].ToString()) != productListNew[insertedSlot].Cost) {
                                addmore = true;
                            }
                            if (decimal.Parse(dtActivity.Rows[i][3].ToString()) != productListNew[insertedSlot].Price) {
                                addmore = true;
                            }
                            if (addmore) {
                                // Both values are assigned on the product object in
                                // productListNew.
                                productListNew[insertedSlot].Price = decimal.Parse(dtActivity.Rows[i][3].ToString());
                                productListNew[insertedSlot].Cost = decimal.Parse(dtActivity.Rows[i][2].ToString());
                            }
                        }

                    } catch {
                    }
                }
            } catch {
            }

            // "Done" is logged whether or not either stage failed.
            logger.Log("Done");
        }
    }
}
