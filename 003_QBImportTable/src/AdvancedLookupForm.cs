/*
 * Backs a lookup form over the records of a custom entity, with four lines of field, value, yes/no
 * and date-range controls. The constructors store the caller's keys and descriptor. They then map
 * the descriptor's parent entity to a record type: a company gives Companies, a group gives
 * Groups, and anything else gives Contacts. CustomEntityFieldName turns a field display name into
 * its internal name through the Act framework's sub-entity manager for Policy. LockdownStatus sets
 * the progress controls and the buttons in opposite states, and LookupConC gathers the contacts of
 * a list of companies and shows them in the application window.
 */
using System;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class AdvancedLookupForm : System.Windows.Forms.Form
    {
        public CustomEntityDescriptor descriptor;
        /// <summary>
        /// Record type taken from the descriptor's parent entity; it stays Contacts when that
        /// parent is neither a company nor a group.
        /// </summary>
        public RecordType RType;
        /// <summary>
        /// Starts as a one-element array; the constructors that take a descriptor replace it with
        /// the caller's array as given.
        /// </summary>
        public Guid[] InternalKeys;
        public Guid[] TempKeys;
        /// <summary>
        /// True only when the three-argument constructor is passed true; the other constructors
        /// leave it false.
        /// </summary>
        public bool ComponentsContained;
        public System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button btn_Lookup;
        public System.Windows.Forms.Button btn_Cancel;
        public System.Windows.Forms.GroupBox grp_Progress;
        public ProgressBarControl toolStripProgressBar1;
        public GroupControl groupControl1;
        public LabelControl labelControl3;
        public LabelControl labelControl2;
        public LabelControl labelControl1;
        public ComboBoxEdit AndOr_Line1;
        public ComboBoxEdit YesNo_Line4;
        public ComboBoxEdit YesNo_Line3;
        public ComboBoxEdit YesNo_Line2;
        public ComboBoxEdit YesNo_Line1;
        public CheckEdit DateRange_Line4;
        public CheckEdit DateRange_Line3;
        public CheckEdit DateRange_Line2;
        public CheckEdit DateRange_Line1;
        public DateEdit EndDate_Line2;
        public DateEdit EndDate_Line1;
        public DateEdit EndDate_Line4;
        public DateEdit EndDate_Line3;
        public DateEdit StartDate_Line4;
        public DateEdit StartDate_Line3;
        public DateEdit StartDate_Line2;
        public DateEdit StartDate_Line1;
        public ComboBoxEdit LookupField_Line4;
        public ComboBoxEdit LookupField_Line3;
        public ComboBoxEdit LookupField_Line2;
        public ComboBoxEdit LookupField_Line1;
        public LabelControl labelControl4;
        public TextEdit LookupValue4;
        public TextEdit LookupValue3;
        public TextEdit LookupValue2;
        public TextEdit LookupValue1;

        public AdvancedLookupForm()
        {
            this.components = null;
            this.ComponentsContained = false;
            this.InternalKeys = new Guid[1];
            this.TempKeys = new Guid[1];
            this.RType = RecordType.Contacts;
            this.InitializeComponent();
        }
        /// <summary>
        /// Needs a non-null descriptor, because ParentEntity is read right after
        /// InitializeComponent. A null RealKeys is stored as is and replaces the one-element
        /// default.
        /// </summary>
        public AdvancedLookupForm(Guid[] RealKeys, CustomEntityDescriptor desc)
        {
            this.InternalKeys = new Guid[1];
            this.TempKeys = new Guid[1];
            this.RType = RecordType.Contacts;

            this.components = null;
            this.ComponentsContained = false;

            this.InitializeComponent();

            descriptor = desc;

            this.InternalKeys = RealKeys;

            // The company branch returns early, so the group check runs only for other parents.
            bool Processed = ((descriptor.ParentEntity) == (ParentEntity.Company));

            if (Processed)
            {
                RType = RecordType.Companies;
                return;
            }

            bool Processed_2 = ((descriptor.ParentEntity) == (ParentEntity.Group));

            if (Processed_2)
            {
                RType = RecordType.Groups;
            }

        }
        /// <summary>
        /// Works like the two-argument constructor, but also records the caller's ComponCont flag
        /// after InitializeComponent.
        /// </summary>
        public AdvancedLookupForm(Guid[] RealKeys, CustomEntityDescriptor desc, bool ComponCont)
        {
            this.ComponentsContained = false;
            this.InternalKeys = new Guid[1];
            this.TempKeys = new Guid[1];
            this.RType = RecordType.Contacts;
            this.components = null;

            this.InitializeComponent();

            this.ComponentsContained = ComponCont;

            descriptor = desc;

            this.InternalKeys = RealKeys;

            bool Processed = ((descriptor.ParentEntity) == (ParentEntity.Company));

            if (Processed)
            {
                RType = RecordType.Companies;
                return;
            }
            bool Processed_2 = ((descriptor.ParentEntity) == (ParentEntity.Group));
            if (Processed_2)
            {
                RType = RecordType.Groups;
                return;
            }

        }

        
        /// <summary>
        /// Scans the Policy sub-entity fields in order and returns the internal Name of the first
        /// field whose DisplayName matches exactly, with case counting. It returns null when no
        /// field matches. GetFields is called again for the loop bound, for each comparison and for
        /// the match.
        /// </summary>
        public string CustomEntityFieldName(string DisplayName)
        {
            CustomEntityDescriptor customEntityDescriptor = this.descriptor;
            CustomSubEntityManager<Policy> subEntityManager = ((CustomEntityManager)QBCore._act.ActFramework.CustomEntities).GetSubEntityManager<Policy>(customEntityDescriptor);
            for (int i = 0; i < subEntityManager.GetFields().Length; i++)
            {
                bool Processed = ((subEntityManager.GetFields()[i].DisplayName).Equals(DisplayName));
                if (Processed)
                {
                    return subEntityManager.GetFields()[i].Name;
                }
            }
            return null;
        }
        /// <summary>
        /// The progress bar and its group get the lockdown flag, while Cancel and Lookup get its
        /// inverse, so the two sets are always switched in opposite states.
        /// </summary>
        public void LockdownStatus(bool lockdown)
        {
            _AFT_UI.SetLockdownControl(this.toolStripProgressBar1, lockdown);
            _AFT_UI.SetLockdownControl(this.grp_Progress, lockdown);
            _AFT_UI.SetLockdownControl(this.btn_Cancel, !lockdown);
            _AFT_UI.SetLockdownControl(this.btn_Lookup, !lockdown);
        }
        public void LookupConC(CompanyList CompL)
        {
            // This list is fetched only for its Count, which sizes the starting buffer.
            ContactList contactList = QBCore._act.ActFramework.Contacts.GetContacts(null);

            // The buffer starts at the count of all contacts in the database and grows when the
            // contacts gathered across the companies exceed it.
            Guid[] keys = new Guid[contactList.Count];
            int count = 0;

            for (int i = 0; i < CompL.Count; i++)
            {
                ContactList companyContacts = CompL[i].GetContacts(null);

                for (int j = 0; j < companyContacts.Count; j++)
                {
                    // The buffer grows to double its length plus one, so a zero-length buffer from
                    // an empty database still grows: 0 becomes 1, then 3, then 7.
                    if (count == keys.Length)
                    {
                        Array.Resize(ref keys, keys.Length * 2 + 1);
                    }
                    // A contact linked to several companies is added once for each company.
                    keys[count] = companyContacts[j].ID;
                    count++;
                }
            }

            // The count tells TrimGuids how many leading entries were filled; slots past it still
            // hold Guid.Empty.
            contactList = QBCore._act.ActFramework.Contacts.GetContactsByID(null, TrimGuids(keys, count));

            // The contacts fetched by ID are shown in the Act application window.
            QBCore._act.ApplicationWindow.ShowContacts(contactList);
        }
    }
}
