/*
 * A settings dialog keeps mail delivery options in a subkey under HKEY_CURRENT_USER. On load it
 * copies stored values into its check boxes and text boxes, and the Test button writes every field
 * back and closes the form. Registry paths, value names and flag strings all come from
 * GetResourceString, so load and save agree only because they use the same ids. Ticking the
 * authentication box enables the fields that start disabled.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
namespace QBBatchTransactionConfig
{
	public class EmailSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_lbTo;
		private System.Windows.Forms.Label m_lbSite;
		private System.Windows.Forms.Label m_lbSender;
		private System.Windows.Forms.GroupBox m_gbEmailSetup;
		private System.Windows.Forms.Label m_lbServerName;
		private System.Windows.Forms.Label m_lbUsername;
		private System.Windows.Forms.Label m_lbCc;
		private System.Windows.Forms.Label m_lbPassword;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnTest;
		private System.Windows.Forms.TextBox m_tbTo;
		private System.Windows.Forms.TextBox m_tbSite;
		private System.Windows.Forms.TextBox m_tbSender;
		private System.Windows.Forms.TextBox m_tbServerName;
		private System.Windows.Forms.TextBox m_tbUsername;
		private System.Windows.Forms.TextBox m_tbCc;
		private System.Windows.Forms.TextBox m_tbPassword;
		private System.Windows.Forms.CheckBox m_chkUseSSL;
		private System.Windows.Forms.CheckBox m_chkAuthentication;
		private System.Windows.Forms.CheckBox m_chkSSL;
		private System.Windows.Forms.TextBox m_tbPort;
		private System.Windows.Forms.Label m_lbPort;
		private System.Windows.Forms.CheckBox m_chkSSLLogin;
		/// <summary>
		/// Designer container released by Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
			
		public EmailSetup()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)					
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each registry path, value name and stored flag string comes from this id lookup, cast to
		/// string.
		/// </summary>
		private static string GetResourceString(int id)
		{
			return (string)StringResources.Strings.Lookup(id);
		}

		private void InitializeComponent()
		{
			this.m_lbTo = new System.Windows.Forms.Label();
			this.m_lbSite = new System.Windows.Forms.Label();
			this.m_tbTo = new System.Windows.Forms.TextBox();
			this.m_tbSite = new System.Windows.Forms.TextBox();
			this.m_lbSender = new System.Windows.Forms.Label();
			this.m_tbSender = new System.Windows.Forms.TextBox();
			this.m_gbEmailSetup = new System.Windows.Forms.GroupBox();
			this.m_tbPassword = new System.Windows.Forms.TextBox();
			this.m_lbPassword = new System.Windows.Forms.Label();
			this.m_tbCc = new System.Windows.Forms.TextBox();
			this.m_lbCc = new System.Windows.Forms.Label();
			this.m_chkUseSSL = new System.Windows.Forms.CheckBox();
			this.m_tbServerName = new System.Windows.Forms.TextBox();
			this.m_lbServerName = new System.Windows.Forms.Label();
			this.m_lbUsername = new System.Windows.Forms.Label();
			this.m_tbUsername = new System.Windows.Forms.TextBox();
			this.m_btnTest = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_chkAuthentication = new System.Windows.Forms.CheckBox();
			this.m_chkSSL = new System.Windows.Forms.CheckBox();
			this.m_lbPort = new System.Windows.Forms.Label();
			this.m_tbPort = new System.Windows.Forms.TextBox();
			this.m_chkSSLLogin = new System.Windows.Forms.CheckBox();
			this.m_gbEmailSetup.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lbTo
			// 
			this.m_lbTo.Location = new System.Drawing.Point(8, 88);
			this.m_lbTo.Name = "m_lbTo";
			this.m_lbTo.Size = new System.Drawing.Size(32, 16);
			this.m_lbTo.TabIndex = 14;
			this.m_lbTo.Text = "To :";
			// 
			// m_lbSite
			// 
			this.m_lbSite.Location = new System.Drawing.Point(8, 64);
			this.m_lbSite.Name = "m_lbSite";
			this.m_lbSite.Size = new System.Drawing.Size(32, 16);
			this.m_lbSite.TabIndex = 13;
			this.m_lbSite.Text = "Site:";
			// 
			// m_tbTo
			// 
			this.m_tbTo.Enabled = false;
			this.m_tbTo.Location = new System.Drawing.Point(56, 88);
			this.m_tbTo.Name = "m_tbTo";
			this.m_tbTo.Size = new System.Drawing.Size(264, 20);
			this.m_tbTo.TabIndex = 12;
			// 
			// m_tbSite
			// 
			this.m_tbSite.Enabled = false;
			this.m_tbSite.Location = new System.Drawing.Point(56, 64);
			this.m_tbSite.Name = GetResourceString(70);
			this.m_tbSite.Size = new System.Drawing.Size(264, 20);
			this.m_tbSite.TabIndex = 11;
			// 
			// m_lbSender
			// 
			this.m_lbSender.Location = new System.Drawing.Point(8, 112);
			this.m_lbSender.Name = "m_lbSender";
			this.m_lbSender.Size = new System.Drawing.Size(32, 16);
			this.m_lbSender.TabIndex = 16;
			this.m_lbSender.Text = "Name:";
			// 
			// m_tbSender
			// 
			this.m_tbSender.Enabled = false;
			this.m_tbSender.Location = new System.Drawing.Point(56, 112);
			this.m_tbSender.Name = "m_tbCc";
			this.m_tbSender.Size = new System.Drawing.Size(264, 20);
			this.m_tbSender.TabIndex = 15;
			// 
			// m_gbEmailSetup
			// 
			this.m_gbEmailSetup.Controls.AddRange(new System.Windows.Forms.Control[]
			{
					this.m_chkSSLLogin,
					this.m_tbPort,
					this.m_lbPort,
					this.m_tbPassword,
					this.m_lbPassword,
					this.m_tbCc,
					this.m_lbCc,
					this.m_chkUseSSL,
					this.m_tbServerName,
					this.m_lbServerName
			});
			this.m_gbEmailSetup.Location = new System.Drawing.Point(16, 144);
			this.m_gbEmailSetup.Name = "m_gbEmailSetup";
			this.m_gbEmailSetup.Size = new System.Drawing.Size(312, 157);
			this.m_gbEmailSetup.TabIndex = 17;
			this.m_gbEmailSetup.TabStop = false;
			this.m_gbEmailSetup.Text = "Send to";
			// 
			// m_tbPassword
			// 
			this.m_tbPassword.Enabled = false;
			this.m_tbPassword.Location = new System.Drawing.Point(94, 127);
			this.m_tbPassword.Name = "m_tbSenderName";
			this.m_tbPassword.PasswordChar = '*';
			this.m_tbPassword.Size = new System.Drawing.Size(208, 20);
			this.m_tbPassword.TabIndex = 23;
			// 
			// m_lbPassword
			// 
			this.m_lbPassword.Location = new System.Drawing.Point(6, 129);
			this.m_lbPassword.Name = "m_lbPassword";
			this.m_lbPassword.Size = new System.Drawing.Size(88, 16);
			this.m_lbPassword.TabIndex = 24;
			this.m_lbPassword.Text = "Password:";
			// 
			// m_tbCc
			// 
			this.m_tbCc.Enabled = false;
			this.m_tbCc.Location = new System.Drawing.Point(94, 103);
			this.m_tbCc.Name = "m_tbSenderEmail";
			this.m_tbCc.Size = new System.Drawing.Size(208, 20);
			this.m_tbCc.TabIndex = 21;
			// 
			// m_lbCc
			// 
			this.m_lbCc.Location = new System.Drawing.Point(6, 105);
			this.m_lbCc.Name = "m_lbCc";
			this.m_lbCc.Size = new System.Drawing.Size(88, 16);
			this.m_lbCc.TabIndex = 22;
			this.m_lbCc.Text = "CC :";
			// 
			// m_chkUseSSL
			// 
			this.m_chkUseSSL.Enabled = false;
			this.m_chkUseSSL.Location = new System.Drawing.Point(6, 71);
			this.m_chkUseSSL.Name = "m_chkUseSSL";
			this.m_chkUseSSL.Size = new System.Drawing.Size(104, 24);
			this.m_chkUseSSL.TabIndex = 20;
			this.m_chkUseSSL.Text = "Use SSL Login";
			// 
			// m_tbServerName
			// 
			this.m_tbServerName.Enabled = false;
			this.m_tbServerName.Location = new System.Drawing.Point(96, 22);
			this.m_tbServerName.Name = "m_tbServerName";
			this.m_tbServerName.Size = new System.Drawing.Size(208, 20);
			this.m_tbServerName.TabIndex = 18;
			// 
			// m_lbServerName
			// 
			this.m_lbServerName.Location = new System.Drawing.Point(8, 24);
			this.m_lbServerName.Name = "m_lbServerName";
			this.m_lbServerName.Size = new System.Drawing.Size(88, 16);
			this.m_lbServerName.TabIndex = 19;
			this.m_lbServerName.Text = "Email Address:";
			// 
			// m_lbUsername
			// 
			this.m_lbUsername.Location = new System.Drawing.Point(8, 40);
			this.m_lbUsername.Name = "m_lbUsername";
			this.m_lbUsername.Size = new System.Drawing.Size(32, 16);
			this.m_lbUsername.TabIndex = 19;
			this.m_lbUsername.Text = "Username:";
			// 
			// m_tbUsername
			// 
			this.m_tbUsername.Enabled = false;
			this.m_tbUsername.Location = new System.Drawing.Point(56, 40);
			this.m_tbUsername.Name = "m_tbSite";
			this.m_tbUsername.Size = new System.Drawing.Size(264, 20);
			this.m_tbUsername.TabIndex = 18;
			this.m_tbUsername.Text = GetResourceString(512);
			// 
			// m_btnTest
			// 
			this.m_btnTest.Location = new System.Drawing.Point(169, 307);
			this.m_btnTest.Name = "m_btnTest";
			this.m_btnTest.Size = new System.Drawing.Size(75, 23);
			this.m_btnTest.TabIndex = 20;
			this.m_btnTest.Text = "Test";
			this.m_btnTest.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(257, 307);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 21;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// m_chkAuthentication
			// 
			this.m_chkAuthentication.Location = new System.Drawing.Point(8, 8);
			this.m_chkAuthentication.Name = "m_chkAuthentication";
			this.m_chkAuthentication.Size = new System.Drawing.Size(152, 24);
			this.m_chkAuthentication.TabIndex = 25;
			this.m_chkAuthentication.Text = "Requires Authentication";
			this.m_chkAuthentication.CheckedChanged += new System.EventHandler(this.AuthenticationCheckBox_CheckedChanged);
			// 
			// m_chkSSL
			// 
			this.m_chkSSL.Enabled = false;
			this.m_chkSSL.Location = new System.Drawing.Point(168, 8);
			this.m_chkSSL.Name = "m_chkSSL";
			this.m_chkSSL.Size = new System.Drawing.Size(176, 24);
			this.m_chkSSL.TabIndex = 26;
			this.m_chkSSL.Text = "Requires SSL";
			// 
			// m_lbPort
			// 
			this.m_lbPort.Location = new System.Drawing.Point(8, 47);
			this.m_lbPort.Name = "m_lbPort";
			this.m_lbPort.Size = new System.Drawing.Size(88, 16);
			this.m_lbPort.TabIndex = 25;
			this.m_lbPort.Text = "Port:";
			// 
			// m_tbPort
			// 
			this.m_tbPort.Location = new System.Drawing.Point(96, 45);
			this.m_tbPort.Name = "m_tbPort";
			this.m_tbPort.Size = new System.Drawing.Size(48, 20);
			this.m_tbPort.TabIndex = 26;
			this.m_tbPort.Text = "I";
			// 
			// m_chkSSLLogin
			// 
			this.m_chkSSLLogin.Location = new System.Drawing.Point(198, 45);
			this.m_chkSSLLogin.Name = "m_chkSSLLogin";
			this.m_chkSSLLogin.Size = new System.Drawing.Size(104, 24);
			this.m_chkSSLLogin.TabIndex = 27;
			this.m_chkSSLLogin.Text = "Use SSL Login";
			// 
			// EmailSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 338);
			this.Controls.Add(this.m_chkSSL);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnTest);
			this.Controls.Add(this.m_lbUsername);
			this.Controls.Add(this.m_tbUsername);
			this.Controls.Add(this.m_gbEmailSetup);
			this.Controls.Add(this.m_lbSender);
			this.Controls.Add(this.m_tbSender);
			this.Controls.Add(this.m_lbTo);
			this.Controls.Add(this.m_lbSite);
			this.Controls.Add(this.m_tbTo);
			this.Controls.Add(this.m_tbSite);
			this.Controls.Add(this.m_chkAuthentication);
			this.Name = "EmailSetup";
			this.Text = "EmailSetup";
			this.Load += new System.EventHandler(this.EmailSetup_Load);
			this.m_gbEmailSetup.ResumeLayout(false);
			this.m_gbEmailSetup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void CancelButton_Click(object o, System.EventArgs s)
		{
			this.Close();
		}
		
		/// <summary>
		/// Handles the Test button's Click. It overwrites every value under the subkey, whether or
		/// not it changed, then closes the form.
		/// </summary>
		private void SaveButton_Click(object o, System.EventArgs s)
		{
			RegistryKey key = Registry.CurrentUser;
			// CreateSubKey opens the subkey for writing, creating it if it does not yet exist.
			key = key.CreateSubKey(GetResourceString(970));

			// Check boxes are stored as one of two strings, id 1068 when checked and id 1080 when
			// not; the load path tests against id 1068.
			if (m_chkAuthentication.Checked)
			{
				key.SetValue(GetResourceString(1054), GetResourceString(1068));
			}
			else
			{
				key.SetValue(GetResourceString(1054), GetResourceString(1080));
			}

			if (m_chkUseSSL.Checked)
			{
				key.SetValue(GetResourceString(1094), GetResourceString(1068));
			}
			else
			{
				key.SetValue(GetResourceString(1094), GetResourceString(1080));
			}

			if (m_chkSSL.Checked)
			{
				key.SetValue(GetResourceString(1106), GetResourceString(1068));
			}
			else
			{
				key.SetValue(GetResourceString(1106), GetResourceString(1080));
			}

			// Text fields are stored as plain strings, including an empty string when the box is
			// blank.
			key.SetValue(GetResourceString(1122), m_tbCc.Text);
			key.SetValue(GetResourceString(1142), m_tbPassword.Text);
			key.SetValue(GetResourceString(1164), m_tbServerName.Text);
			key.SetValue(GetResourceString(1188), m_tbSite.Text);
			key.SetValue(GetResourceString(1196), m_tbTo.Text);
			key.SetValue(GetResourceString(1204), m_tbSender.Text);
			key.SetValue(GetResourceString(1214), m_tbUsername.Text);
			key.SetValue(GetResourceString(1226), m_tbPort.Text);

			if (m_chkSSLLogin.Checked)
			{
				key.SetValue(GetResourceString(1238), GetResourceString(1068));
			}
			else
			{
				key.SetValue(GetResourceString(1238), GetResourceString(1080));
			}

			this.Close();
		}
		

		private void EmailSetup_Load(object o, System.EventArgs s)
		{
			RegistryKey key = Registry.CurrentUser;
			// OpenSubKey returns null if the subkey has never been saved. Each GetValue below then
			// throws, the empty catch swallows it, and the controls keep their designer defaults.
			key = key.OpenSubKey(GetResourceString(970), true);
			
			try
			{
				// Setting Checked here raises CheckedChanged, so a stored id 1068 enables the
				// dependent fields during load.
				if(key.GetValue(GetResourceString(1054)).ToString() == GetResourceString(1068))
				{
					m_chkAuthentication.Checked = true;
				}
				else
				{
					m_chkAuthentication.Checked = false;
				}
			}
			catch 
			{ 
			
			}
			
			try
			{
				if(key.GetValue(GetResourceString(1094)).ToString() == GetResourceString(1068))
				{
					m_chkUseSSL.Checked = true;
				}
				else
				{
					m_chkUseSSL.Checked = false;
				}
			
			}
			catch
			{ 
			
			}
			try
			{
				if(key.GetValue(GetResourceString(1106)).ToString() == GetResourceString(1068))
				{
					m_chkSSL.Checked = true;
				}
				else
				{
					m_chkSSL.Checked = false;
				}
			}
			catch
			{ 
			
			}
			// One try covers seven reads. If a value is missing, for example id 1164, the Cc and
			// Password boxes are filled, but the server name box and every later box keep their
			// defaults.
			try
			{
				m_tbCc.Text = key.GetValue(GetResourceString(1122)).ToString();
				m_tbPassword.Text = key.GetValue(GetResourceString(1142)).ToString();
				m_tbServerName.Text = key.GetValue(GetResourceString(1164)).ToString();
				m_tbSite.Text = key.GetValue(GetResourceString(1188)).ToString();
				m_tbTo.Text = key.GetValue(GetResourceString(1196)).ToString();
				m_tbSender.Text = key.GetValue(GetResourceString(1204)).ToString();
				m_tbUsername.Text = key.GetValue(GetResourceString(1214)).ToString();
			}
			catch
			{
				
			}
			try
			{
				// Port is read in its own try, so a failure in the block above does not stop it.
				m_tbPort.Text = key.GetValue(GetResourceString(1226)).ToString();
			}
			catch
			{
				
			}
			try
			{
				// Matches the upper-cased stored text against id 1248. On a mismatch nothing is
				// changed and the box keeps its designer state, which is unchecked.
				if(key.GetValue(GetResourceString(1238)).ToString().ToUpper() == GetResourceString(1248))
				{
					m_chkSSLLogin.Checked = true;
				}
			}
			catch
			{
				
			}
		}
		/// <summary>
		/// Enables or disables the nine dependent controls together. The port box and the SSL login
		/// box are outside this set and stay enabled either way.
		/// </summary>
		private void AuthenticationCheckBox_CheckedChanged(object o, System.EventArgs s)
		{
			if(m_chkAuthentication.Checked)
			{
				m_chkSSL.Enabled = true;
				m_chkUseSSL.Enabled = true;
				m_tbSender.Enabled = true;
				m_tbTo.Enabled = true;
				m_tbUsername.Enabled = true;
				m_tbPassword.Enabled = true;
				m_tbServerName.Enabled = true;
				m_tbSite.Enabled = true;
				m_tbCc.Enabled = true;
			}
			else
			{
				m_chkSSL.Enabled = false;
				m_chkUseSSL.Enabled = false;
				m_tbSender.Enabled = false;
				m_tbTo.Enabled = false;
				m_tbUsername.Enabled = false;
				m_tbPassword.Enabled = false;
				m_tbServerName.Enabled = false;
				m_tbSite.Enabled = false;
				m_tbCc.Enabled = false;
			}
		}
	}
}
