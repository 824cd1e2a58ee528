// Stand-in for QuickBooks (reached through QBFC 8): answers query requests from the company file.
// A query selects the *Ret records of its kind, filtered by ListID/TxnID/FullName/RefNumber, active
// status, modified-date and transaction-date windows and the customer/vendor it belongs to; with
// iterator="Start" and MaxReturned it pages, and "Continue" with the iterator id gives the next page.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    internal static partial class QBQueryEngine
    {
        private sealed class Kind
        {
            internal ENResponseType Type;
            internal Func<List<XElement>, object> MakeList;
            internal bool IsList;
        }

        private static readonly Dictionary<string, Kind> kinds = new Dictionary<string, Kind>
        {
            { "Customer", new Kind { Type = ENResponseType.rtCustomerQueryRs, IsList = true, MakeList = l => new ICustomerRetList(l.Select(e => new ICustomerRet(e)).ToList()) } },
            { "Vendor", new Kind { Type = ENResponseType.rtVendorQueryRs, IsList = true, MakeList = l => new IVendorRetList(l.Select(e => new IVendorRet(e)).ToList()) } },
            { "Item", new Kind { Type = ENResponseType.rtItemQueryRs, IsList = true, MakeList = l => new IORItemRetList(l.Select(e => new IORItemRet(e)).ToList()) } },
            { "Invoice", new Kind { Type = ENResponseType.rtInvoiceQueryRs, MakeList = l => new IInvoiceRetList(l.Select(e => new IInvoiceRet(e)).ToList()) } },
            { "CreditMemo", new Kind { Type = ENResponseType.rtCreditMemoQueryRs, MakeList = l => new ICreditMemoRetList(l.Select(e => new ICreditMemoRet(e)).ToList()) } },
            { "Estimate", new Kind { Type = ENResponseType.rtEstimateQueryRs, MakeList = l => new IEstimateRetList(l.Select(e => new IEstimateRet(e)).ToList()) } },
            { "SalesReceipt", new Kind { Type = ENResponseType.rtSalesReceiptQueryRs, MakeList = l => new ISalesReceiptRetList(l.Select(e => new ISalesReceiptRet(e)).ToList()) } },
            { "SalesOrder", new Kind { Type = ENResponseType.rtSalesOrderQueryRs, MakeList = l => new ISalesOrderRetList(l.Select(e => new ISalesOrderRet(e)).ToList()) } },
            { "ReceivePayment", new Kind { Type = ENResponseType.rtReceivePaymentQueryRs, MakeList = l => new IReceivePaymentRetList(l.Select(e => new IReceivePaymentRet(e)).ToList()) } },
            { "PurchaseOrder", new Kind { Type = ENResponseType.rtPurchaseOrderQueryRs, MakeList = l => new IPurchaseOrderRetList(l.Select(e => new IPurchaseOrderRet(e)).ToList()) } },
            { "Bill", new Kind { Type = ENResponseType.rtBillQueryRs, MakeList = l => new IBillRetList(l.Select(e => new IBillRet(e)).ToList()) } },
            { "Check", new Kind { Type = ENResponseType.rtCheckQueryRs, MakeList = l => new ICheckRetList(l.Select(e => new ICheckRet(e)).ToList()) } },
            { "CreditCardCharge", new Kind { Type = ENResponseType.rtCreditCardChargeQueryRs, MakeList = l => new ICreditCardChargeRetList(l.Select(e => new ICreditCardChargeRet(e)).ToList()) } },
            { "VendorCredit", new Kind { Type = ENResponseType.rtVendorCreditQueryRs, MakeList = l => new IVendorCreditRetList(l.Select(e => new IVendorCreditRet(e)).ToList()) } },
        };

        private sealed class Iterator
        {
            internal List<XElement> Rest;
            internal int PageSize;
            internal Kind Kind;
        }

        private static readonly Dictionary<string, Iterator> iterators = new Dictionary<string, Iterator>();

        /// <summary>Answers qbXML request text: each *Rq element of QBXMLMsgsRq gives one response.</summary>
        internal static IMsgSetResponse AnswerXml(XDocument company, string qbXml)
        {
            XDocument request = XDocument.Parse(qbXml);
            XElement msgs = request.Root == null ? null : request.Root.Element("QBXMLMsgsRq");
            if (msgs == null)
                throw new FormatException("The request holds no QBXMLMsgsRq element.");
            return Answer(company, msgs.Elements().Where(e => e.Name.LocalName.EndsWith("Rq", StringComparison.Ordinal)));
        }

        internal static IMsgSetResponse Answer(XDocument company, IEnumerable<XElement> requests)
        {
            var responses = new List<IResponse>();
            foreach (XElement rq in requests)
                responses.Add(AnswerOne(company, rq));
            return new IMsgSetResponse(new IResponseList(responses));
        }

        private static IResponse AnswerOne(XDocument company, XElement rq)
        {
            string name = rq.Name.LocalName;
            var response = new IResponse { RequestID = (string)rq.Attribute("requestID"), iteratorID = "" };
            if (AnswerPlugIn(company, rq, response))
                return response;
            Kind kind;
            string kindName = name.EndsWith("QueryRq", StringComparison.Ordinal) ? name.Substring(0, name.Length - "QueryRq".Length) : null;
            if (kindName == null || !kinds.TryGetValue(kindName, out kind))
            {
                response.StatusCode = 3250;
                response.StatusSeverity = "Error";
                response.StatusMessage = "This feature is not enabled or not available in this version of QuickBooks: " + name;
                response.Type = new IQBENResponseTypeType(ENResponseType.rtUnknown);
                return response;
            }
            response.Type = new IQBENResponseTypeType(kind.Type);

            List<XElement> page;
            string iterator = (string)rq.Attribute("iterator");
            if (iterator == "Continue")
            {
                string id = (string)rq.Attribute("iteratorID");
                Iterator it;
                if (id == null || !iterators.TryGetValue(id, out it))
                {
                    response.StatusCode = 3170;
                    response.StatusSeverity = "Error";
                    response.StatusMessage = "There was an error when continuing the iterator: the iteratorID " + id + " is not valid.";
                    return response;
                }
                page = it.Rest.Take(it.PageSize).ToList();
                it.Rest = it.Rest.Skip(it.PageSize).ToList();
                response.iteratorID = id;
                response.iteratorRemainingCount = it.Rest.Count;
                if (it.Rest.Count == 0)
                    iterators.Remove(id);
            }
            else
            {
                // Each selected record keeps all its child elements, line items included.
                // QuickBooks leaves transaction lines out unless IncludeLineItems is true, but
                // this stub never reads IncludeLineItems, IncludeRetElement or OwnerID.
                List<XElement> all = Select(company, kindName, kind, rq).ToList();
                int max;
                string maxText = (string)rq.Element("MaxReturned");
                if (maxText == null || !int.TryParse(maxText, out max) || max <= 0)
                    max = all.Count;
                page = all.Take(max).ToList();
                if (iterator == "Start")
                {
                    string id = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
                    response.iteratorID = id;
                    response.iteratorRemainingCount = all.Count - page.Count;
                    if (response.iteratorRemainingCount > 0)
                        iterators[id] = new Iterator { Rest = all.Skip(max).ToList(), PageSize = max, Kind = kind };
                }
            }

            if (page.Count == 0)
            {
                response.StatusCode = 1;
                response.StatusSeverity = "Info";
                response.StatusMessage = "A query request did not find a matching object in QuickBooks";
                return response;
            }
            response.StatusCode = 0;
            response.StatusSeverity = "Info";
            response.StatusMessage = "Status OK";
            response.Detail = kind.MakeList(page);
            return response;
        }

        private static IEnumerable<XElement> Select(XDocument company, string kindName, Kind kind, XElement rq)
        {
            IEnumerable<XElement> records = company.Root.Elements().Where(e => kindName == "Item"
                ? e.Name.LocalName.StartsWith("Item", StringComparison.Ordinal) && e.Name.LocalName.EndsWith("Ret", StringComparison.Ordinal)
                : e.Name.LocalName == kindName + "Ret");

            var ids = rq.Elements("ListID").Concat(rq.Elements("TxnID")).Select(e => e.Value).ToList();
            if (ids.Count > 0)
                return records.Where(r => ids.Contains((string)r.Element("ListID") ?? (string)r.Element("TxnID")));
            var names = rq.Elements("FullName").Select(e => e.Value).ToList();
            if (names.Count > 0)
                return records.Where(r => names.Contains((string)r.Element("FullName") ?? (string)r.Element("Name")));
            // Only exact RefNumber elements are read. QuickBooks also applies RefNumberFilter,
            // RefNumberRangeFilter, NameFilter and NameRangeFilter, but here they have no effect.
            var refNumbers = rq.Elements("RefNumber").Select(e => e.Value).ToList();
            if (refNumbers.Count > 0)
                return records.Where(r => refNumbers.Contains((string)r.Element("RefNumber")));

            if (kind.IsList)
            {
                string status = (string)rq.Element("ActiveStatus") ?? "ActiveOnly";
                if (status == "ActiveOnly")
                    records = records.Where(r => (string)r.Element("IsActive") != "false");
                else if (status == "InactiveOnly")
                    records = records.Where(r => (string)r.Element("IsActive") == "false");
            }

            XElement modified = rq.Element("ModifiedDateRangeFilter") ?? rq;
            records = InWindow(records, "TimeModified", (string)modified.Element("FromModifiedDate"), (string)modified.Element("ToModifiedDate"));
            // Only FromTxnDate and ToTxnDate are read. QuickBooks turns a DateMacro inside
            // TxnDateRangeFilter into a date range, but here a macro alone leaves the records
            // unfiltered by transaction date.
            XElement txnDates = rq.Element("TxnDateRangeFilter");
            if (txnDates != null)
                records = InWindow(records, "TxnDate", (string)txnDates.Element("FromTxnDate"), (string)txnDates.Element("ToTxnDate"));

            XElement entity = rq.Element("EntityFilter");
            if (entity != null)
            {
                // Only elements named exactly ListID or FullName are collected. QuickBooks answers
                // ListIDWithChildren and FullNameWithChildren with the entity and its jobs; here
                // they leave both lists empty, so the filter keeps no record.
                var entityIds = entity.Descendants("ListID").Select(e => e.Value).ToList();
                var entityNames = entity.Descendants("FullName").Select(e => e.Value).ToList();
                records = records.Where(r => r.Elements().Any(c => c.Name.LocalName.EndsWith("Ref", StringComparison.Ordinal)
                    && (c.Name.LocalName == "CustomerRef" || c.Name.LocalName == "VendorRef" || c.Name.LocalName == "EntityRef" || c.Name.LocalName == "PayeeEntityRef")
                    && (entityIds.Contains((string)c.Element("ListID")) || entityNames.Contains((string)c.Element("FullName")))));
            }
            // PaidStatus, AccountFilter and any other query filter not read above have no effect
            // in this stub, unlike QuickBooks.
            return records;
        }

        /// <summary>Keeps the records whose date element lies in [from, to]; a date without a time
        /// as the upper bound takes in that whole day.</summary>
        private static IEnumerable<XElement> InWindow(IEnumerable<XElement> records, string element, string from, string to)
        {
            if (from != null)
            {
                DateTime f = ParseDate(from);
                records = records.Where(r => r.Element(element) != null && ParseDate(r.Element(element).Value) >= f);
            }
            if (to != null)
            {
                DateTime t = ParseDate(to);
                if (t.TimeOfDay == TimeSpan.Zero && !to.Contains("T"))
                    t = t.AddDays(1).AddTicks(-1);
                records = records.Where(r => r.Element(element) != null && ParseDate(r.Element(element).Value) <= t);
            }
            return records;
        }

        private static DateTime ParseDate(string text)
        {
            return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture).DateTime;
        }
    }
}
