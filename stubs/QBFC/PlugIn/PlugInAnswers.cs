// Stand-in for QuickBooks (reached through QBFC 8): answers the requests the Act! plug-in (003)
// sends, from the company file, with the service's query engine (ServiceSync/QBQueryEngine.cs):
// - Add requests (customer, vendor, invoice, sales order, sales receipt, estimate, credit memo,
//   purchase order) write a new *Ret with a new ListID/TxnID, edit sequence and times, the line
//   amounts and totals worked out, references completed from the lists; Mod requests (customer)
//   change the entry after checking its edit sequence; DataExtMod sets a custom field of an entry.
//   Each change is saved to the company file.
// - TxnDisplayAdd/Mod and ListDisplayMod (QuickBooks' own windows) are acknowledged and change nothing;
//   the transaction or entry they name must be in the file (else error 3120, as QuickBooks answers) and
//   the window QuickBooks would open is written to .NET Trace ("QuickBooks window: " and the request).
// - Queries of terms, classes, sales reps, customer messages, sales-tax items, custom-field
//   definitions and the host; name filters (NameFilter/NameRangeFilter) on list queries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    internal sealed partial class CompanyFile
    {
        /// <summary>Ties the document to its file, so that changes made while answering are saved.</summary>
        private static CompanyFile Registered(CompanyFile file)
        {
            file.Document.AddAnnotation(file);
            return file;
        }
    }

    public partial interface IQBSessionManager
    {
        IMsgSetRequest CreateMsgSetRequest(short qbXMLMajorVersion);
    }

    /// <summary>As in the QBFC interop, "new QBSessionManager()" makes a QBSessionManagerClass.</summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("A3C1F7E6-5B4A-4C8F-9C2E-3D1B0E6F8A21")]
    [System.Runtime.InteropServices.CoClass(typeof(QBSessionManagerClass))]
    public partial interface QBSessionManager
    {
    }

    public partial class QBSessionManagerClass
    {
        /// <summary>A request set of the given qbXML major version for the US edition.</summary>
        public IMsgSetRequest CreateMsgSetRequest(short qbXMLMajorVersion)
        {
            // This overload always asks for the US edition with qbXML minor version 0, whereas
            // QBFC's CreateMsgSetRequest has the caller pass the country and both version numbers.
            return CreateMsgSetRequest("US", qbXMLMajorVersion, 0);
        }
    }

    internal static partial class QBQueryEngine
    {
        static QBQueryEngine()
        {
            kinds.Add("Class", new Kind { Type = ENResponseType.rtClassQueryRs, IsList = true, MakeList = l => new IClassRetList(l.Select(e => new IClassRet(e)).ToList()) });
            kinds.Add("CustomerMsg", new Kind { Type = ENResponseType.rtCustomerMsgQueryRs, IsList = true, MakeList = l => new ICustomerMsgRetList(l.Select(e => new ICustomerMsgRet(e)).ToList()) });
            kinds.Add("SalesRep", new Kind { Type = ENResponseType.rtSalesRepQueryRs, IsList = true, MakeList = l => new ISalesRepRetList(l.Select(e => new ISalesRepRet(e)).ToList()) });
            kinds.Add("ItemSalesTax", new Kind { Type = ENResponseType.rtItemSalesTaxQueryRs, IsList = true, MakeList = l => new IItemSalesTaxRetList(l.Select(e => new IItemSalesTaxRet(e)).ToList()) });
            kinds.Add("DataExtDef", new Kind { Type = ENResponseType.rtDataExtDefQueryRs, MakeList = l => new IDataExtDefRetList(l.Select(e => new IDataExtDefRet(e)).ToList()) });
        }

        /// <summary>The records an Add/Mod answers with, by kind.</summary>
        private static readonly Dictionary<string, Func<XElement, object>> retMakers = new Dictionary<string, Func<XElement, object>>
        {
            { "Customer", e => new ICustomerRet(e) },
            { "Vendor", e => new IVendorRet(e) },
            { "Invoice", e => new IInvoiceRet(e) },
            { "SalesOrder", e => new ISalesOrderRet(e) },
            { "SalesReceipt", e => new ISalesReceiptRet(e) },
            { "Estimate", e => new IEstimateRet(e) },
            { "CreditMemo", e => new ICreditMemoRet(e) },
            { "PurchaseOrder", e => new IPurchaseOrderRet(e) },
        };

        /// <summary>Answers the plug-in's requests; false leaves the request to the query code.</summary>
        private static bool AnswerPlugIn(XDocument company, XElement rq, IResponse response)
        {
            DropEmptyFields(rq);
            string name = rq.Name.LocalName;
            try
            {
                if (name == "TxnDisplayAddRq" || name == "TxnDisplayModRq" || name == "ListDisplayModRq")
                    return Display(company, rq, response);
                if (name == "DataExtModRq")
                    return Changed(company, response, name, SetDataExt(company, rq.Element("DataExtMod")));
                if (name == "TermsQueryRq")
                    return Terms(company, rq, response);
                if (name == "HostQueryRq")
                    return Done(response, name, new IHostRet(Host(company)));
                if (name.EndsWith("AddRq", StringComparison.Ordinal) && retMakers.ContainsKey(name.Substring(0, name.Length - 5)))
                {
                    string kind = name.Substring(0, name.Length - 5);
                    return Changed(company, response, name, retMakers[kind](AddRecord(company, kind, rq.Element(kind + "Add"))));
                }
                if (name.EndsWith("ModRq", StringComparison.Ordinal) && retMakers.ContainsKey(name.Substring(0, name.Length - 5)))
                {
                    string kind = name.Substring(0, name.Length - 5);
                    return Changed(company, response, name, retMakers[kind](ModRecord(company, kind, rq.Element(kind + "Mod"))));
                }
            }
            catch (QBRequestError e)
            {
                response.Type = new IQBENResponseTypeType(ResponseTypeOf(name));
                response.StatusCode = e.Code;
                response.StatusSeverity = "Error";
                response.StatusMessage = e.Message;
                return true;
            }
            if (name.EndsWith("QueryRq", StringComparison.Ordinal))
                ApplyNameFilter(company, rq);
            return false;
        }

        /// <summary>Acknowledges a request for one of QuickBooks' own windows on a transaction or list
        /// entry of the file (TxnID, or the EntityRef/ListID of a new transaction).</summary>
        private static bool Display(XDocument company, XElement rq, IResponse response)
        {
            string id = (string)rq.Element("TxnID") ?? (string)rq.Element("ListID") ?? (string)rq.Element("EntityRef")?.Element("ListID");
            string idName = rq.Element("TxnID") != null ? "TxnID" : "ListID";
            if (string.IsNullOrEmpty(id) || !company.Root.Elements().Any(e => (string)e.Element(idName) == id))
                throw new QBRequestError(3120, "Object \"" + id + "\" specified in the request cannot be found.");
            System.Diagnostics.Trace.WriteLine("QuickBooks window: " + rq.ToString(SaveOptions.DisableFormatting));
            return Done(response, rq.Name.LocalName, null);
        }

        private sealed class QBRequestError : Exception
        {
            internal readonly int Code;

            internal QBRequestError(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        private static ENResponseType ResponseTypeOf(string requestName)
        {
            ENResponseType type;
            return Enum.TryParse("rt" + requestName.Substring(0, requestName.Length - 2) + "Rs", out type) ? type : ENResponseType.rtUnknown;
        }

        private static bool Done(IResponse response, string name, object detail)
        {
            response.Type = new IQBENResponseTypeType(ResponseTypeOf(name));
            response.StatusCode = 0;
            response.StatusSeverity = "Info";
            response.StatusMessage = "Status OK";
            response.Detail = detail;
            return true;
        }

        private static bool Changed(XDocument company, IResponse response, string name, object detail)
        {
            CompanyFile file = company.Annotation<CompanyFile>();
            if (file != null)
                file.Save();
            return Done(response, name, detail);
        }

        /// <summary>Drops the fields a request reached but left empty.</summary>
        private static void DropEmptyFields(XElement rq)
        {
            foreach (XElement e in rq.Descendants().Reverse().ToList())
            {
                if (!e.HasElements && !e.HasAttributes && e.Value.Length == 0)
                    e.Remove();
            }
        }

        private static string Now() { return System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); }

        private static string NewEditSequence() { return ((long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds).ToString(CultureInfo.InvariantCulture); }

        private static string NewId(XDocument company)
        {
            CompanyFile file = company.Annotation<CompanyFile>();
            if (file != null)
                return file.NewId();
            return (0x80000000L + company.Root.Elements().Count() + 1).ToString("X") + "-" + NewEditSequence();
        }

        private static string NameOf(XElement record)
        {
            return (string)record.Element("FullName") ?? (string)record.Element("Name") ?? "";
        }

        private static XElement FindById(XDocument company, string id)
        {
            return company.Root.Elements().FirstOrDefault(r => (string)r.Element("ListID") == id || (string)r.Element("TxnID") == id);
        }

        /// <summary>Completes a reference: the FullName of its ListID, or the ListID of its FullName.</summary>
        private static XElement CompleteRef(XDocument company, XElement reference)
        {
            string id = (string)reference.Element("ListID");
            string fullName = (string)reference.Element("FullName");
            XElement target = id != null ? FindById(company, id)
                : fullName == null ? null
                : company.Root.Elements().FirstOrDefault(r => r.Element("ListID") != null && string.Equals(NameOf(r), fullName, StringComparison.OrdinalIgnoreCase));
            if (target == null)
                return reference;
            var completed = new XElement(reference.Name, new XElement("ListID", (string)target.Element("ListID")), new XElement("FullName", NameOf(target)));
            return completed;
        }

        private static double Number(XElement e, string name)
        {
            string text = (string)e.Element(name);
            return text == null ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Money(double value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

        /// <summary>Writes a new entry or transaction from an Add request's body.</summary>
        private static XElement AddRecord(XDocument company, string kind, XElement body)
        {
            if (body == null)
                throw new QBRequestError(3000, "The request holds no " + kind + "Add element.");
            bool isList = kind == "Customer" || kind == "Vendor";
            string now = Now();
            var ret = new XElement(kind + "Ret");
            ret.Add(new XElement(isList ? "ListID" : "TxnID", NewId(company)), new XElement("TimeCreated", now), new XElement("TimeModified", now),
                new XElement("EditSequence", NewEditSequence()));
            if (isList)
            {
                string name = (string)body.Element("Name");
                if (string.IsNullOrEmpty(name))
                    throw new QBRequestError(3040, "There was an error when converting the name: the name of the list element is missing.");
                XElement parentRef = body.Element("ParentRef") == null ? null : CompleteRef(company, body.Element("ParentRef"));
                string fullName = parentRef != null && parentRef.Element("FullName") != null ? (string)parentRef.Element("FullName") + ":" + name : name;
                if (company.Root.Elements(kind + "Ret").Any(r => string.Equals(NameOf(r), fullName, StringComparison.OrdinalIgnoreCase)))
                    throw new QBRequestError(3100, "The name \"" + fullName + "\" of the list element is already in use.");
                ret.Add(new XElement("Name", name), new XElement("FullName", fullName));
                if (body.Element("IsActive") == null)
                    ret.Add(new XElement("IsActive", "true"));
                if (parentRef != null)
                    ret.Add(new XElement("Sublevel", fullName.Count(c => c == ':')));
                foreach (XElement field in body.Elements().Where(f => f.Name.LocalName != "Name"))
                    ret.Add(field.Name.LocalName.EndsWith("Ref", StringComparison.Ordinal) ? CompleteRef(company, field) : new XElement(field));
                ret.Add(new XElement(kind == "Customer" ? "TotalBalance" : "Balance", Money(Number(body, "OpenBalance"))));
            }
            else
            {
                int next = company.Root.Elements(kind + "Ret").Count() + 1;
                ret.Add(new XElement("TxnNumber", next));
                if (body.Element("TxnDate") == null)
                    ret.Add(new XElement("TxnDate", System.DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
                if (body.Element("RefNumber") == null)
                    ret.Add(new XElement("RefNumber", next.ToString(CultureInfo.InvariantCulture)));
                double subtotal = 0, previous = 0;
                foreach (XElement field in body.Elements())
                {
                    string n = field.Name.LocalName;
                    if (n.EndsWith("LineAdd", StringComparison.Ordinal) || n.EndsWith("LineGroupAdd", StringComparison.Ordinal))
                    {
                        XElement line = Line(company, field, ret.Elements().Count(e => e.Name.LocalName.Contains("Line")) + 1, previous);
                        previous = Number(line, "Amount");
                        subtotal += previous;
                        ret.Add(line);
                    }
                    else
                        ret.Add(n.EndsWith("Ref", StringComparison.Ordinal) ? CompleteRef(company, field) : new XElement(field));
                }
                string total = Money(subtotal);
                switch (kind)
                {
                    case "Invoice":
                        // Every added transaction gets a sales tax total of 0.00 here, so the
                        // balance and totals equal the sum of the line amounts, unlike QuickBooks,
                        // which works out sales tax from the transaction's tax item and codes.
                        ret.Add(new XElement("Subtotal", total), new XElement("SalesTaxTotal", "0.00"), new XElement("AppliedAmount", "0.00"),
                            new XElement("BalanceRemaining", total), new XElement("IsPaid", subtotal == 0 ? "true" : "false"));
                        break;
                    case "CreditMemo":
                        ret.Add(new XElement("Subtotal", total), new XElement("SalesTaxTotal", "0.00"), new XElement("TotalAmount", total), new XElement("CreditRemaining", total));
                        break;
                    case "PurchaseOrder":
                        ret.Add(new XElement("TotalAmount", total), new XElement("IsFullyReceived", "false"));
                        break;
                    default:
                        ret.Add(new XElement("Subtotal", total), new XElement("SalesTaxTotal", "0.00"), new XElement("TotalAmount", total));
                        break;
                }
            }
            company.Root.Add(ret);
            return ret;
        }

        /// <summary>A returned line from an added one: a new TxnLineID, references completed, the
        /// amount worked out where it was not given: quantity times rate, or a rate percent of the
        /// line above.</summary>
        private static XElement Line(XDocument company, XElement add, int number, double previous)
        {
            string n = add.Name.LocalName;
            var line = new XElement(n.Substring(0, n.Length - 3) + "Ret", new XElement("TxnLineID", number.ToString("X", CultureInfo.InvariantCulture) + "-" + NewEditSequence()));
            foreach (XElement field in add.Elements())
                line.Add(field.Name.LocalName.EndsWith("Ref", StringComparison.Ordinal) ? CompleteRef(company, field) : new XElement(field));
            if (line.Element("Amount") == null && line.Element("Rate") != null)
            {
                double quantity = line.Element("Quantity") == null ? 1 : Number(line, "Quantity");
                line.Add(new XElement("Amount", Money(quantity * Number(line, "Rate"))));
            }
            else if (line.Element("Amount") == null && line.Element("RatePercent") != null)
                line.Add(new XElement("Amount", Money(previous * Number(line, "RatePercent") / 100)));
            return line;
        }

        /// <summary>Changes an entry from a Mod request's body, after checking its edit sequence.</summary>
        private static XElement ModRecord(XDocument company, string kind, XElement body)
        {
            if (body == null)
                throw new QBRequestError(3000, "The request holds no " + kind + "Mod element.");
            string id = (string)body.Element("ListID") ?? (string)body.Element("TxnID");
            XElement ret = company.Root.Elements(kind + "Ret").FirstOrDefault(r => (string)r.Element("ListID") == id || (string)r.Element("TxnID") == id);
            if (ret == null)
                throw new QBRequestError(3120, "Object \"" + id + "\" specified in the request cannot be found.");
            string sequence = (string)body.Element("EditSequence");
            if (sequence != (string)ret.Element("EditSequence"))
                throw new QBRequestError(3200, "The provided edit sequence \"" + sequence + "\" is out-of-date.");
            foreach (XElement field in body.Elements().Where(f => f.Name.LocalName != "ListID" && f.Name.LocalName != "TxnID" && f.Name.LocalName != "EditSequence"))
            {
                XElement value = field.Name.LocalName.EndsWith("Ref", StringComparison.Ordinal) ? CompleteRef(company, field) : new XElement(field);
                XElement old = ret.Element(field.Name);
                if (old != null)
                    old.ReplaceWith(value);
                else
                    ret.Add(value);
            }
            if (body.Element("Name") != null && ret.Element("FullName") != null)
            {
                string full = (string)ret.Element("FullName");
                int colon = full.LastIndexOf(':');
                ret.SetElementValue("FullName", (colon < 0 ? "" : full.Substring(0, colon + 1)) + (string)body.Element("Name"));
            }
            ret.SetElementValue("EditSequence", NewEditSequence());
            ret.SetElementValue("TimeModified", Now());
            return ret;
        }

        /// <summary>Sets one custom field (DataExtRet) of a list entry or transaction.</summary>
        private static IDataExtRet SetDataExt(XDocument company, XElement body)
        {
            if (body == null)
                throw new QBRequestError(3000, "The request holds no DataExtMod element.");
            string owner = (string)body.Element("OwnerID") ?? "0";
            string name = (string)body.Element("DataExtName");
            XElement target;
            XElement listObj = body.Element("ListObjRef");
            if (listObj != null)
            {
                string type = (string)body.Element("ListDataExtType") ?? "";
                string id = (string)listObj.Element("ListID");
                string fullName = (string)listObj.Element("FullName");
                target = company.Root.Elements(type + "Ret").FirstOrDefault(r => id != null ? (string)r.Element("ListID") == id : string.Equals(NameOf(r), fullName, StringComparison.OrdinalIgnoreCase));
            }
            else
                target = FindById(company, (string)body.Element("TxnID"));
            if (target == null)
                throw new QBRequestError(3120, "The object the custom field \"" + name + "\" is set on cannot be found.");
            XElement definition = company.Root.Elements("DataExtDefRet").FirstOrDefault(d => (string)d.Element("OwnerID") == owner && (string)d.Element("DataExtName") == name);
            var ret = new XElement("DataExtRet", new XElement("OwnerID", owner), new XElement("DataExtName", name),
                new XElement("DataExtType", definition == null ? "STR255TYPE" : (string)definition.Element("DataExtType")),
                new XElement("DataExtValue", (string)body.Element("DataExtValue") ?? ""));
            XElement old = target.Elements("DataExtRet").FirstOrDefault(d => (string)d.Element("OwnerID") == owner && (string)d.Element("DataExtName") == name);
            if (old != null)
                old.ReplaceWith(ret);
            else
                target.Add(ret);
            return new IDataExtRet(ret);
        }

        /// <summary>Answers a terms query: the standard and date-driven terms, by id, name or status.</summary>
        private static bool Terms(XDocument company, XElement rq, IResponse response)
        {
            IEnumerable<XElement> records = company.Root.Elements().Where(e => e.Name.LocalName == "StandardTermsRet" || e.Name.LocalName == "DateDrivenTermsRet");
            var ids = rq.Elements("ListID").Select(e => e.Value).ToList();
            var names = rq.Elements("FullName").Select(e => e.Value).ToList();
            if (ids.Count > 0)
                records = records.Where(r => ids.Contains((string)r.Element("ListID")));
            else if (names.Count > 0)
                records = records.Where(r => names.Contains(NameOf(r)));
            else
            {
                string status = (string)rq.Element("ActiveStatus") ?? "ActiveOnly";
                if (status == "ActiveOnly")
                    records = records.Where(r => (string)r.Element("IsActive") != "false");
                else if (status == "InactiveOnly")
                    records = records.Where(r => (string)r.Element("IsActive") == "false");
            }
            var found = records.ToList();
            response.Type = new IQBENResponseTypeType(ENResponseType.rtTermsQueryRs);
            if (found.Count == 0)
            {
                response.StatusCode = 1;
                response.StatusSeverity = "Info";
                response.StatusMessage = "A query request did not find a matching object in QuickBooks";
                return true;
            }
            return Done(response, "TermsQueryRq", new IORTermsRetList(found.Select(e => new IORTermsRet(e)).ToList()));
        }

        /// <summary>The host: the company file's HostRet, or this stand-in (QBFC 8 takes qbXML 1.0 to 8.0).</summary>
        private static XElement Host(XDocument company)
        {
            XElement host = company.Root.Element("HostRet");
            if (host != null)
                return host;
            // A company file without a HostRet always reports this fixed product, version 8.0 and
            // the US edition, unlike QuickBooks, which reports the product, version and country
            // actually installed.
            host = new XElement("HostRet", new XElement("ProductName", "QuickBooks (stand-in)"), new XElement("MajorVersion", "8"),
                new XElement("MinorVersion", "0"), new XElement("Country", "US"));
            foreach (string version in new[] { "1.0", "1.1", "2.0", "2.1", "3.0", "4.0", "4.1", "5.0", "6.0", "7.0", "8.0" })
                host.Add(new XElement("SupportedQBXMLVersion", version));
            return host;
        }

        /// <summary>A list query's name filter: the entries the rest of the query selects whose name
        /// starts with, contains or ends with the name (NameFilter) or lies in the range
        /// (NameRangeFilter) are asked for by ListID.</summary>
        private static void ApplyNameFilter(XDocument company, XElement rq)
        {
            XElement nameFilter = rq.Element("NameFilter");
            XElement rangeFilter = rq.Element("NameRangeFilter");
            string kindName = rq.Name.LocalName.Substring(0, rq.Name.LocalName.Length - "QueryRq".Length);
            Kind kind;
            if ((nameFilter == null && rangeFilter == null) || !kinds.TryGetValue(kindName, out kind))
                return;
            var rest = new XElement(rq);
            rest.Elements("NameFilter").Remove();
            rest.Elements("NameRangeFilter").Remove();
            rest.Elements("MaxReturned").Remove();
            IEnumerable<XElement> records = Select(company, kindName, kind, rest);
            if (nameFilter != null)
            {
                string name = (string)nameFilter.Element("Name") ?? "";
                string match = (string)nameFilter.Element("MatchCriterion") ?? "StartsWith";
                records = records.Where(r =>
                {
                    string n = NameOf(r);
                    return match == "Contains" ? n.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0
                        : match == "EndsWith" ? n.EndsWith(name, StringComparison.OrdinalIgnoreCase)
                        : n.StartsWith(name, StringComparison.OrdinalIgnoreCase);
                });
            }
            else
            {
                string from = (string)rangeFilter.Element("FromName");
                string to = (string)rangeFilter.Element("ToName");
                records = records.Where(r => (from == null || string.Compare(NameOf(r), from, StringComparison.OrdinalIgnoreCase) >= 0)
                    && (to == null || string.Compare(NameOf(r), to, StringComparison.OrdinalIgnoreCase) <= 0));
            }
            List<string> ids = records.Select(r => (string)r.Element("ListID") ?? "").ToList();
            nameFilter?.Remove();
            rangeFilter?.Remove();
            if (ids.Count == 0)
                ids.Add("-");
            foreach (string id in ids)
                rq.Add(new XElement("ListID", id));
        }
    }
}
