// Stand-in for QuickBooks (behind QBFC 8): a company file. The file is XML:
//   <QBCompany name="Demo Co">
//     <CustomerRet><ListID>80000001-1</ListID><Name>Jane Doe</Name>...</CustomerRet>
//     <InvoiceRet><TxnID>...</TxnID><CustomerRef><ListID>...</ListID></CustomerRef>...</InvoiceRet>
//   </QBCompany>
// Each child of the root is one list entry or transaction, written as the qbXML *Ret element that a
// query returns for it (CustomerRet, VendorRet, Item*Ret, InvoiceRet, BillRet, ...). Queries are
// answered from these elements; Add/Mod requests write them back and Save stores the file.
namespace Keystroke.InteropQBFC8
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    internal sealed partial class CompanyFile
    {
        internal string Path { get; private set; }
        internal XDocument Document { get; private set; }

        internal static CompanyFile Open(string path)
        {
            return Registered(new CompanyFile { Path = path, Document = XDocument.Load(path) });
        }

        internal string CompanyName
        {
            get { return (string)Document.Root.Attribute("name") ?? System.IO.Path.GetFileNameWithoutExtension(Path); }
        }

        /// <summary>The entries stored as &lt;<paramref name="retName"/>&gt; (e.g. "CustomerRet"), in file order.</summary>
        internal IEnumerable<XElement> Rets(string retName)
        {
            return Document.Root.Elements(retName);
        }

        /// <summary>The entries whose element name is one of <paramref name="retNames"/> (e.g. every Item*Ret).</summary>
        internal IEnumerable<XElement> Rets(IEnumerable<string> retNames)
        {
            HashSet<string> names = new HashSet<string>(retNames);
            return Document.Root.Elements().Where(e => names.Contains(e.Name.LocalName));
        }

        /// <summary>Adds an entry (an Add request's result).</summary>
        internal void Add(XElement ret)
        {
            Document.Root.Add(ret);
        }

        /// <summary>A new ListID or TxnID in QuickBooks' form (hex serial, dash, hex time).</summary>
        internal string NewId()
        {
            long serial = 0x80000000L + Document.Root.Elements().Count() + 1;
            return serial.ToString("X") + "-" + ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString("X");
        }

        internal void Save()
        {
            Document.Save(Path);
        }
    }
}
