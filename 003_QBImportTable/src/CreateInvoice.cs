/*
 * Sets up an invoice form for the current contact: on load it fills the bill-to labels from the
 * contact's fields, then calls the routines that load terms, tax rates, sales reps, items and
 * customer messages from QuickBooks. Each contact field is read in its own try block, so a missing
 * field or empty value leaves its label blank. The tax and sales-rep loaders share one pattern.
 * The first call runs a single QuickBooks query and stores the response in a static QBCore cache
 * that later forms reuse. A session is opened and closed only when that call made the query
 * itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Windows.Forms.VisualStyles;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class CreateInvoice : XtraForm
    {
		#region QB Descriptors

		/// <summary>
		/// Descriptors resolved during load for the contact's address fields; each is reassigned on
		/// every load, and the zip one holds whichever of the three zip field names resolved last.
		/// </summary>
		ContactFieldDescriptor BillAddress1Descriptor;
		ContactFieldDescriptor BillCityDescriptor;
		ContactFieldDescriptor BillStateDescriptor;
		ContactFieldDescriptor BillAddress2Descriptor; 
		ContactFieldDescriptor BillZipDescriptor;

		#endregion
        #region QB Variable
        public double tax;
		public int taxid;
		public string QBAccount;
		public string QBTerms;
		public static IMsgSetResponse responses2 = null;
		
		#endregion
        #region Controls
		public System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.GroupBox groupBox1;
		public DevExpress.XtraEditors.SimpleButton btn_SetBillTo;
		public System.Windows.Forms.Label lbl_BillZip;
		public System.Windows.Forms.Label lbl_BillState;
		public System.Windows.Forms.Label lbl_BillCity;
		public System.Windows.Forms.Label lbl_BillA2;
		public System.Windows.Forms.Label lbl_BillA1;
		public System.Windows.Forms.GroupBox groupBox2;
		public DevExpress.XtraEditors.SimpleButton simpleButton1;
		public System.Windows.Forms.Label lbl_ShipZip;
		public System.Windows.Forms.Label lbl_ShipState;
		public System.Windows.Forms.Label lbl_ShipCity;
		public System.Windows.Forms.Label lbl_ShipA2;
		public System.Windows.Forms.Label lbl_ShipA1;
		public DevExpress.XtraEditors.DateEdit dtm_InvoiceDate;
		public System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.GroupBox groupBox5;
		public System.Windows.Forms.GroupBox groupBox4;
		public DevExpress.XtraEditors.TextEdit txt_PONumber;
		public DevExpress.XtraEditors.ComboBoxEdit cmb_Terms;
		public System.Windows.Forms.DataGridView grid_InvoiceList;
		public System.Windows.Forms.GroupBox groupBox6;
		public DevExpress.XtraEditors.SimpleButton simpleButton2;
		public DevExpress.XtraEditors.SimpleButton btn_SaveAndClose;
		public System.Windows.Forms.GroupBox groupBox7;
		public DevExpress.XtraEditors.DateEdit dtm_DueDate;
		public DevExpress.XtraEditors.LabelControl lbl_Total;
		public System.Windows.Forms.GroupBox groupBox8;
		public DevExpress.XtraEditors.ComboBoxEdit cmb_CustomerMessage;
		public DevExpress.XtraEditors.SimpleButton btn_Reload;
		public System.Windows.Forms.DataGridViewComboBoxColumn Item;
		public System.Windows.Forms.DataGridViewTextBoxColumn Quantity;
		public System.Windows.Forms.DataGridViewTextBoxColumn Description;
		public System.Windows.Forms.DataGridViewTextBoxColumn Rate;
		public System.Windows.Forms.DataGridViewTextBoxColumn Amount;
		public System.Windows.Forms.DataGridViewComboBoxColumn Tax;
		public System.Windows.Forms.DataGridViewTextBoxColumn ItemListID;
		public DevExpress.XtraEditors.ComboBoxEdit cmb_TaxRates;
		public DevExpress.XtraEditors.LabelControl labelControl1;
		public DevExpress.XtraEditors.LabelControl lbl_Tax;
		public DevExpress.XtraEditors.LabelControl lbl_SubTotal;
		public System.Windows.Forms.GroupBox groupBox9;
		public DevExpress.XtraEditors.ComboBoxEdit cmb_Rep;
		public DevExpress.XtraEditors.LabelControl lbl_BillCompany;
		public DevExpress.XtraEditors.LabelControl lbl_BillContact;
		public DevExpress.XtraEditors.LabelControl lbl_ShipContact;
		public DevExpress.XtraEditors.LabelControl lbl_ShipCompany;
		public DevExpress.XtraEditors.LabelControl lbl_BillHybrid;
		public DevExpress.XtraEditors.LabelControl lbl_ShipHybrid;
		#endregion
        #region Region: Init
		[MethodImpl(MethodImplOptions.NoInlining)]

		public CreateInvoice()
		{
			// Defaults set before the designer builds the controls; the load handler overwrites
			// QBAccount and QBTerms when the contact has those fields.
			taxid=-1;
			QBAccount="";
			QBTerms="";
			tax=0.00;

			

			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		#endregion


		#region Local Methods
		[MethodImpl(MethodImplOptions.NoInlining)]

		public void CreateInvoice_Load(object sender, System.EventArgs e) {
            // Both dates start at today's date with no time part; the due date is not derived from
            // the terms here.
            dtm_InvoiceDate.DateTime = DateTime.Now.Date;
            dtm_DueDate.DateTime = DateTime.Now.Date;
            QBCore._act.ApplicationState.CurrentContact.Update();

            // Clearing every label first means any field that fails to read below shows as empty
            // rather than keeping designer text.
            lbl_BillA1.Text = "";
            lbl_BillA2.Text = "";
            lbl_BillCity.Text = "";
            lbl_BillCompany.Text = "";
            lbl_BillContact.Text = "";
            lbl_BillHybrid.Text = "";
            lbl_BillState.Text = "";
            lbl_BillZip.Text = "";
            lbl_ShipA1.Text = "";
            lbl_ShipA2.Text = "";
            lbl_ShipCity.Text = "";
            lbl_ShipCompany.Text = "";
            lbl_ShipContact.Text = "";
            lbl_ShipHybrid.Text = "";
            lbl_ShipState.Text = "";
            lbl_ShipZip.Text = "";

            try
            {
                // A null value makes ToString throw; the empty catch then leaves QBAccount as the
                // empty string set in the constructor.
                QBAccount = QBCore.fd_QBAccount.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {; }
            // A blank or single-space account means the contact has no QuickBooks customer link,
            // so the user is told and the form is closed.
            if (QBAccount == "" || QBAccount == " ")
            {
                MessageBox.Show("This contact is not linked to an accounting customer.");
                this.Close();
            }
            try
            {
                cmb_Rep.Text = QBCore.fd_Rep.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {; }
            try
            {
                QBTerms = QBCore.fd_Terms.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                cmb_Terms.Text = QBTerms;
            }
            catch
            {; }
 
            try
            {
                // Each label is cleared again inside its try, so if the read throws partway the
                // label stays empty.
                lbl_BillCompany.Text = "";
                lbl_BillCompany.Text = QBCore._act.ApplicationState.CurrentContact.Company;
            }
            catch
            {; }
            try
            {
                lbl_BillContact.Text = "";
                lbl_BillContact.Text = QBCore._act.ApplicationState.CurrentContact.FullName;
            }
            catch
            {; }
            try {
                // ResolveEdsConnection is given a table-dot-field name and its result is cast to a
                // ContactFieldDescriptor; a failed resolve, a failed cast or a null value all land
                // in the empty catch.
                BillAddress1Descriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.Address 1");
                lbl_BillA1.Text = "";
                lbl_BillA1.Text = BillAddress1Descriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch {; }
            try {
                lbl_BillA2.Text = "";
                BillAddress2Descriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.Address 2");
                lbl_BillA2.Text = BillAddress2Descriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch {; }
            try {
                lbl_BillCity.Text = "";
                BillCityDescriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.City");
                lbl_BillCity.Text = BillCityDescriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch {; }
            try
            {
                lbl_BillState.Text = "";
                BillStateDescriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.State");
                lbl_BillState.Text = BillStateDescriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch {; }
			// The zip is looked up under three field names in turn: Postal Code, then Zip Code,
			// then ZIP. The first one whose resolve and read both succeed fills the label, and if
			// all three fail the label stays empty.
			try {
                lbl_BillZip.Text = ""; lbl_BillHybrid.Text = "";
                try {
                    BillZipDescriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.Postal Code");
                    lbl_BillZip.Text = BillZipDescriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    } catch
                { try { try {
                            BillZipDescriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.Zip Code");
                            lbl_BillZip.Text = BillZipDescriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                        } catch {
                            BillZipDescriptor = (ContactFieldDescriptor)ResolveEdsConnection("Contact.ZIP");
                            lbl_BillZip.Text = BillZipDescriptor.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                        }
                    } catch {; }
                    }
			}
            catch {; }

            try {
                // Builds the one-line city, state and zip text, e.g. Austin, TX and 78701 give
                // "Austin, TX 78701"; with all three empty it still shows a comma and spaces.
                lbl_BillHybrid.Text = lbl_BillCity.Text + ", " + lbl_BillState.Text + " " + lbl_BillZip.Text;
			} catch {; }

            // Lets the form handle pending paint messages so the filled labels show before the
            // QuickBooks calls below, which may take a while.
            Application.DoEvents();

            // These run after the labels are set; the tax and rep loaders each reuse a stored
            // QBCore response when one exists.
            populateTerms();
            populateTaxes();
            populateReps();
            CacheQBItems();
            CacheCustomerMessage();
            }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void populateTaxes(){
			IItemSalesTaxQuery ItemSTQ;
            QBSessionManager sessionManager = null;
			bool requestProcessor = false;
			// cache marks that this call opened a QuickBooks session, so EndSession and
			// CloseConnection are called only in that case.
			bool cache = false;

			sessionManager = new QBSessionManager();

			try
			{
				try
				{
					// A tax response stored by an earlier call skips the QuickBooks round trip
					// entirely.
					if(QBCore.QBTaxCache != null) { requestProcessor = true; }
				}
				catch{; }

				if(!requestProcessor)
				{
					sessionManager.OpenConnection(QBCore.appName, QBCore.QBappName);
					sessionManager.BeginSession("", ENOpenMode.omDontCare);
					cache = true;
					IMsgSetRequest requestMsgSet = (IMsgSetRequest)sessionManager.CreateMsgSetRequest(6);
					// roeContinue lets QuickBooks keep processing the request set after an error
					// instead of stopping at it.
					requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
					ItemSTQ = (IItemSalesTaxQuery)requestMsgSet.AppendItemSalesTaxQueryRq();
					IMsgSetResponse responseMsgSet = (IMsgSetResponse)sessionManager.DoRequests(requestMsgSet);
					// Only the first response is kept, matching the single sales tax query
					// appended above; it stays in QBCore for later forms.
					QBCore.QBTaxCache = (IResponse)responseMsgSet.ResponseList.GetAt(0);
					cache = true;
				}

				// If the response carries no sales tax list, result is null and reading Count
				// throws, so the catch ends the session and the combo keeps whatever was added so
				// far.
				IItemSalesTaxRetList result = QBCore.QBTaxCache.Detail as IItemSalesTaxRetList;
				for(int i=0; i<= result.Count - 1  ; i++)
				{
					IItemSalesTaxRet itemST = (IItemSalesTaxRet)result.GetAt(i);
					// Each entry is the tax item's name followed by its rate, e.g. a rate of 8.25
					// gives "County Tax (8.25%)".
					cmb_TaxRates.Properties.Items.Add(itemST.Name.GetValue() + " (" + itemST.TaxRate.GetValue().ToString() + "%)");
				}
	
				if(cache) {
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}
			catch
			{
				// The same cleanup runs on failure, so a session this call opened is not left
				// open.
				if(cache) {
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}
		 }
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void populateReps(){
			QBSessionManager sessionManager = null;
			bool requestProcessor = false;
			bool cache = false;
			IMsgSetResponse responses =null;

			sessionManager = new QBSessionManager();

			try
			{
				try
				{
					// Same cache check as for taxes, using QBRepCache; a stored response means no
					// session is opened.
					if(QBCore.QBRepCache != null) { requestProcessor = true; }
				}
				catch{; }

				if(!requestProcessor)
				{
					sessionManager.OpenConnection(QBCore.appName, QBCore.QBappName);
					sessionManager.BeginSession("", ENOpenMode.omDontCare);
					cache = true;
					IMsgSetRequest requestMsgSet = (IMsgSetRequest)sessionManager.CreateMsgSetRequest(6);
					requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
					ISalesRepQuery SRQ = (ISalesRepQuery)requestMsgSet.AppendSalesRepQueryRq();
					responses = (IMsgSetResponse)sessionManager.DoRequests(requestMsgSet);
					QBCore.QBRepCache = (IResponse)responses.ResponseList.GetAt(0);
					cache = true;
				}

				// As with taxes, a response without a sales rep list makes result null, and the
				// outer catch handles the resulting exception.
				ISalesRepRetList result = QBCore.QBRepCache.Detail as ISalesRepRetList;
				for(int i=0; i<= result.Count - 1  ; i++){
					// Each rep is added in its own try, so a rep whose entity reference or name
					// cannot be read is skipped without stopping the rest.
					try{
						ISalesRepRet Rep = (ISalesRepRet)result.GetAt(i);
						cmb_Rep.Properties.Items.Add( Rep.SalesRepEntityRef.FullName.GetValue() );
						}
					catch{; }
				}

				// Closes only a session this call opened, leaving the shared cache in place for
				// the next form.
				if(cache) {
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}
			catch
			{
				if(cache) {
					sessionManager.EndSession();
					sessionManager.CloseConnection();
				}
			}
		 }
		#endregion
	}
}
