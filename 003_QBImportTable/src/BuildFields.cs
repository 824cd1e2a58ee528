/*
 * Logs on to an Act database with the user name and password typed into the form, then runs the
 * builder routines chosen by the check boxes to add fields for contacts, companies, opportunities
 * and custom tables. The Create helpers below each describe one indexed field of a fixed record
 * type and data type and pass it to AdvancedCalculatedFields.Add. All but the opportunity helper
 * use the shared Framework field, so Build must have created and logged it on before they run.
 * Every helper catches and discards its own exceptions, so a field that cannot be added is skipped
 * without notice. The run ends by refreshing records and closing the form with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Act.Framework;
using System.Runtime.InteropServices;

namespace QBImportTable
{
    public partial class BuildFields : XtraForm
    {
        /// <summary>
        /// Win32 SendMessage import; with WM_SETREDRAW, a false wParam stops a window from
        /// repainting and true lets it repaint again.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
        public const int WM_SETREDRAW = 11;
        /// <summary>
        /// Connection that the contact and company helpers add fields through; it stays null until
        /// the Build button is clicked, and each click replaces it with a new instance.
        /// </summary>
        public ActFramework Framework;
        /// <summary>
        /// Designer container for components that need disposing; it starts null.
        /// </summary>
        public IContainer components = null;
        public Label lbl_status;
        public GroupBox groupBox1;
        public CheckBox chk_CustomTables;
        public CheckBox chk_CompanyFields;
        public CheckBox chk_ContactFields;
        public SimpleButton btn_Close;
        public SimpleButton btn_Build;
        public GroupBox groupBox2;
        public TextEdit txt_Password;
        public LabelControl labelControl2;
        public LabelControl labelControl1;
        public TextEdit txt_Username;
        public Label label1;
        public Label label2;
        public CheckBox chk_Op;
        public CheckBox chk_5year;
        public SimpleButton btn_Layout;

        public BuildFields()
        {
            InitializeComponent();
        }

        public void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void btn_Build_Click(object sender, EventArgs e)
        {          
            
            // Each click starts from a new framework object, so a logon from an earlier click is
            // not reused.
            Framework = new ActFramework();
            try
            {
                // Only this first logon is guarded; if it fails the user is told and nothing is
                // built. The later logons have no try block, so an exception from any of them
                // leaves the handler before the success message.
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
            }
            catch
            {
                XtraMessageBox.Show("Unable to log on with the given user name and password.");
                return;
            }
            Framework.Refresh();

            // Each selected builder below is preceded by another logon with the same credentials,
            // book name and data path on the same Framework.
            bool checkcontact = chk_ContactFields.Checked;
            if (checkcontact)
            {
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                BuildContact();
            }

            bool checkcompany = chk_CompanyFields.Checked;
            if (checkcompany)
            {
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                BuildCompany();
            }

            bool custom = chk_CustomTables.Checked;
            if (custom)
            {
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                BuildTable();
            }

            bool oper = chk_Op.Checked;
            if (oper)
            { 
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                BuildOp();
            }

            // The five-year builders depend on the contact and company boxes as well: ticking only
            // the five-year box runs neither of them, and ticking it with both boxes runs
            // Build5Contact and then Build5Company.
            bool fiveyear = chk_5year.Checked;
            if (fiveyear)
            {
                if (chk_ContactFields.Checked)
                {
                    Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                    Build5Contact();
                }

                if (chk_CompanyFields.Checked)
                {
                    Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                    Build5Company();
                }
            }

            // Custom entity fields are built on every run, whatever the boxes say, and any
            // exception from the logon or the builder is ignored.
            try
            {
                Framework.LogonToDatabase(txt_Username.Text, txt_Password.Text, QBCore._act.BookName, QBCore._act.Datapath);
                BuildCustomEntityFields();
            }
            catch
            {
            }
            // Each refresh has its own try block, so a failure in one does not stop the next; the
            // first refreshes the form's own Framework and the second the one held by QBCore._act.
            try
            {
                DataManager.Instance.RefreshRecord(Framework);
                Framework.Refresh();
            }
            catch
            {
            }           
            try
            {
                DataManager.Instance.RefreshRecord(QBCore._act.ActFramework);
            }
            catch
            {
            }
            // Shown whenever control reaches here; because the helpers swallow their errors, it
            // does not mean that every field was actually added.
            lbl_status.Text = "Fields created Successfully";
            XtraMessageBox.Show("Fields Created Successfully!!!");
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Adds a decimal field to contact records, with a DecimalPrecisionAttribute of 13 and 2,
        /// the same values the company decimal helper uses.
        /// </summary>
        public void CreateField(string Name)
        {
            try
            {

                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Decimal;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                // Every helper in this class sets Index to true on its descriptor before adding
                // it.
                FieldDescriptor.Index = true;               
                FieldDescriptor.Add(Act .Framework.Database.FieldProperty.DecimalPrecision,new Act.Framework.Database.DecimalPrecisionAttribute(13,2));
                FieldDescriptor.ReadOnly = false;
                // Any exception, from building the descriptor or from this Add call, is caught and
                // discarded below, so the caller cannot tell whether the field exists.
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
             
        }
        /// <summary>
        /// Adds a yes/no field to contact records; it sets no extra properties beyond indexing and
        /// ReadOnly false.
        /// </summary>
        public void CreateYesNoField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.YesNo;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }

        }
        /// <summary>
        /// Adds a contact text field without a MaxLength property; the overload below is the one
        /// that sets a length.
        /// </summary>
        public void CreateCharField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;             
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }
        /// <summary>
        /// Same as the overload above, but adds a MaxLength property built from length.
        /// </summary>
        public void CreateCharField(string Name,int length)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;
                // The length is passed to LengthAttribute unchanged; this method does no range
                // check on it.
                FieldDescriptor.Add(Act.Framework.Database.FieldProperty.MaxLength, new Act.Framework.Database.LengthAttribute(length));
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }
        /// <summary>
        /// Adds a memo field to contact records.
        /// </summary>
        public void CreateMemoField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Memo;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;             
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }

        /// <summary>
        /// Same as CreateMemoField, except the field belongs to company records.
        /// </summary>
        public void CreateCompMemoField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Memo;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Company, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }
        /// <summary>
        /// Adds a contact text field like CreateCharField, and also sets IsPrimary to true on the
        /// descriptor.
        /// </summary>
        public void CreatePriCharField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                // IsPrimary is set only here; the other helpers leave it at the descriptor's
                // default.
                FieldDescriptor.IsPrimary = true;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }
        /// <summary>
        /// Company version of CreateField: a decimal field with the same 13 and 2 precision
        /// attribute.
        /// </summary>
        public void CreateCompField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Decimal;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Company, datatype);
                FieldDescriptor.Index = true;
               
                FieldDescriptor.Add(Act.Framework.Database.FieldProperty.DecimalPrecision, new Act.Framework.Database.DecimalPrecisionAttribute(13, 2));
                FieldDescriptor.ReadOnly = false;
               
                
                
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }

        }
        /// <summary>
        /// Adds a company text field without a MaxLength property.
        /// </summary>
        public void CreateCompCharField(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Company, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
          
        }
        /// <summary>
        /// Company text field with a MaxLength property built from len, passed unchanged.
        /// </summary>
        public void CreateCompCharField(string Name, int len)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Company, datatype);
                FieldDescriptor.Index = true;
                FieldDescriptor.Add(Act.Framework.Database.FieldProperty.MaxLength, new Act.Framework.Database.LengthAttribute(len));
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }

        /// <summary>
        /// Adds a date field to contact records.
        /// </summary>
        public void CreateFieldDate(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Date;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Contact, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
            
        }

        /// <summary>
        /// Adds a date field to company records.
        /// </summary>
        public void CreateCompFieldDate(string Name)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Date;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Company, datatype);
                FieldDescriptor.Index = true;                
                FieldDescriptor.ReadOnly = false;
                Framework.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
            
        }

        /// <summary>
        /// Adds a text field to opportunity records through the framework passed in as fwk, not
        /// through the Framework field, so the caller chooses the connection and is responsible for
        /// its logon.
        /// </summary>
        public void CreateOppCharField(string Name, ActFramework fwk)
        {
            try
            {
                Act.Framework.Database.FieldDataType datatype = Act.Framework.Database.FieldDataType.Text;
                Act.Framework.Database.FieldDescriptor FieldDescriptor;

                FieldDescriptor = new Act.Framework.Database.FieldDescriptor(Name, Act.Framework.RecordType.Opportunity, datatype);
                // Unlike the other helpers, this one does not set ReadOnly, so the descriptor
                // keeps its default for that property.
                FieldDescriptor.Index = true;
                fwk.AdvancedCalculatedFields.Add(FieldDescriptor);
            }
            catch { }
        }        
    }
}
