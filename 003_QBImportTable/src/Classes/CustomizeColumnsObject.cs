/*
 * Identifies a column by field name plus record type. ToString builds the text "FieldName#Label",
 * and both equality and hashing are computed from that string, so two instances match when their
 * text matches.
 */
namespace QBImportTable.Classes
{
    public class CustomizeColumnsObject
    {
        public CRecordType RecordType { get; set; }
        
        public string FieldName { get; set; }
        
        public CustomizeColumnsObject(CRecordType RecordType, string FieldName)
        {
            this.RecordType = RecordType;
            this.FieldName = FieldName;
        }
        
        public CustomizeColumnsObject()
        {
        }
        
        public override string ToString()
        {
            // RT stays empty for any record type not matched below, so such a type with FieldName
            // "Name" yields "Name#".
            string RT = "";
            if(this.RecordType == CRecordType.Contact)
            {
                // Contacts are labelled "Individual", so field "Email" on a contact gives
                // "Email#Individual".
                RT = "Individual";
            }
            else if(this.RecordType == CRecordType.Company)
            {
                RT = "Organization";
            }
            else if(this.RecordType == CRecordType.Opporunity)
            {
                RT = "Opportunity";
            }
            else if(this.RecordType == CRecordType.CustomTable)
            {
                RT = "CustomTable";
            }
            else if(this.RecordType == CRecordType.Group)
            {
                RT = "Group";
            }
            // A null FieldName concatenates as empty, so a parameterless instance yields text
            // beginning with "#".
            return this.FieldName + "#" + RT;
        }
        
        public override bool Equals(object obj)
        {
            // Matching ignores case and accepts any object with the same text, so
            // "Email#Individual" equals "email#individual". A null obj throws
            // NullReferenceException.
            return this.ToString().ToLower().Equals(obj.ToString().ToLower());
        }
        
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
