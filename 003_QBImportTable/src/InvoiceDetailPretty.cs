/*
 * Shows one Policy custom sub-entity record as a read-only invoice detail form, with header
 * labels, totals, notes and a grid of line items. The constructor first builds the grid columns
 * from string-table names, then reveals each optional custom column whose picklist description is
 * non-empty. It then reads every header field by display name, using CustomEntityFieldName to map
 * that display name to the field's internal name. Line items are stored as parallel multi-line
 * text fields. The constructor counts the lines in one of those fields and peels one line off each
 * field per grid row with TakeLine. Each read sits in its own try/catch, so a missing or
 * unparseable field leaves that control's designer text and the rest still loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Act.UI;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.PickLists;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;


namespace QBImportTable
{
    /// <summary>
    /// Every value is filled in once, in the constructor; nothing here writes back to the record.
    /// </summary>
    public class InvoiceDetailPretty : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// CustomEntityFieldName reads both descriptor and actApplication, so the constructor must
        /// assign them before its first field lookup.
        /// </summary>
        public CustomEntityDescriptor descriptor;
        public ActApplication actApplication;
        /// <summary>
        /// Each of these holds the picklist description for one custom column; it stays null when
        /// that column's lookup throws.
        /// </summary>
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;

        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.LabelControl labelControl4;
        public System.Windows.Forms.DataGridView grid_InvoiceDetail;
        public DevExpress.XtraEditors.LabelControl labelControl5;
        public DevExpress.XtraEditors.LabelControl labelControl6;
        public DevExpress.XtraEditors.LabelControl labelControl7;
        public DevExpress.XtraEditors.LabelControl labelControl8;
        public DevExpress.XtraEditors.LabelControl txt_InvoiceNumber;
        public DevExpress.XtraEditors.LabelControl txt_PO;
        public DevExpress.XtraEditors.LabelControl txt_InvoiceDate;
        public DevExpress.XtraEditors.LabelControl txt_DueDate;
        public DevExpress.XtraEditors.LabelControl txt_Terms;
        public DevExpress.XtraEditors.LabelControl txt_SalesTax;
        public DevExpress.XtraEditors.LabelControl txt_InvoiceTotal;
        public DevExpress.XtraEditors.LabelControl txt_BalRemain;
        public DevExpress.XtraEditors.LabelControl lbl_Memo;
        public DevExpress.XtraEditors.LabelControl labelControl10;
        public DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.LabelControl labelControl11;
        public DevExpress.XtraEditors.LabelControl lbl_ShipDate;
        public DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.MemoEdit memo_Notes;
        private DevExpress.XtraEditors.MemoEdit memo_EdiBy;

        /// <summary>
        /// InitializeComponent runs first because every later step writes into the grid and label
        /// controls it creates.
        /// </summary>
        public InvoiceDetailPretty(ActApplication app, CustomEntityDescriptor des, Policy Invoice)
        {
            InitializeComponent();

            descriptor = des;
            actApplication = app;

            // Each localized name serves as both the column's Name and its header, so the same
            // string is used later to index the column.
            string column1Name = GetLocalizedString(39906);
            string column2Name = GetLocalizedString(28844);
            string column3Name = GetLocalizedString(39856);
            string column4Name = GetLocalizedString(14160);
            // Unlike the other column names, this one is a literal rather than a string-table
            // entry.
            string amountColumnName = "Amount";
            string column6Name = GetLocalizedString(39866);
            string custom1Column = GetLocalizedString(39970);
            string custom2Column = GetLocalizedString(39988);
            string custom3Column = GetLocalizedString(40006);
            string custom4Column = GetLocalizedString(40024);
            string custom5Column = GetLocalizedString(40042);
            string decimalTypeName = GetLocalizedString(39932);
            string decimalFormat = GetLocalizedString(39964);

            // The order of these Add calls fixes the column indexes that the row array at the
            // bottom fills. Columns 0–4 come first, then column6Name at index 5, then the five
            // custom columns at 6–10.
            grid_InvoiceDetail.Columns.Add(column1Name, column1Name);
            grid_InvoiceDetail.Columns.Add(column2Name, column2Name);
            grid_InvoiceDetail.Columns.Add(column3Name, column3Name);
            grid_InvoiceDetail.Columns.Add(column4Name, column4Name);
            // The value type comes from a type name held in the string table rather than a typeof
            // expression.
            grid_InvoiceDetail.Columns[column4Name].ValueType = Type.GetType(decimalTypeName);
            grid_InvoiceDetail.Columns[column4Name].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid_InvoiceDetail.Columns.Add(amountColumnName, amountColumnName);
            grid_InvoiceDetail.Columns[amountColumnName].ValueType = Type.GetType(decimalTypeName);
            grid_InvoiceDetail.Columns[amountColumnName].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid_InvoiceDetail.Columns.Add(column6Name, column6Name);
            // Only the amount column and column4Name get the numeric format and right alignment;
            // the other columns show their text as is.
            grid_InvoiceDetail.Columns[amountColumnName].DefaultCellStyle.Format = decimalFormat;
            grid_InvoiceDetail.Columns[column4Name].DefaultCellStyle.Format = decimalFormat;
            // Columns 0 and 1 get fixed widths and wrapping, which works together with the
            // designer's AllCells row auto-sizing so long text grows the row height.
            grid_InvoiceDetail.Columns[column2Name].Width = 260;
            grid_InvoiceDetail.Columns[column1Name].Width = 120;
            grid_InvoiceDetail.Columns[column2Name].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            grid_InvoiceDetail.Columns[column1Name].DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            // The custom columns start hidden, and each is shown only when its picklist entry
            // below has a non-empty description.
            grid_InvoiceDetail.Columns.Add(custom1Column, custom1Column);
            grid_InvoiceDetail.Columns.Add(custom2Column, custom2Column);
            grid_InvoiceDetail.Columns.Add(custom3Column, custom3Column);
            grid_InvoiceDetail.Columns.Add(custom4Column, custom4Column);
            grid_InvoiceDetail.Columns.Add(custom5Column, custom5Column);
            grid_InvoiceDetail.Columns[custom1Column].Visible = false;
            grid_InvoiceDetail.Columns[custom2Column].Visible = false;
            grid_InvoiceDetail.Columns[custom3Column].Visible = false;
            grid_InvoiceDetail.Columns[custom4Column].Visible = false;
            grid_InvoiceDetail.Columns[custom5Column].Visible = false;


            try
            {
                // If fetching the picklist fails, the outer catch leaves all five custom columns
                // hidden.
                PickList pickList = actApplication.ActFramework.PickLists.GetPickList(GetLocalizedString(40060));

                // Each column has its own try, so an exception in one item's lookup leaves only
                // that column hidden and the others are still checked.
                try
                {
                    Custom1Name = pickList.Items.FindByValue(custom1Column).Description;


                    // An empty description keeps the column hidden with its localized header.
                    if (Custom1Name != "")
                    {
                        grid_InvoiceDetail.Columns[custom1Column].HeaderText = Custom1Name;
                        grid_InvoiceDetail.Columns[custom1Column].Visible = true;

                    }

                }
                catch { }

                try
                {
                    Custom2Name = pickList.Items.FindByValue(custom2Column).Description;


                    if (Custom2Name != "")
                    {
                        grid_InvoiceDetail.Columns[custom2Column].HeaderText = Custom2Name;
                        grid_InvoiceDetail.Columns[custom2Column].Visible = true;

                    }

                }
                catch { }


                try
                {
                    Custom3Name = pickList.Items.FindByValue(custom3Column).Description;


                    if (Custom3Name != "")
                    {
                        grid_InvoiceDetail.Columns[custom3Column].HeaderText = Custom3Name;
                        grid_InvoiceDetail.Columns[custom3Column].Visible = true;

                    }

                }
                catch { }


                try
                {
                    Custom4Name = pickList.Items.FindByValue(custom4Column).Description;


                    if (Custom4Name != "")
                    {
                        grid_InvoiceDetail.Columns[custom4Column].HeaderText = Custom4Name;
                        grid_InvoiceDetail.Columns[custom4Column].Visible = true;

                    }

                }
                catch { }


                try
                {
                    Custom5Name = pickList.Items.FindByValue(custom5Column).Description;


                    if (Custom5Name != "")
                    {
                        grid_InvoiceDetail.Columns[custom5Column].HeaderText = Custom5Name;
                        grid_InvoiceDetail.Columns[custom5Column].Visible = true;

                    }

                }
                catch { }
            }
            catch
            { }


            // Each header field block looks up the internal field name by display name, reads the
            // value as text and writes it to one control. A failure leaves that control with its
            // designer text, which is "text" for some labels and empty for the others.
            string ShipDate;
            try
            {
                ShipDate = Invoice.CustomEntityFields[CustomEntityFieldName("Shipping Date"), true].ToString(); //shipdate
                // Convert.ToDateTime parses with the current culture, and only the date part is
                // shown, in the short date pattern.
                DateTime ShipDateTime = System.Convert.ToDateTime(ShipDate);
                lbl_ShipDate.Text = ShipDateTime.Date.ToShortDateString();

            }
            catch
            { }

            try
            {
                string DueDate = Invoice.CustomEntityFields[CustomEntityFieldName("Due Date"), true].ToString(); //due date
                txt_DueDate.Text = System.Convert.ToDateTime(DueDate).Date.ToShortDateString();

            }
            catch
            { }


            try
            {
                string InvoiceNo = Invoice.CustomEntityFields[CustomEntityFieldName("Document"), true].ToString(); //invoice no
                txt_InvoiceNumber.Text = InvoiceNo;

            }
            catch
            { }



            try
            {
                string Terms = Invoice.CustomEntityFields[CustomEntityFieldName("Document Type"), true].ToString(); //terms
                txt_Terms.Text = Terms;

            }
            catch
            { }



            try
            {
                string InvoiceDate = Invoice.CustomEntityFields[CustomEntityFieldName("Transaction Date"), true].ToString(); //invoice date
                txt_InvoiceDate.Text = System.Convert.ToDateTime(InvoiceDate).Date.ToShortDateString();

            }
            catch
            { }


            try
            {
                string PO = Invoice.CustomEntityFields[CustomEntityFieldName("Member"), true].ToString(); //invoice po
                txt_PO.Text = PO;

            }
            catch
            { }



            try
            {
                string Shipping = Invoice.CustomEntityFields[CustomEntityFieldName("Shipping"), true].ToString();
                // The window title becomes the Shipping value, then a string-table separator, then
                // the designer title.
                this.Text = Shipping + GetLocalizedString(1034) + this.Text;

            }
            catch
            { }

            try
            {
                // The raw value is written before formatting, so if ToDecimal throws, the label
                // still shows the unformatted text. For example, "1234.5" becomes "$1,234.50" with
                // the current culture's group and decimal separators.
                string BalRemain = Invoice.CustomEntityFields[CustomEntityFieldName("Amount Due"), true].ToString(); //balance remain
                txt_BalRemain.Text = BalRemain;
                txt_BalRemain.Text = string.Format("${0:##,###,###,##0.00}", System.Convert.ToDecimal(BalRemain));

            }
            catch
            { }


            try
            {
                string InvoiceTotal = Invoice.CustomEntityFields[CustomEntityFieldName("Amount"), true].ToString(); //invoice total
                // If the read or the conversion fails, the label keeps its designer placeholder.
                txt_InvoiceTotal.Text = string.Format("${0:##,###,###,##0.00}", System.Convert.ToDecimal(InvoiceTotal));

            }
            catch
            { }

            try
            {
                string SalesTax = Invoice.CustomEntityFields[CustomEntityFieldName("Sales Tax"), true].ToString(); //sales tax
                txt_SalesTax.Text = string.Format("${0:##,###,###,##0.00}", System.Convert.ToDecimal(SalesTax));

            }
            catch
            { }


            try
            {
                string Memo = Invoice.CustomEntityFields[CustomEntityFieldName("Memo"), true].ToString(); //memo
                lbl_Memo.Text = Memo;

            }
            catch
            { }

            try
            {
                string TransactionLoc = Invoice.CustomEntityFields[CustomEntityFieldName("Transaction Location"), true].ToString(); //transaction location
                memo_Notes.Text = TransactionLoc;

            }
            catch
            { }

            try
            {
                string LastEditedBy = Invoice.CustomEntityFields[CustomEntityFieldName("Last Edited By"), true].ToString(); //last edited by
                memo_EdiBy.Text = LastEditedBy;

            }
            catch
            { }


            // line items are kept as multi-line text, one line per invoice line
            string custom1Text = "";
            string custom2Text = "";
            string custom3Text = "";
            string custom4Text = "";
            string custom5Text = "";
            // column2Text also sets how many grid rows are built.
            string column2Text = "";

            try
            {
                custom1Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15120)), true].ToString();
            }
            catch
            { }
            try
            {
                custom2Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15212)), true].ToString();
            }
            catch
            { }
            try
            {
                custom3Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15304)), true].ToString();
            }
            catch
            { }
            try
            {
                custom4Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15396)), true].ToString();
            }
            catch
            { }
            try
            {
                custom5Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15488)), true].ToString();
            }
            catch
            { }
            try
            {
                column2Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15584)), true].ToString();
            }
            catch
            { }

            string column1Text = "";
            try
            {
                column1Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15684)), true].ToString();
            }
            catch
            { }

            string column3Text = "";
            try
            {
                column3Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15850)), true].ToString();
            }
            catch
            { }

            string amountText = "";
            try
            {
                amountText = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15032)), true].ToString();
            }
            catch
            { }

            string column4Text = "";
            try
            {
                column4Text = Invoice.CustomEntityFields[CustomEntityFieldName(GetLocalizedString(15774)), true].ToString();
            }
            catch
            { }


            // The row count is the number of '\n' characters in column2Text. For example,
            // "A\r\nB\r\n" contains two, so two rows are built.
            int lineCount = 0;
            int i;

            for (i = 0; i < column2Text.Length; i++)
            {
                if (column2Text[i] == '\n')
                {
                    lineCount++;
                }
            }

            for (i = 0; i < lineCount; i++)
            {
                // The array has eleven slots to match the eleven columns. Slot 5 is never
                // assigned, so the column6Name cell stays empty.
                object[] r = new object[11];

                // Each call strips the first line from its text, so on the next pass every field
                // yields its next line. The fields stay aligned only by position.
                r[1] = TakeLine(ref column2Text);
                r[0] = TakeLine(ref column1Text);
                r[2] = TakeLine(ref column3Text);
                r[3] = TakeLine(ref column4Text);
                r[4] = TakeLine(ref amountText);
                r[6] = TakeLine(ref custom1Text);
                r[7] = TakeLine(ref custom2Text);
                r[8] = TakeLine(ref custom3Text);
                r[9] = TakeLine(ref custom4Text);
                r[10] = TakeLine(ref custom5Text);

                try
                {
                    // A row that fails to add is skipped, and the loop goes on with the next line.
                    grid_InvoiceDetail.Rows.Add(r);

                }
                catch
                { }
            }

        }


        /// <summary>
        /// Returns the text before the first Environment.NewLine and leaves value holding the text
        /// after it. For example, on Windows "A\r\nB\r\n" returns "A" and leaves "B\r\n". When
        /// value has no line break, IndexOf gives -1 and Substring throws. The catch then returns
        /// value unchanged, so later calls keep returning the same remainder.
        /// </summary>
        private static string TakeLine(ref string value)
        {
            try
            {
                string text = value;
                int x = text.IndexOf(Environment.NewLine);
                string line = text.Substring(0, x);
                // The length argument equals everything after the separator, so this keeps the
                // whole tail.
                value = text.Substring(x + Environment.NewLine.Length, text.Length - x - Environment.NewLine.Length);
                return line.Replace(Environment.NewLine, "");
            }
            catch
            {
                return value;
            }
        }


        /// <summary>
        /// A DataGridView selects a cell when first shown; clearing the selection on Load means no
        /// row appears highlighted.
        /// </summary>
        public void InvoiceDetailPretty_Load(object sender, EventArgs e)
        {
            grid_InvoiceDetail.ClearSelection();
        }

        public void grid_InvoiceDetail_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void memo_Notes_EditValueChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Looks for the first field descriptor whose DisplayName equals the argument and returns
        /// its internal Name. The match is an exact, case-sensitive string comparison. It returns
        /// null when no field matches. The sub-entity manager and descriptor list are fetched again
        /// on every call, once per field read in the constructor.
        /// </summary>
        public string CustomEntityFieldName(string DisplayName)
        {
            CustomEntityDescriptor tCustomEntityDescriptor;

            tCustomEntityDescriptor = descriptor;
            CustomSubEntityManager<Policy> tCustomEntityManager;
            tCustomEntityManager = actApplication.ActFramework.CustomEntities.GetSubEntityManager<Policy>(tCustomEntityDescriptor);

            CustomEntityFieldDescriptor[] fieldDescriptors = tCustomEntityManager.GetCustomEntityFieldDescriptors();

            int x;
            string returnValue;

            returnValue = null;

            for (x = 0; x < fieldDescriptors.Length; x++)
            {
                if (fieldDescriptors[x].DisplayName == DisplayName)
                {
                    returnValue = fieldDescriptors[x].Name;
                    break;
                }

            }

            return returnValue;

        }

        /// <summary>
        /// components is only disposed when Dispose is called explicitly, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is anchored on all four sides, so it grows with the form. The totals labels are
        /// anchored bottom-right and the notes boxes bottom-left, so they follow the form's edges.
        /// The grid allows no user-added or deleted rows and selects one full row at a time. The
        /// two memo boxes are read-only and borderless, and the layout is suspended while controls
        /// are added, then applied once at the end.
        /// </summary>
        public void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Terms = new DevExpress.XtraEditors.LabelControl();
            this.grid_InvoiceDetail = new System.Windows.Forms.DataGridView();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txt_SalesTax = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txt_InvoiceNumber = new DevExpress.XtraEditors.LabelControl();
            this.txt_PO = new DevExpress.XtraEditors.LabelControl();
            this.txt_InvoiceDate = new DevExpress.XtraEditors.LabelControl();
            this.txt_DueDate = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txt_InvoiceTotal = new DevExpress.XtraEditors.LabelControl();
            this.memo_EdiBy = new DevExpress.XtraEditors.MemoEdit();
            this.txt_BalRemain = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Memo = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.memo_Notes = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ShipDate = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grid_InvoiceDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_Notes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_EdiBy.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(157, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(65, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Invoice No: #";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(10, 12);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(50, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "#Document";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(175, 31);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(49, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = GetLocalizedString(3430);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(322, 12);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(33, 13);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Terms";
            // 
            // txt_Terms
            // 
            this.txt_Terms.Location = new System.Drawing.Point(357, 12);
            this.txt_Terms.Name = "txt_Terms";
            this.txt_Terms.Size = new System.Drawing.Size(6, 13);
            this.txt_Terms.TabIndex = 21;
            this.txt_Terms.Text = "text";
            // 
            // grid_InvoiceDetail
            // 
            this.grid_InvoiceDetail.AllowUserToAddRows = false;
            this.grid_InvoiceDetail.AllowUserToDeleteRows = false;
            this.grid_InvoiceDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid_InvoiceDetail.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grid_InvoiceDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_InvoiceDetail.Location = new System.Drawing.Point(10, 57);
            this.grid_InvoiceDetail.MultiSelect = false;
            this.grid_InvoiceDetail.Name = "grid_InvoiceDetail";
            this.grid_InvoiceDetail.RowHeadersVisible = false;
            this.grid_InvoiceDetail.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.grid_InvoiceDetail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_InvoiceDetail.ShowCellErrors = false;
            this.grid_InvoiceDetail.ShowCellToolTips = false;
            this.grid_InvoiceDetail.ShowEditingIcon = false;
            this.grid_InvoiceDetail.ShowRowErrors = false;
            this.grid_InvoiceDetail.Size = new System.Drawing.Size(816, 336);
            this.grid_InvoiceDetail.TabIndex = 8;
            this.grid_InvoiceDetail.CellContentClick += new DataGridViewCellEventHandler(grid_InvoiceDetail_CellContentClick);
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl5.Location = new System.Drawing.Point(661, 424);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(50, 13);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "Sales Tax:";
            // 
            // txt_SalesTax
            // 
            this.txt_SalesTax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_SalesTax.Location = new System.Drawing.Point(717, 424);
            this.txt_SalesTax.Name = "txt_SalesTax";
            this.txt_SalesTax.Size = new System.Drawing.Size(6, 13);
            this.txt_SalesTax.TabIndex = 22;
            this.txt_SalesTax.Text = "text";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl6.Location = new System.Drawing.Point(645, 443);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(66, 13);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "Invoice Total:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(31, 31);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(29, 13);
            this.labelControl7.TabIndex = 13;
            this.labelControl7.Text = "# PO:";
            // 
            // txt_InvoiceNumber
            // 
            this.txt_InvoiceNumber.Location = new System.Drawing.Point(62, 12);
            this.txt_InvoiceNumber.Name = "txt_InvoiceNumber";
            this.txt_InvoiceNumber.Size = new System.Drawing.Size(6, 13);
            this.txt_InvoiceNumber.TabIndex = 17;
            this.txt_InvoiceNumber.Text = "text";
            // 
            // txt_PO
            // 
            this.txt_PO.Location = new System.Drawing.Point(62, 31);
            this.txt_PO.Name = "txt_PO";
            this.txt_PO.Size = new System.Drawing.Size(6, 13);
            this.txt_PO.TabIndex = 18;
            this.txt_PO.Text = "text";
            // 
            // txt_InvoiceDate
            // 
            this.txt_InvoiceDate.Location = new System.Drawing.Point(226, 12);
            this.txt_InvoiceDate.Name = "txt_InvoiceDate";
            this.txt_InvoiceDate.Size = new System.Drawing.Size(0, 13);
            this.txt_InvoiceDate.TabIndex = 19;
            // 
            // txt_DueDate
            // 
            this.txt_DueDate.Location = new System.Drawing.Point(226, 31);
            this.txt_DueDate.Name = "txt_DueDate";
            this.txt_DueDate.Size = new System.Drawing.Size(0, 13);
            this.txt_DueDate.TabIndex = 20;
            // 
            // labelControl8
            // 
            this.labelControl8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl8.Location = new System.Drawing.Point(618, 462);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(93, 13);
            this.labelControl8.TabIndex = 15;
            this.labelControl8.Text = "Balance Remaining:";
            // 
            // txt_InvoiceTotal
            // 
            this.txt_InvoiceTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_InvoiceTotal.Location = new System.Drawing.Point(717, 443);
            this.txt_InvoiceTotal.Name = "txt_InvoiceTotal";
            this.txt_InvoiceTotal.Size = new System.Drawing.Size(6, 13);
            this.txt_InvoiceTotal.TabIndex = 23;
            this.txt_InvoiceTotal.Text = "text";
            // 
            // memo_EdiBy
            // 
            this.memo_EdiBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.memo_EdiBy.Location = new System.Drawing.Point(340, 398);
            this.memo_EdiBy.Name = "memo_EdiBy";
            this.memo_EdiBy.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.memo_EdiBy.Properties.ReadOnly = true;
            this.memo_EdiBy.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memo_EdiBy.Size = new System.Drawing.Size(217, 90);
            this.memo_EdiBy.TabIndex = 33;
            // 
            // txt_BalRemain
            // 
            this.txt_BalRemain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_BalRemain.Location = new System.Drawing.Point(717, 462);
            this.txt_BalRemain.Name = "txt_BalRemain";
            this.txt_BalRemain.Size = new System.Drawing.Size(6, 13);
            this.txt_BalRemain.TabIndex = 24;
            this.txt_BalRemain.Text = "text";
            // 
            // lbl_Memo
            // 
            this.lbl_Memo.Location = new System.Drawing.Point(497, 12);
            this.lbl_Memo.Name = "lbl_Memo";
            this.lbl_Memo.Size = new System.Drawing.Size(0, 13);
            this.lbl_Memo.TabIndex = 28;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(462, 12);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(32, 13);
            this.labelControl10.TabIndex = 27;
            this.labelControl10.Text = "Memo:";
            // 
            // labelControl9
            // 
            this.labelControl9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl9.Location = new System.Drawing.Point(12, 401);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(31, 13);
            this.labelControl9.TabIndex = 29;
            this.labelControl9.Text = "Notes:";
            // 
            // memo_Notes
            // 
            this.memo_Notes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.memo_Notes.Location = new System.Drawing.Point(49, 399);
            this.memo_Notes.Name = "memo_Notes";
            this.memo_Notes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.memo_Notes.Properties.ReadOnly = true;
            this.memo_Notes.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memo_Notes.Size = new System.Drawing.Size(217, 90);
            this.memo_Notes.TabIndex = 33;
            this.memo_Notes.EditValueChanged += new EventHandler(memo_Notes_EditValueChanged);
            // 
            // labelControl11
            // 
            this.labelControl11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl11.Location = new System.Drawing.Point(295, 399);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(39, 13);
            this.labelControl11.TabIndex = 30;
            this.labelControl11.Text = "EDI By:";
            // 
            // lbl_ShipDate
            // 
            this.lbl_ShipDate.Location = new System.Drawing.Point(357, 31);
            this.lbl_ShipDate.Name = "lbl_ShipDate";
            this.lbl_ShipDate.Size = new System.Drawing.Size(0, 13);
            this.lbl_ShipDate.TabIndex = 32;
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(305, 31);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(50, 13);
            this.labelControl13.TabIndex = 31;
            this.labelControl13.Text = "Ship Date:";
            // 
            // InvoiceDetailPretty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(838, 492);
            this.Controls.Add(this.memo_EdiBy);
            this.Controls.Add(this.memo_Notes);
            this.Controls.Add(this.lbl_ShipDate);
            this.Controls.Add(this.labelControl13);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.lbl_Memo);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.txt_BalRemain);
            this.Controls.Add(this.txt_InvoiceTotal);
            this.Controls.Add(this.txt_SalesTax);
            this.Controls.Add(this.txt_Terms);
            this.Controls.Add(this.txt_DueDate);
            this.Controls.Add(this.txt_InvoiceDate);
            this.Controls.Add(this.txt_PO);
            this.Controls.Add(this.txt_InvoiceNumber);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.grid_InvoiceDetail);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Name = "InvoiceDetailPretty";
            this.Text = "InformaciÃ³n de Documento";
            this.Load += new System.EventHandler(this.InvoiceDetailPretty_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid_InvoiceDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_Notes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memo_EdiBy.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Looks up an entry in the resource string table by id and casts it to string, which
        /// throws InvalidCastException if the entry is some other type.
        /// </summary>
        internal static string GetLocalizedString(int id)
        {
            return (string)StringResources.StringTable.Lookup(id);
        }
    }
}
