/*
 * Shows a modal dialog where the user picks a custom activity type, one of the history types for
 * that activity, a product, a product increment and a rate, and hands those choices back through
 * public properties. Loading fills the activity and product lookups from the Act framework.
 * Picking an activity rebuilds the history lookup, and picking a product copies its price into the
 * rate editor. OK validates and copies the selections into the properties before setting
 * DialogResult, so callers should read them only after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Histories;
using Act.Framework.Opportunities;

using DevExpress.XtraEditors.Controls;

namespace QBImportTable.Forms
{
    /// <summary>
    /// Provides an  form for choosing the QBImporter singular Activity - History - Product after hitting run import button(no selections persist after finishing import).
    /// </summary>
    public class ActivityMapForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Host application instance captured in the constructor; every framework query in the form
        /// goes through it.
        /// </summary>
        private Act.UI.ActApplication m_App;

        /// <summary>
        /// Designer container, disposed in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraEditors.LabelControl lblActivity;
        private DevExpress.XtraEditors.LookUpEdit lkActivity;
        private DevExpress.XtraEditors.LookUpEdit lkHistory;
        private DevExpress.XtraEditors.LabelControl lblHistory;
        private DevExpress.XtraEditors.ComboBoxEdit leProductIncrement;
        private DevExpress.XtraEditors.LabelControl lblIncrement;
        private DevExpress.XtraEditors.LookUpEdit lkProduct;
        private DevExpress.XtraEditors.LabelControl lblProduct;
        private DevExpress.XtraEditors.SpinEdit seRate;
        private DevExpress.XtraEditors.LabelControl lblRate;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// Results for the caller. They are set only by btnOK_Click and keep their defaults when
        /// the dialog is cancelled.
        /// </summary>
        public int ActivityId { get; set; }
        public int HistoryId { get; set; }
        public Guid ProductId { get; set; }
        public decimal Increment { get; set; }
        public decimal Rate { get; set; }

        /// <summary>
        /// Creates a new instance of the ActivityMap form.
        /// </summary>
        public ActivityMapForm()
        {
            this.InitializeComponent();
            // Assigned before Load fires, because the Load handler's lookups depend on it.
            m_App = Act.UI.ActApplication.Instance;
        }
        /// <summary>
        /// Build map objects
        /// </summary>
        private void ActivityMapForm_Load(object sender, EventArgs e)
        {
            // The history lookup is not filled here; it stays empty until an activity is picked
            // and lkActivity_EditValueChanged binds it.
            InitActivityLookup();
            InitProductLookup();
        }
        /// <summary>
        /// Fills Product Lookup
        /// </summary>
        private void InitProductLookup()
        {
            this.lkProduct.Properties.Columns.Clear();
            lkProduct.Properties.Columns.Add(new LookUpColumnInfo("Name", "Name"));

            // An empty sort-criteria array requests no particular ordering.
            var products = this.m_App.ActFramework.Products.GetProducts(new Act.Shared.Collections.SortCriteria[0]);
            List<ProductEx> LookupProducts = new List<ProductEx>();

            // When the framework returns null, the lookup is still bound to an empty list, so
            // btnOK_Click finds no product text and warns.
            if (products != null)
            {
                foreach (Product match in products)
                {
                    ProductEx p = new ProductEx();
                    p.ID = match.ID;
                    p.Name = match.Name;

                    LookupProducts.Add(p);
                }
            }

                this.lkProduct.Properties.DataSource = LookupProducts;
                this.lkProduct.Properties.DisplayMember = "Name";
        }
        /// <summary>
        /// Fills Activity Lookup
        /// </summary>
        private void InitActivityLookup()
        {
            this.lkActivity.Properties.Columns.Clear();

                // Where is deferred, so the IsCustom filter runs when the lookup enumerates its
                // data source rather than at this line.
                var activities = this.m_App.ActFramework.Activities.GetActivityTypes(false).Where(x => x.IsCustom);

                lkActivity.Properties.Columns.Add(new LookUpColumnInfo("Name", "Name"));

                this.lkActivity.Properties.DataSource = activities;
                this.lkActivity.Properties.DisplayMember = "Name";
        }
        /// <summary>
        /// Dynamically builds history lookup based on Activity selection to narrow choices for user.
        /// </summary>
        private void lkActivity_EditValueChanged(object sender, EventArgs e)
        {
            // Returns the bound ActivityType for the current edit value, or null when the
            // selection is cleared, which empties the history choices.
            object row = this.lkActivity.GetSelectedDataRow();

            if (row != null)
            {
                var activity = (ActivityType)row;

                var histories = this.m_App.ActFramework.Histories.GetHistoryTypes(activity, true, false);

                // Clearing first keeps repeated activity changes from stacking duplicate Name
                // columns.
                lkHistory.Properties.Columns.Clear();

                this.lkHistory.Properties.Columns.Add(new LookUpColumnInfo("Name", "Name"));

                this.lkHistory.Properties.DataSource = histories;
                this.lkHistory.Properties.DisplayMember = "Name";
        
            }
            else
                this.lkHistory.Properties.DataSource = null;
        }
        /// <summary>
        /// When product selection changes, update SpinEdit with new product price(if user doesn't otherwise give input)
        /// </summary>
        private void lkProduct_EditValueChanged(object sender, EventArgs e)
        {
            object row = this.lkProduct.GetSelectedDataRow();

            if (row != null)
            {
                // ProductEx holds only ID and Name, so the price is fetched again by name. When no
                // product is found, the rate keeps its previous value.
                var product = this.m_App.ActFramework.Products.GetProductByName(((ProductEx)row).Name);

                if (product != null)
                    seRate.EditValue = product.Price;
            }
        }
        /// <summary>
        /// Assigns local variables based on user selected form values before closing form and running import with these values
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // NullText is empty on all three lookups, so empty Text means nothing has been chosen.
            if (string.IsNullOrEmpty(this.lkActivity.Text))
            {
                System.Windows.Forms.MessageBox.Show("An Activity must be selected", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(this.lkHistory.Text))
            {
                System.Windows.Forms.MessageBox.Show("An History must be selected", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (string.IsNullOrEmpty(this.lkProduct.Text))
            {
                System.Windows.Forms.MessageBox.Show("A Product must be selected", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //assign local vars
            this.ActivityId = ((ActivityType)this.lkActivity.GetSelectedDataRow()).ActivityTypeId;
            // The casts rely on each data source holding ActivityType, HistoryType and ProductEx
            // items, as bound earlier in this form.
            this.HistoryId = ((HistoryType)this.lkHistory.GetSelectedDataRow()).HistoryTypeId;
            this.ProductId = ((ProductEx)this.lkProduct.GetSelectedDataRow()).ID;
            // Parsed from the combo's text, not its item list, so a typed value that is not a
            // number is refused with a warning after the three lookups have passed; the default and listed
            // choices are 15, 30, 45 and 60.
            decimal increment;
            if (!decimal.TryParse(this.leProductIncrement.Text, out increment))
            {
                System.Windows.Forms.MessageBox.Show("The Product Increment must be a number", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Increment = increment;
            // Rate is whatever the spin editor holds now. For example, picking a product priced 50
            // and then typing 45 gives 45, but picking another product afterwards overwrites the
            // typed value with that product's price.
            this.Rate = seRate.Value;

            // On a modal form, setting DialogResult closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Closes the form without running the import
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal dialog this way yields DialogResult.Cancel, and none of the result
            // properties are assigned.
            this.Close();
        }

        /// <summary>
        /// Releases designer components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.lblActivity = new DevExpress.XtraEditors.LabelControl();
            this.lkActivity = new DevExpress.XtraEditors.LookUpEdit();
            this.lkHistory = new DevExpress.XtraEditors.LookUpEdit();
            this.lblHistory = new DevExpress.XtraEditors.LabelControl();
            this.leProductIncrement = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblIncrement = new DevExpress.XtraEditors.LabelControl();
            this.lkProduct = new DevExpress.XtraEditors.LookUpEdit();
            this.lblProduct = new DevExpress.XtraEditors.LabelControl();
            this.seRate = new DevExpress.XtraEditors.SpinEdit();
            this.lblRate = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lkActivity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkHistory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leProductIncrement.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkProduct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seRate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblActivity
            // 
            this.lblActivity.Location = new System.Drawing.Point(12, 15);
            this.lblActivity.Name = "lblActivity";
            this.lblActivity.Size = new System.Drawing.Size(63, 13);
            this.lblActivity.TabIndex = 1;
            this.lblActivity.Text = "Activity";
            // 
            // lkActivity
            // 
            this.lkActivity.Location = new System.Drawing.Point(12, 34);
            this.lkActivity.Name = "lkActivity";
            this.lkActivity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkActivity.Properties.NullText = "";
            this.lkActivity.Size = new System.Drawing.Size(210, 20);
            this.lkActivity.TabIndex = 2;
            this.lkActivity.EditValueChanged += new System.EventHandler(this.lkActivity_EditValueChanged);
            // 
            // lkHistory
            // 
            this.lkHistory.Location = new System.Drawing.Point(12, 90);
            this.lkHistory.Name = "lkHistory";
            this.lkHistory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkHistory.Properties.NullText = "";
            this.lkHistory.Size = new System.Drawing.Size(210, 20);
            this.lkHistory.TabIndex = 4;
            // 
            // lblHistory
            // 
            this.lblHistory.Location = new System.Drawing.Point(12, 71);
            this.lblHistory.Name = "lblHistory";
            this.lblHistory.Size = new System.Drawing.Size(82, 13);
            this.lblHistory.TabIndex = 3;
            this.lblHistory.Text = "History";
            // 
            // leProductIncrement
            // 
            this.leProductIncrement.EditValue = "15";
            this.leProductIncrement.Location = new System.Drawing.Point(12, 145);
            this.leProductIncrement.Name = "leProductIncrement";
            this.leProductIncrement.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.leProductIncrement.Properties.Items.AddRange(new object[] {
            "15",
            "30",
            "45",
            "60"});
            this.leProductIncrement.Size = new System.Drawing.Size(210, 20);
            this.leProductIncrement.TabIndex = 5;
            // 
            // lblIncrement
            // 
            this.lblIncrement.Location = new System.Drawing.Point(12, 126);
            this.lblIncrement.Name = "lblIncrement";
            this.lblIncrement.Size = new System.Drawing.Size(127, 13);
            this.lblIncrement.TabIndex = 6;
            this.lblIncrement.Text = "Product Increment";
            // 
            // lkProduct
            // 
            this.lkProduct.Location = new System.Drawing.Point(12, 204);
            this.lkProduct.Name = "lkProduct";
            this.lkProduct.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lkProduct.Properties.NullText = "";
            this.lkProduct.Size = new System.Drawing.Size(210, 20);
            this.lkProduct.TabIndex = 8;
            this.lkProduct.EditValueChanged += new System.EventHandler(this.lkProduct_EditValueChanged);
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(12, 185);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(99, 13);
            this.lblProduct.TabIndex = 7;
            this.lblProduct.Text = "Product";
            // 
            // seRate
            // 
            this.seRate.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRate.Location = new System.Drawing.Point(12, 262);
            this.seRate.Name = "seRate";
            this.seRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.seRate.Size = new System.Drawing.Size(110, 20);
            this.seRate.TabIndex = 9;
            // 
            // lblRate
            // 
            this.lblRate.Location = new System.Drawing.Point(13, 243);
            this.lblRate.Name = "lblRate";
            this.lblRate.Size = new System.Drawing.Size(57, 13);
            this.lblRate.TabIndex = 10;
            this.lblRate.Text = "Rate";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(66, 322);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(147, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ActivityMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(245, 359);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblRate);
            this.Controls.Add(this.seRate);
            this.Controls.Add(this.lkProduct);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblIncrement);
            this.Controls.Add(this.leProductIncrement);
            this.Controls.Add(this.lkHistory);
            this.Controls.Add(this.lblHistory);
            this.Controls.Add(this.lkActivity);
            this.Controls.Add(this.lblActivity);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityMapForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Activity Map";
            this.Load += new System.EventHandler(this.ActivityMapForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lkActivity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkHistory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leProductIncrement.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lkProduct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seRate.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
