/*
 * Shows a modal dialog that edits the PermissionItem passed to the constructor. On Load, the two
 * radio-style check boxes and a two-entry checklist are filled from that item. OK writes the
 * choice and the checked entries back into the same object and then sets DialogResult. Both radios
 * share one group and both call CheckAll, which enables the checklist only when "all" is off.
 * Control names and captions are resolved from numeric ids through IdLookup.
 */
using System;
using DevExpress.XtraEditors;

namespace QBImportTable
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Act.UI;

	/// <summary>
	/// Предоставляет окно настроек разрешений.
	/// </summary>
	public class PermissionSettingsForm : XtraForm
	{
		private ActApplication application = (ActApplication) ActApplication.Instance;

		public System.ComponentModel.IContainer components = null;

		private SimpleButton okButton;

		private SimpleButton cancelButton;

		private CheckEdit allPermissionsCheckEdit;

		private CheckEdit selectedPermissionsCheckEdit;

		private LabelControl captionLabel;

		private CheckedListBoxControl permissionsListBox;

		/// <summary>
		/// Получает или задает разрешения.
		/// </summary>
		/// <value>The permissions.</value>
		public Classes.PermissionItem Permissions { get; private set; }

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="PermissionSettingsForm"/>.
		/// </summary>
		/// <param name="permissions">Разрешения.</param>
		public PermissionSettingsForm(Classes.PermissionItem permissions)
		{
			this.Permissions = permissions;
			this.InitializeComponent();
		}

		/// <summary>
		/// Looks up a text id through IdLookup.Resolver and casts the result to string.
		/// </summary>
		private static string GetLocalizedText(int id)
		{
			return (string)IdLookup.Resolver.Lookup(id);
		}

		private void OnLoad(object sender, EventArgs e)
		{
			try
			{
				this.Init();
			}
			catch (Exception ex)
			{
				// Any failure in Init, such as a null Permissions, shows the message and closes
				// the dialog instead of showing it half-filled.
				MessageBox.Show(ex.Message);
				this.Close();
			}
		}

		private void Init()
		{
			this.allPermissionsCheckEdit.Checked = this.Permissions.AllPermissions;

			// The second radio is set to the opposite of the first so that exactly one is checked;
			// each change fires CheckAll.
			this.selectedPermissionsCheckEdit.Checked = !this.Permissions.AllPermissions;
			{
				// The entry with value 1 starts checked only when the stored list contains 1.
				var item = new DevExpress.XtraEditors.Controls.CheckedListBoxItem
					           {
						           CheckState = this.Permissions.Permissions.Contains(1)
							                        ? CheckState.Checked
							                        : CheckState.Unchecked,
						           Enabled = true,
						           Value = 1,
						           Description = Properties.Resources.HardCopyAccessName
					           };
				this.permissionsListBox.Items.Add(item);
			}

			{
				var item = new DevExpress.XtraEditors.Controls.CheckedListBoxItem
					           {
						           CheckState = this.Permissions.Permissions.Contains(2)
							                        ? CheckState.Checked
							                        : CheckState.Unchecked,
						           Enabled = true,
						           Value = 2,
						           Description = Properties.Resources.JetAccessName
					           };

				this.permissionsListBox.Items.Add(item);
			}
		}

		private void OnOkClick(object sender, System.EventArgs e)
		{
			this.Permissions.AllPermissions = this.allPermissionsCheckEdit.Checked;
			// The old list is replaced even when "all" is chosen, so earlier selections are
			// dropped.
			this.Permissions.Permissions = new List<int>();
            
			for (int i = 0; i < this.permissionsListBox.Items.Count; i++)
			{
				var item = (DevExpress.XtraEditors.Controls.CheckedListBoxItem)this.permissionsListBox.Items[i];
				var isChecked = item.CheckState == CheckState.Checked;

				if (isChecked)
				{
					// Stores the position plus one, not item.Value; for example, checking only the
					// second entry stores 2.
					this.Permissions.Permissions.Add(i + 1);
                }
            }

			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			// Closing without setting DialogResult leaves Permissions untouched.
			this.Close();
		}

		private void CheckAll(object sender, EventArgs e)
		{
			this.permissionsListBox.Enabled = !this.allPermissionsCheckEdit.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Called once from the constructor. The list starts disabled with "all" checked until Init
		/// applies the stored values.
		/// </summary>
		public void InitializeComponent()
		{
			this.okButton = new SimpleButton();
			this.cancelButton = new SimpleButton();
			this.allPermissionsCheckEdit = new CheckEdit();
			this.selectedPermissionsCheckEdit = new CheckEdit();
			this.captionLabel = new LabelControl();
			this.permissionsListBox = new CheckedListBoxControl();
			((System.ComponentModel.ISupportInitialize)this.allPermissionsCheckEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.selectedPermissionsCheckEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.permissionsListBox).BeginInit();
			this.SuspendLayout();

			this.okButton.Location = new Point(195, 353);
			this.okButton.Name = GetLocalizedText(2402);
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = GetLocalizedText(3740);
			this.okButton.Click += new EventHandler(this.OnOkClick);

			this.cancelButton.Location = new Point(276, 353);
			this.cancelButton.Name = GetLocalizedText(2432);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = GetLocalizedText(3754);
			this.cancelButton.Click += new EventHandler(this.OnCancelClick);

			this.allPermissionsCheckEdit.EditValue = true;
			this.allPermissionsCheckEdit.Location = new Point(12, 31);
			this.allPermissionsCheckEdit.Name = GetLocalizedText(3772);
			this.allPermissionsCheckEdit.Properties.Caption = GetLocalizedText(3800);
			this.allPermissionsCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.allPermissionsCheckEdit.Properties.RadioGroupIndex = 0;
			this.allPermissionsCheckEdit.Size = new Size(136, 20);
			this.allPermissionsCheckEdit.TabIndex = 7;
			this.allPermissionsCheckEdit.CheckedChanged += new EventHandler(this.CheckAll);

			this.selectedPermissionsCheckEdit.Location = new Point(12, 57);
			this.selectedPermissionsCheckEdit.Name = GetLocalizedText(3826);
			this.selectedPermissionsCheckEdit.Properties.Caption = GetLocalizedText(3846);
			this.selectedPermissionsCheckEdit.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.selectedPermissionsCheckEdit.Properties.RadioGroupIndex = 0;
			this.selectedPermissionsCheckEdit.Size = new Size(136, 20);
			this.selectedPermissionsCheckEdit.TabIndex = 7;
			this.selectedPermissionsCheckEdit.TabStop = false;
			this.selectedPermissionsCheckEdit.CheckedChanged += new EventHandler(this.CheckAll);

			this.captionLabel.Location = new Point(12, 12);
			this.captionLabel.Name = GetLocalizedText(2356);
			this.captionLabel.Size = new Size(273, 13);
			this.captionLabel.TabIndex = 8;
			this.captionLabel.Text = GetLocalizedText(3862);

			this.permissionsListBox.Enabled = false;
			this.permissionsListBox.Location = new Point(12, 83);
			this.permissionsListBox.Name = GetLocalizedText(3984);
			this.permissionsListBox.Size = new Size(339, 264);
			this.permissionsListBox.TabIndex = 9;

			this.Appearance.BackColor = SystemColors.Control;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(365, 388);
			this.Controls.Add(this.permissionsListBox);
			this.Controls.Add(this.captionLabel);
			this.Controls.Add(this.selectedPermissionsCheckEdit);
			this.Controls.Add(this.allPermissionsCheckEdit);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.Name = GetLocalizedText(4014);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = GetLocalizedText(4062);
			this.Load += new EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)this.allPermissionsCheckEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.selectedPermissionsCheckEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.permissionsListBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
