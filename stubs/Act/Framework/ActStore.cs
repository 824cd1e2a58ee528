// Stand-in for the Act! SDK (Act.Framework): the database behind an ActFramework session.
// Act! keeps a database in SQL Server behind a .pad file; this stand-in keeps the whole database in
// ONE XML file (the "pad file" named to LogOn) and writes it back after every Update or creation.
//
// File format (every element optional except the root):
//   <ActDatabase name="Demo">
//     <Users>      <User name="Chris" password="secret" role="Administrator" id="guid?"/> </Users>
//     <Tables>     <Table name="Transaction" display="Transaction" parent="Contact"/> </Tables>
//     <Fields>     <Field table="Contact" column="CUST_Balance" display="Balance" type="Currency"
//                         custom="true" alias="Balance?" name="TBL_CONTACT.CUST_Balance?"/> </Fields>
//     <Records>    <Record table="Contact" id="guid">
//                    <Value column="FULLNAME" type="String">Jane Doe</Value>
//                    <Link table="Company" id="guid"/>
//                  </Record> </Records>
//     <PickLists>  <PickList name="Terms" type="Text"><Item value="Net 30" description=""/></PickList> </PickLists>
//     <Preferences><Preference name="..." value="..."/></Preferences>
//   </ActDatabase>
// Tables: the built-in record types are Contact, Company, Group, Opportunity, Product, History;
// a <Table> element adds a custom entity (parent="" or "None") or sub-entity (parent = a built-in type).
// Built-in fields the file does not list are added when it is opened (see BuiltInFields).
// Ids are GUIDs; an element may instead carry a plain name as id (id="jane", <Link id="jane"/>) or
// none, and then gets a GUID made from that name, the same in every session.
namespace Act.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    internal sealed partial class ActStore
    {
        internal static readonly string[] BuiltInTables = { "Contact", "Company", "Group", "Opportunity", "Product", "History" };

        internal string Path { get; private set; }
        internal string Name { get; set; }
        internal List<UserRecord> Users { get; } = new List<UserRecord>();
        internal List<TableRecord> Tables { get; } = new List<TableRecord>();
        internal List<FieldRecord> Fields { get; } = new List<FieldRecord>();
        internal List<EntityRecord> Records { get; } = new List<EntityRecord>();
        internal List<PickListRecord> PickLists { get; } = new List<PickListRecord>();
        internal Dictionary<string, string> Preferences { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private readonly object sync = new object();

        internal static ActStore Open(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new FileNotFoundException("The Act! database was not found: " + path, path);
            }

            ActStore store = new ActStore { Path = path };
            XElement root = XDocument.Load(path).Root;
            store.Name = (string)root.Attribute("name") ?? System.IO.Path.GetFileNameWithoutExtension(path);

            foreach (XElement u in Children(root, "Users", "User"))
            {
                store.Users.Add(new UserRecord
                {
                    ID = ParseGuid((string)u.Attribute("id"), "User:" + (string)u.Attribute("name")),
                    Name = (string)u.Attribute("name") ?? "",
                    Password = (string)u.Attribute("password") ?? "",
                    Role = (string)u.Attribute("role") ?? "Standard",
                    ContactId = ParseGuidOrEmpty((string)u.Attribute("contact")),
                });
            }
            foreach (XElement t in Children(root, "Tables", "Table"))
            {
                store.Tables.Add(new TableRecord
                {
                    ID = ParseGuid((string)t.Attribute("id"), "Table:" + (string)t.Attribute("name")),
                    Name = (string)t.Attribute("name"),
                    DisplayName = (string)t.Attribute("display") ?? (string)t.Attribute("name"),
                    Parent = (string)t.Attribute("parent") ?? "",
                });
            }
            foreach (XElement f in Children(root, "Fields", "Field"))
            {
                store.Fields.Add(new FieldRecord
                {
                    Table = (string)f.Attribute("table"),
                    Column = (string)f.Attribute("column"),
                    DisplayName = (string)f.Attribute("display") ?? (string)f.Attribute("column"),
                    Type = (string)f.Attribute("type") ?? "Character",
                    IsCustom = ((string)f.Attribute("custom") ?? "true") == "true",
                    Alias = (string)f.Attribute("alias"),
                    RealName = (string)f.Attribute("name"),
                    PickList = (string)f.Attribute("picklist"),
                    Length = (int?)f.Attribute("length") ?? 0,
                });
            }
            foreach (XElement r in Children(root, "Records", "Record"))
            {
                EntityRecord rec = new EntityRecord { Table = (string)r.Attribute("table"), ID = ParseGuid((string)r.Attribute("id"), "Record:" + ((string)r.Attribute("id") ?? "#" + store.Records.Count)) };
                foreach (XElement v in r.Elements("Value"))
                {
                    rec.Values[(string)v.Attribute("column")] = ParseValue((string)v.Attribute("type"), v.Value);
                }
                foreach (XElement l in r.Elements("Link"))
                {
                    rec.Links.Add(new LinkRecord { Table = (string)l.Attribute("table"), ID = ParseGuid((string)l.Attribute("id"), "Record:" + (string)l.Attribute("id")) });
                }
                store.Records.Add(rec);
            }
            foreach (XElement p in Children(root, "PickLists", "PickList"))
            {
                PickListRecord pl = new PickListRecord
                {
                    ID = ParseGuid((string)p.Attribute("id"), "PickList:" + (string)p.Attribute("name")),
                    Name = (string)p.Attribute("name"),
                    Type = (string)p.Attribute("type") ?? "Text",
                };
                foreach (XElement i in p.Elements("Item"))
                {
                    pl.Items.Add(new PickListItemRecord { Value = (string)i.Attribute("value") ?? i.Value, Description = (string)i.Attribute("description") ?? "" });
                }
                store.PickLists.Add(pl);
            }
            foreach (XElement p in Children(root, "Preferences", "Preference"))
            {
                store.Preferences[(string)p.Attribute("name")] = (string)p.Attribute("value") ?? p.Value;
            }

            store.AddMissingBuiltInFields();
            return store;
        }

        /// <summary>Writes the whole database back to its file.</summary>
        internal void Save()
        {
            lock (sync)
            {
                XElement root = new XElement("ActDatabase", new XAttribute("name", Name ?? ""),
                    new XElement("Users", Users.Select(u => new XElement("User",
                        new XAttribute("id", u.ID), new XAttribute("name", u.Name), new XAttribute("password", u.Password),
                        new XAttribute("role", u.Role),
                        u.ContactId == Guid.Empty ? null : new XAttribute("contact", u.ContactId)))),
                    new XElement("Tables", Tables.Select(t => new XElement("Table",
                        new XAttribute("id", t.ID), new XAttribute("name", t.Name), new XAttribute("display", t.DisplayName ?? t.Name),
                        new XAttribute("parent", t.Parent ?? "")))),
                    new XElement("Fields", Fields.Select(f => new XElement("Field",
                        new XAttribute("table", f.Table), new XAttribute("column", f.Column),
                        new XAttribute("display", f.DisplayName ?? f.Column), new XAttribute("type", f.Type ?? "Character"),
                        new XAttribute("custom", f.IsCustom ? "true" : "false"),
                        f.Alias == null ? null : new XAttribute("alias", f.Alias),
                        f.RealName == null ? null : new XAttribute("name", f.RealName),
                        f.PickList == null ? null : new XAttribute("picklist", f.PickList),
                        f.Length == 0 ? null : new XAttribute("length", f.Length)))),
                    new XElement("Records", Records.Select(r => new XElement("Record",
                        new XAttribute("table", r.Table), new XAttribute("id", r.ID),
                        r.Values.Where(v => v.Value != null).Select(v => new XElement("Value",
                            new XAttribute("column", v.Key), new XAttribute("type", TypeName(v.Value)), FormatValue(v.Value))),
                        r.Links.Select(l => new XElement("Link", new XAttribute("table", l.Table), new XAttribute("id", l.ID)))))),
                    new XElement("PickLists", PickLists.Select(p => new XElement("PickList",
                        new XAttribute("id", p.ID), new XAttribute("name", p.Name), new XAttribute("type", p.Type ?? "Text"),
                        p.Items.Select(i => new XElement("Item", new XAttribute("value", i.Value ?? ""), new XAttribute("description", i.Description ?? "")))))),
                    new XElement("Preferences", Preferences.Select(p => new XElement("Preference",
                        new XAttribute("name", p.Key), new XAttribute("value", p.Value ?? "")))));

                string temp = Path + ".tmp";
                new XDocument(root).Save(temp);
                File.Copy(temp, Path, true);
                File.Delete(temp);
            }
        }

        internal UserRecord FindUser(string userName)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Name, userName, StringComparison.OrdinalIgnoreCase));
        }

        internal TableRecord FindTable(string name)
        {
            return Tables.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal IEnumerable<FieldRecord> FieldsOf(string table)
        {
            return Fields.Where(f => string.Equals(f.Table, table, StringComparison.OrdinalIgnoreCase));
        }

        internal IEnumerable<EntityRecord> RecordsOf(string table)
        {
            return Records.Where(r => string.Equals(r.Table, table, StringComparison.OrdinalIgnoreCase));
        }

        internal EntityRecord FindRecord(Guid id)
        {
            return Records.FirstOrDefault(r => r.ID == id);
        }

        /// <summary>Stores a record's new values and links (adding the record if it is new), then saves the file.</summary>
        internal void Commit(EntityRecord record, IDictionary<string, object> values, IEnumerable<LinkRecord> links)
        {
            lock (sync)
            {
                if (!Records.Contains(record))
                {
                    Records.Add(record);
                }
                foreach (KeyValuePair<string, object> v in values)
                {
                    record.Values[v.Key] = v.Value;
                }
                if (links != null)
                {
                    record.Links.Clear();
                    record.Links.AddRange(links);
                }
            }
            Save();
        }

        internal void Delete(EntityRecord record)
        {
            lock (sync)
            {
                Records.Remove(record);
                foreach (EntityRecord r in Records)
                {
                    r.Links.RemoveAll(l => l.ID == record.ID);
                }
            }
            Save();
        }

        private void AddMissingBuiltInFields()
        {
            foreach (string[] f in BuiltInFields)
            {
                if (!Fields.Any(x => string.Equals(x.Table, f[0], StringComparison.OrdinalIgnoreCase) && string.Equals(x.Column, f[1], StringComparison.OrdinalIgnoreCase)))
                {
                    Fields.Add(new FieldRecord { Table = f[0], Column = f[1], DisplayName = f[2], Type = f[3], IsCustom = false });
                }
            }
        }

        /// <summary>Table, column, display name, type of the system fields every Act! database has.</summary>
        private static readonly string[][] BuiltInFields =
        {
            new[] { "Contact", "FULLNAME", "Contact", "Character" },
            new[] { "Contact", "FIRSTNAME", "First Name", "Character" },
            new[] { "Contact", "LASTNAME", "Last Name", "Character" },
            new[] { "Contact", "COMPANYNAME", "Company", "Character" },
            new[] { "Contact", "JOBTITLE", "Title", "Character" },
            new[] { "Contact", "EMAIL", "E-mail", "Email" },
            new[] { "Contact", "PHONE", "Phone", "Phone" },
            new[] { "Contact", "FAX", "Fax", "Phone" },
            new[] { "Contact", "ADDRESS1", "Address 1", "Character" },
            new[] { "Contact", "ADDRESS2", "Address 2", "Character" },
            new[] { "Contact", "CITY", "City", "Character" },
            new[] { "Contact", "STATE", "State", "Character" },
            new[] { "Contact", "POSTALCODE", "ZIP Code", "Character" },
            new[] { "Contact", "COUNTRY", "Country", "Character" },
            new[] { "Contact", "ID_STATUS", "ID/Status", "Character" },
            new[] { "Contact", "CREATEDATE", "Create Date", "DateTime" },
            new[] { "Contact", "EDITDATE", "Edit Date", "DateTime" },
            new[] { "Company", "NAME", "Company", "Character" },
            new[] { "Company", "PHONE", "Phone", "Phone" },
            new[] { "Company", "ADDRESS1", "Address 1", "Character" },
            new[] { "Company", "ADDRESS2", "Address 2", "Character" },
            new[] { "Company", "CITY", "City", "Character" },
            new[] { "Company", "STATE", "State", "Character" },
            new[] { "Company", "POSTALCODE", "ZIP Code", "Character" },
            new[] { "Company", "COUNTRY", "Country", "Character" },
            new[] { "Group", "NAME", "Group Name", "Character" },
            new[] { "Opportunity", "NAME", "Opportunity Name", "Character" },
            new[] { "Opportunity", "STATUS", "Status", "Character" },
            new[] { "Opportunity", "TOTAL", "Total", "Currency" },
            new[] { "Opportunity", "ESTIMATEDCLOSEDATE", "Estimated Close Date", "DateTime" },
            new[] { "Opportunity", "ACTUALCLOSEDATE", "Actual Close Date", "DateTime" },
            new[] { "Product", "NAME", "Name", "Character" },
            new[] { "Product", "ITEMNUMBER", "Item Number", "Character" },
            new[] { "Product", "PRICE", "Price", "Currency" },
            new[] { "Product", "COST", "Cost", "Currency" },
            new[] { "History", "REGARDING", "Regarding", "Character" },
            new[] { "History", "DETAILS", "Details", "Memo" },
            new[] { "History", "STARTDATE", "Date", "DateTime" },
            new[] { "History", "ENDDATE", "End Date", "DateTime" },
            new[] { "History", "HISTORYTYPEID", "Type", "Number" },
            new[] { "History", "MANAGEUSERID", "Record Manager", "Character" },
            new[] { "History", "CREATEUSERID", "Create User", "Character" },
            new[] { "History", "ATTACHMENT", "Attachment", "Character" },
        };

        private static IEnumerable<XElement> Children(XElement root, string list, string item)
        {
            XElement l = root.Element(list);
            return l == null ? Enumerable.Empty<XElement>() : l.Elements(item);
        }

        /// <summary>The id written in the file; an element without one gets an id made from its name,
        /// so it keeps the same id in every session.</summary>
        private static Guid ParseGuid(string text, string nameForMissingId)
        {
            Guid g;
            if (Guid.TryParse(text, out g))
            {
                return g;
            }
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(nameForMissingId ?? "")));
            }
        }

        private static Guid ParseGuidOrEmpty(string text)
        {
            Guid g;
            return Guid.TryParse(text, out g) ? g : Guid.Empty;
        }

        private static string TypeName(object value)
        {
            return value.GetType().Name;
        }

        private static string FormatValue(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object ParseValue(string type, string text)
        {
            switch (type ?? "String")
            {
                case "DateTime": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "Decimal": return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "Double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "Single": return float.Parse(text, CultureInfo.InvariantCulture);
                case "Int16": return short.Parse(text, CultureInfo.InvariantCulture);
                case "Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                case "Int64": return long.Parse(text, CultureInfo.InvariantCulture);
                case "Boolean": return bool.Parse(text);
                case "Guid": return Guid.Parse(text);
                default: return text;
            }
        }
    }

    internal sealed partial class UserRecord
    {
        internal Guid ID;
        internal string Name;
        internal string Password;
        internal string Role;
        internal Guid ContactId;
    }

    internal sealed partial class TableRecord
    {
        internal Guid ID;
        internal string Name;
        internal string DisplayName;
        /// <summary>"" or "None" for a custom main entity; Contact/Company/Group/Opportunity for a sub-entity.</summary>
        internal string Parent;
    }

    internal sealed partial class FieldRecord
    {
        internal string Table;
        internal string Column;
        internal string DisplayName;
        /// <summary>A member name of Act.Framework.Database.FieldDataType.</summary>
        internal string Type;
        internal bool IsCustom;
        internal string Alias;
        /// <summary>The qualified name; TBL_&lt;TABLE&gt;.&lt;COLUMN&gt; when the file gives none.</summary>
        internal string RealName;
        internal string PickList;
        internal int Length;

        internal string Name
        {
            get { return RealName ?? ("TBL_" + Table.ToUpperInvariant() + "." + Column); }
        }
    }

    internal sealed partial class EntityRecord
    {
        internal string Table;
        internal Guid ID;
        /// <summary>Field values by column name (typed: String, DateTime, Decimal, Double, Int32, Boolean, Guid...).</summary>
        internal Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Related records: a contact's company, a sub-entity's contacts, a group's members...</summary>
        internal List<LinkRecord> Links = new List<LinkRecord>();
    }

    internal sealed partial class LinkRecord
    {
        internal string Table;
        internal Guid ID;
    }

    internal sealed partial class PickListRecord
    {
        internal Guid ID;
        internal string Name;
        internal string Type;
        internal List<PickListItemRecord> Items = new List<PickListItemRecord>();
    }

    internal sealed partial class PickListItemRecord
    {
        internal string Value;
        internal string Description;
    }
}
