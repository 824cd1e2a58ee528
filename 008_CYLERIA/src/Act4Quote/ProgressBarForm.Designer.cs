using System;
using System.Drawing;
using System.Windows.Forms;
using Cryptography.Hashing;

namespace Act4Quote
{
	public partial class ProgressBarForm : Form
	{
		private System.ComponentModel.IContainer components;

		private Label messageLabel;

		internal ProgressBarForm progressBarOwner => this;

		internal ProgressBar progressBar;

		private Button cancelButton;

		public ProgressBarForm()
		{
			Bootstrap.Bootstrapper.Warmup();
			InitializeFormBase(this);
			InitializeComponent();
		}

		private void ProgressBarForm_Load(object sender, EventArgs e)
		{
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			progressBar = new ProgressBar();
			messageLabel = new Label();
			cancelButton = new Button();
			SuspendLayout();
			progressBar.Location = new Point(12, 54);
			progressBar.Name = GetResourceString(11128);
			progressBar.Size = new Size(366, 23);
			progressBar.TabIndex = 0;
			messageLabel.AutoSize = true;
			messageLabel.Font = new Font(GetResourceString(7746), 12f);
			messageLabel.Location = new Point(126, 21);
			messageLabel.Name = GetResourceString(8522);
			messageLabel.Size = new Size(137, 20);
			messageLabel.TabIndex = 1;
			messageLabel.Text = GetResourceString(11156);
			cancelButton.Location = new Point(158, 91);
			cancelButton.Name = GetResourceString(10942);
			cancelButton.Size = new Size(75, 23);
			cancelButton.TabIndex = 2;
			cancelButton.Text = GetResourceString(4254);
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += cancelButton_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(391, 125);
			Controls.Add(cancelButton);
			Controls.Add(messageLabel);
			Controls.Add(progressBar);
			MaximizeBox = false;
			MaximumSize = new Size(407, 164);
			MinimizeBox = false;
			MinimumSize = new Size(407, 164);
			Name = GetResourceString(11196);
			Text = GetResourceString(11230);
			Load += ProgressBarForm_Load;
			ResumeLayout(false);
			PerformLayout();
		}

		internal static string GetResourceString(int id)
		{
			return (string)(object)CryptoHelper.DecryptString(id);
		}
	}
}
