/*
 * Edits a stored URL and per-user permissions held in one ConfigItem. On load the grid is filled
 * with the framework's active users plus a button column, then the config is read, or a new one is
 * made. A row's button opens a permission dialog whose result goes only into the in-memory config;
 * SaveSettings later copies the URL back and saves the whole item.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Users;
using Act.UI;
using DevExpress.XtraEditors;
using QBImportTable.Classes;

namespace QBImportTable
{
    public partial class SettingsForm : XtraForm
    {
        private ActApplication _application = ActApplication.Instance;

        private ConfigItem _configItem;

        public SettingsForm()
        {
            InitializeComponent();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeGrid();

                LoadSettings();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Closing here keeps the form from staying open when grid setup fails before
                // _configItem is ever assigned.
                Close();
            }
        }

        private void LoadSettings()
        {
            var configManager = new ConfigManager();

            _configItem = configManager.LoadConfig();
            // A missing config falls back to an empty item, so URL and permission edits still have
            // an object to write into.
            if (_configItem == null)
                _configItem = new ConfigItem();

            textBox1.Text = _configItem.Url;
        }

        private void InitializeGrid()
        {
            var buttonColumn = new DataGridViewButtonColumn();
            buttonColumn.Name = "PermissionColumn";
            buttonColumn.HeaderText = "Permission";
            buttonColumn.Text = "Set";
            buttonColumn.UseColumnTextForButtonValue = true;

            var users = (User[]) _application.ActFramework.Users.ActiveUsers;

            dataGridView1.DataMember = "ActiveUsers";

            foreach (var user in users)
            {
                // Each user object becomes the first cell's value, which the click handler reads
                // back.
                dataGridView1.Rows.Add(user);
            }

            // Index 1 puts the button column right after the ID column.
            dataGridView1.Columns.Insert(1, buttonColumn);
        }

        private void SaveSettings()
        {
            var configManager = new ConfigManager();

            _configItem.Url = textBox1.Text;

            configManager.SaveConfig(_configItem);
        }

        private void DataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataGrid = (DataGridView) sender;

            // A row index of -1 is the header, so header clicks are skipped.
            if (dataGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                var user = dataGridView1.Rows[e.RowIndex].Cells[0].Value as User;

                var permission = _configItem.GetPermissions(user.ID);

                if (permission == null)
                    permission = new PermissionItem();

                var form = new PermissionSettingsForm(permission);
                try
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // This changes only the in-memory item; Save must still be pressed to
                        // persist it.
                        _configItem.SetPermissions(user.ID, form.Permissions);
                    }
                }
                finally
                {
                    form?.Dispose();
                }
            }
        }
    }
}
