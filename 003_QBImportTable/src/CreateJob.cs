/*
 * Shows a form prefilled with billing and contact details of the application's current contact,
 * and maps opportunity field display names to internal field names. On load, CreateJob_Load reads
 * the first line of a preference file under the user's application-data folder and may clear the
 * default checkbox. It then stores the current contact in CTact and passes it to PopulateForm.
 * PopulateForm fills each text box from a mapping object on QBCore. GetFieldValue scans the
 * opportunity field descriptors for a matching display name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;


namespace QBImportTable
{
    public partial class CreateJob : Form
    {
        /// <summary>
        /// Rebuilt on every read from the roaming application-data folder, so it follows the
        /// current Windows user; CreateJob_Load is the only reader shown.
        /// </summary>
        public string JobPrefPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\QBImportTableJobPref.txt"; }
        }

        /// <summary>
        /// Set from the application's current contact when the form loads, and handed to
        /// PopulateForm.
        /// </summary>
        public Act.Framework.Contacts.Contact CTact;
        public System.ComponentModel.IContainer components;
        public DevExpress.XtraEditors.GroupControl groupControl1;
        public DevExpress.XtraEditors.SimpleButton btn_SelectContact;
        public System.Windows.Forms.RadioButton rad_SelectedContact;
        public System.Windows.Forms.RadioButton rad_CurrentContact;
        public DevExpress.XtraEditors.GroupControl groupControl2;
        public DevExpress.XtraEditors.LabelControl labelControl13;
        public DevExpress.XtraEditors.TextEdit txt_Zip;
        public DevExpress.XtraEditors.LabelControl labelControl12;
        public DevExpress.XtraEditors.TextEdit txt_State;
        public DevExpress.XtraEditors.LabelControl labelControl11;
        public DevExpress.XtraEditors.TextEdit txt_City;
        public DevExpress.XtraEditors.LabelControl labelControl10;
        public DevExpress.XtraEditors.TextEdit txt_Address3;
        public DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.TextEdit txt_Address2;
        public DevExpress.XtraEditors.LabelControl labelControl8;
        public DevExpress.XtraEditors.TextEdit txt_Address1;
        public DevExpress.XtraEditors.LabelControl labelControl7;
        public DevExpress.XtraEditors.TextEdit txt_Email;
        public DevExpress.XtraEditors.LabelControl labelControl6;
        public DevExpress.XtraEditors.TextEdit txt_Fax;
        public DevExpress.XtraEditors.LabelControl labelControl5;
        public DevExpress.XtraEditors.TextEdit txt_Phone;
        public DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.TextEdit txt_Contact;
        public DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.TextEdit txt_CompanyName;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.TextEdit txt_JobName;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.SimpleButton btn_Ok;
        public DevExpress.XtraEditors.LabelControl lbl_Link;
        public DevExpress.XtraEditors.LabelControl lbl_Link2;
        /// <summary>
        /// Keeps its designer state unless the preference file's first line parses as false.
        /// </summary>
        private System.Windows.Forms.CheckBox defaultCheckBox;

        public CreateJob()
        {
            InitializeComponent();
        }


        public void textEdit8_EditValueChanged(object sender, EventArgs e)
        {

        }

        public void labelControl13_Click(object sender, EventArgs e)
        {

        }

        

        /// <summary>
        /// Preference reading runs before the contact is loaded, and any failure in it is ignored
        /// so the form still fills.
        /// </summary>
        public void CreateJob_Load(object sender, EventArgs e)
        {
            
            try
            {
              
                // If the file is missing or unreadable, the constructor throws and the outer catch
                // skips straight to loading the contact.
                System.IO.StreamReader RR = new System.IO.StreamReader(JobPrefPath);
                
                
                try
                {
                    // The marker text is stripped and the rest parsed as a boolean, ignoring case
                    // and surrounding spaces. For example "JobPrefMarkerFalse" becomes "False",
                    // which unchecks the box, while "JobPrefMarkerTrue" leaves it alone. An empty
                    // file makes ReadLine return null, and the inner catch absorbs the resulting
                    // exception.
                    if (!Convert.ToBoolean(RR.ReadLine().Replace("JobPrefMarker", "")))
                    {

                       defaultCheckBox.Checked=false;



                    }
                    
                }
               
                catch
                {

                }

                // Because the inner catch absorbs parse errors, this close is still reached after
                // a bad first line.
                RR.Close();

                
            }
           
            catch
            {

            }

            // The cast assumes the current contact is a Contact, and an invalid cast throws out of
            // the load handler.
            CTact = (Act.Framework.Contacts.Contact)QBCore._act.ApplicationState.CurrentContact;

            
            PopulateForm(CTact);

                        
        }

        /// <summary>
        /// Each of the ten boxes is filled in its own try block, so one mapping that fails leaves
        /// only that box empty while the rest still fill.
        /// </summary>
        public void PopulateForm(Act.Framework.Contacts.Contact Con)
        {

           

            try
            {
                // Clearing first means a failed read shows an empty box rather than a value from
                // an earlier contact.
                txt_CompanyName.Text = "";
                if (true)
                {

                    // If GetValue returns null, the ToString call throws, the catch swallows it,
                    // and the box stays empty.
                    txt_CompanyName.Text = QBCore.MapFD_BillA1.GetValue(Con).ToString();


                }

            }
            catch
            {

            }

            
                try
                {
                    txt_Contact.Text = "";
                    if (true)
                    {

                        txt_Contact.Text = QBCore.MapFD_BillA2.GetValue(Con).ToString();


                    }

                }
                catch
                {

                }

                try
                {
                    txt_Address1.Text = "";
                if (true)
                {

                    // The first two mappings fill company and contact, and the third through fifth
                    // fill the three address lines in order.
                    txt_Address1.Text = QBCore.MapFD_BillA3.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_Address2.Text = "";
                if (true)
                {

                    txt_Address2.Text = QBCore.MapFD_BillA4.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_Address3.Text = "";
                if (true)
                {

                    txt_Address3.Text = QBCore.MapFD_BillA5.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_City.Text = "";
                if (true)
                {

                    txt_City.Text = QBCore.MapFD_BillCity.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_State.Text = "";
                if (true)
                {

                    txt_State.Text = QBCore.MapFD_BillState.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_Zip.Text = "";
                if (true)
                {

                    txt_Zip.Text = QBCore.MapFD_BillZip.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

            


                // Phone, email and fax use their own mappings instead of the billing ones used
                // above.
                try
                {
                    txt_Phone.Text = "";
                if (true)
                {

                    txt_Phone.Text = QBCore.MapFD_Phone.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_Email.Text = "";
                if (true)
                {

                    txt_Email.Text = QBCore.MapFD_Email.GetValue(Con).ToString();


                }

            }
                catch
                {

                }

                try
                {
                    txt_Fax.Text = "";
                    if (true)
                    {

                        txt_Fax.Text = QBCore.MapFD_Fax.GetValue(Con).ToString();


                    }

                }
                catch
                {

                }


            
        }

        /// <summary>
        /// Returns the internal Name of the first opportunity field whose DisplayName equals
        /// OppAlias exactly, with case and spaces counting. It returns null when nothing matches.
        /// For example, a descriptor with DisplayName "Stage" is found by "Stage" but not by
        /// "stage".
        /// </summary>
        public string GetFieldValue(string OppAlias)
        {

            Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] Oppo;
            // The descriptor list is fetched again on every call, with nothing cached between
            // lookups.
            Oppo = (Act.Framework.MutableEntities.MutableEntityFieldDescriptor[])QBCore._act.ActFramework.Opportunities.GetFieldDescriptors();


            for (int i = 0; i < Oppo.Length; i++)
            {

                if (Oppo[i].DisplayName == OppAlias)
                {

                    return (string)Oppo[i].Name;



                }



            }

            // Reached when no descriptor matches, so callers must handle null.
            return null;
            
        }
    }
}
