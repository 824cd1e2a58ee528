/*
 * Pairs a field name with a record type and gives the pair a text key that drives both its display
 * and its equality. ToString builds the key, and Equals and GetHashCode both compare that key
 * case-insensitively, so two instances with the same field name and record type collapse to one in
 * hashed collections.
 */
using System;
using System.Linq;

namespace QBImportTable.Classes
{
    public class CustomizeColumnsObject
    {
        private CRecordType _RecordType;
        public CRecordType RecordType
        {
            get
            {
                return _RecordType;
            }

            set
            {
                _RecordType = value;
            }
        }
        private string _FieldName;
        public string FieldName
        {
            get
            {
                return _FieldName;
            }

            set
            {
                _FieldName = value;
            }
        }
        public CustomizeColumnsObject(CRecordType RecordType, string FieldName) 
        {
            this.RecordType = RecordType;
            this.FieldName = FieldName;
        }
        public CustomizeColumnsObject() { }
        public override string ToString()
        {
            // Record types not handled below leave the label empty, so a field named "Email"
            // yields "Email_".
            string _Recordtype = "";

            if (RecordType == CRecordType.CustomTable)
            {
                _Recordtype = "Custom Table (Opp)";
            }
            else if (RecordType == CRecordType.Contact)
            {
                _Recordtype = "Contact";
            }
            else if (RecordType == CRecordType.Group)
            {
                _Recordtype = "Group";
            }
            else if(RecordType == CRecordType.Company)
            {
                // Company is shown as "Customer", so FieldName "Email" with Company gives
                // "Email_Customer".
                _Recordtype = "Customer";
            }
            else if (RecordType == CRecordType.Opportunity)
            {
                _Recordtype = "Opportunity";
            }
            return string.Concat(FieldName, "_", _Recordtype, "");
        }
        public override bool Equals(object obj)
        {
            // Any object whose ToString text matches this key, ignoring case, counts as equal, not
            // only another CustomizeColumnsObject.
            return obj != null && ToString().ToLower().Equals(obj.ToString().ToLower());
        }
        public override int GetHashCode()
        {
            // Hashes the same lowercased key that Equals compares, so equal instances always share
            // a hash code.
            return ToString().ToLower().GetHashCode();
        }
    }
}
