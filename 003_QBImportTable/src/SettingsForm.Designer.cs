using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class SettingsForm
    {
        public System.ComponentModel.IContainer components;
        private SimpleButton SaveButton;
        private SimpleButton CloseButton;
        private LabelControl labelControl1;
        private TextEdit textBox1;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn ID;
        private LabelControl labelControl2;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void InitializeComponent()
        {
            SaveButton = new SimpleButton();
            CloseButton = new SimpleButton();
            labelControl1 = new LabelControl();
            textBox1 = new TextEdit();
            dataGridView1 = new DataGridView();
            ID = new DataGridViewTextBoxColumn();
            labelControl2 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize) (textBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (dataGridView1)).BeginInit();
            SuspendLayout();
            // 
            // SaveButton
            // 
            SaveButton.Location = new Point(367, 224);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new Size(75, 23);
            SaveButton.TabIndex = 5;
            SaveButton.Text = "Save";
            SaveButton.Click += SaveSettings_Click;
            // 
            // CloseButton
            // 
            CloseButton.Location = new Point(448, 224);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new Size(75, 23);
            CloseButton.TabIndex = 6;
            CloseButton.Text = "Close";
            CloseButton.Click += CloseButton_Click;
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(11, 15);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(68, 13);
            labelControl1.TabIndex = 7;
            labelControl1.Text = "Website URL :";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(85, 12);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(438, 20);
            textBox1.TabIndex = 8;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.BackgroundColor = SystemColors.Control;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { ID });
            dataGridView1.Location = new Point(11, 68);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.Size = new Size(512, 150);
            dataGridView1.TabIndex = 9;
            dataGridView1.CellContentClick += DataGridView1_CellContentClick;
            // 
            // ID
            // 
            ID.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ID.HeaderText = "ID";
            ID.Name = "ID";
            ID.ReadOnly = true;
            ID.Resizable = DataGridViewTriState.False;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(11, 49);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(80, 13);
            labelControl2.TabIndex = 7;
            labelControl2.Text = "Права пользователей:";
            // 
            // SettingsForm
            // 
            Appearance.BackColor = SystemColors.Control;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(543, 259);
            Controls.Add(dataGridView1);
            Controls.Add(textBox1);
            Controls.Add(labelControl2);
            Controls.Add(labelControl1);
            Controls.Add(CloseButton);
            Controls.Add(SaveButton);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            Load += SettingsForm_Load;
            ((System.ComponentModel.ISupportInitialize) (textBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (dataGridView1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void SaveSettings_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();

                Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
