/*
 * Searches one custom entity table for records whose value field matches the text typed by the
 * user, then shows the linked contacts, companies or groups as the current lookup. The
 * constructors take the table descriptor and the current record keys. They pick the record kind
 * from the table's parent entity, with contact as the default. btn_Lookup_Click scans the records
 * and collects each match with its first linked parent. It passes both lists to LookupFinalize,
 * which replaces or extends the lookup according to a mode string. LockdownStatus guards the form
 * while the scan runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace QBImportTable
{
	/// <summary>
	/// Summary description for LookupTrans.
	/// </summary>
	public class LookupTrans : System.Windows.Forms.Form
	{
		/// <summary>
		/// The table being searched. Its ParentEntity sets RType in the constructors, and every
		/// lookup reads the table's fields through it.
		/// </summary>
		public Act.Framework.CustomEntities.CustomEntityDescriptor descriptor;
		/// <summary>
		/// Kind of record the matches map to. It stays Individual for any parent entity other than
		/// Company or Group, so those tables resolve to contacts.
		/// </summary>
		public Act.Framework.RecordType RType = Act.Framework.RecordType.Individual;
		
		/// <summary>
		/// Keys the form works on. It starts as a one-slot placeholder. The constructors replace it
		/// with the caller's keys. Entity Mode in LookupFinalize replaces it with the matched
		/// entity IDs, which btn_Lookup_Click then copies to QBCore.TempKeys.
		/// </summary>
		public Guid[] InternalKeys = new Guid[1];
		/// <summary>
		/// Scratch buffer that the Lookup Mode and Source File branches of LookupFinalize fill
		/// before copying it into InternalKeys.
		/// </summary>
		public Guid[] TempKeys = new Guid[1];

		/// <summary>
		/// When true and the parent is Company, matched companies are shown as their contacts
		/// through LookupConC instead of as a company list.
		/// </summary>
		public bool ConC = false;
		
		public System.Windows.Forms.GroupBox grp_Value;
		public System.Windows.Forms.Button btn_Lookup;
		public System.Windows.Forms.Button btn_Cancel;
		public System.Windows.Forms.GroupBox grp_Progress;
		
		public DevExpress.XtraEditors.ProgressBarControl toolStripProgressBar1;
		public System.Windows.Forms.TextBox txt_Lookup;
		public DevExpress.XtraEditors.LabelControl labelControl1;
		public DevExpress.XtraEditors.ComboBoxEdit cmb_Type;
		public DevExpress.XtraEditors.LabelControl labelControl2;
		
		public System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Leaves descriptor null and InternalKeys as its placeholder, so a form built this way has
		/// no table set.
		/// </summary>
		public LookupTrans()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Same as the three-argument constructor with ConC left false.
		/// </summary>
		public LookupTrans(Guid[] RealKeys, Act.Framework.CustomEntities.CustomEntityDescriptor desc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			descriptor = desc;
			InternalKeys = RealKeys;
			// Parent entities other than Company and Group fall through the switch and keep the
			// Individual default.
			switch(descriptor.ParentEntity)
			{
				case Act.Framework.CustomEntities.ParentEntity.Company:
					RType = Act.Framework.RecordType.Company;
					break;
                case Act.Framework.CustomEntities.ParentEntity.Group:
					RType = Act.Framework.RecordType.Group;
					break;
			}
		}

		public LookupTrans(Guid[] RealKeys, Act.Framework.CustomEntities.CustomEntityDescriptor desc, bool ComponCont)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			descriptor = desc;
			InternalKeys = RealKeys;
			ConC = ComponCont;
			switch(descriptor.ParentEntity)
			{
				case Act.Framework.CustomEntities.ParentEntity.Company:
					RType = Act.Framework.RecordType.Company;
					break;
                case Act.Framework.CustomEntities.ParentEntity.Group:
					RType = Act.Framework.RecordType.Group;
					break;
			}
		}

		/// <summary>
		/// Maps a display name to the internal field name with a linear, exact, case-sensitive scan
		/// of the table's field descriptors. The first match wins, and null is returned when
		/// nothing matches.
		/// </summary>
		public string CustomEntityFieldName(string DisplayName)
		{
			Act.Framework.CustomEntities.CustomEntityDescriptor desc = descriptor;
			Act.Framework.CustomEntities.CustomSubEntityManager<Policy> fieldCollection = ((Act.Framework.CustomEntities.CustomEntityManager)QBCore._act.ActFramework.CustomEntities).GetSubEntityManager<Policy>(desc);
			Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] List = (Act.Framework.CustomEntities.CustomEntityFieldDescriptor [])fieldCollection.GetCustomEntityFieldDescriptors();
			
			for(int i=0;i<List.Length;i++)
			{
				if(List[i].DisplayName == DisplayName)
				{
					return (string)List[i].Name;
				}
			}

			return null;
		}

		/// <summary>
		/// Turns a company list into a contact lookup. It gathers each company's contact IDs, trims
		/// the buffer to the filled length and shows those contacts.
		/// </summary>
		public void LookupConC(Act.Framework.Companies.CompanyList CompL)
		{
			// The buffer starts at the total contact count in the database and grows when full, because each
			// company's contacts are appended without removing duplicates. A contact that belongs
			// to two companies takes two slots.
			Guid[] CompArray = new Guid[QBCore._act.ActFramework.Contacts.GetContacts(null).Count];
			int CompCount = 0;

			for(int i=0; i < CompL.Count; i++)
			{
				Act.Framework.Contacts.ContactList ConL = (Act.Framework.Contacts.ContactList)CompL[i].GetContacts(null);
				for(int j=0;j<ConL.Count; j++)
				{
					// Grows to length*2+1 so an empty buffer can grow as well: 0 becomes 1, then
					// 3, then 7.
					if(CompCount == CompArray.Length) Array.Resize(ref CompArray, CompArray.Length * 2 + 1);
					CompArray[CompCount] = ConL[j].ID;
					CompCount++;
				}
			}

			Act.Framework.Contacts.ContactList CPList = (Act.Framework.Contacts.ContactList) QBCore._act.ActFramework.Contacts.GetContactsByID(null, TrimGuids(CompArray, CompCount));
			QBCore._act.UILookupManager.LookupContactsAndShowView(CPList);
		}

		/// <summary>
		/// Passing true shows the progress bar and its group and disables both buttons; false
		/// reverses all four. grp_Progress is added first inside grp_Value and covers most of the
		/// value and type inputs while it is visible.
		/// </summary>
		public void LockdownStatus(bool lockdown)
		{
			this.toolStripProgressBar1.Visible = lockdown;
			this.grp_Progress.Visible = lockdown;
			lockdown = !lockdown;
			this.btn_Cancel.Enabled = lockdown;
			this.btn_Lookup.Enabled = lockdown;
		}

		/// <summary>
		/// Stores a match only when the value field equals the text box and the type field fits the
		/// combo. With no match it shows a message and unlocks the form. Otherwise the results go
		/// to LookupFinalize and the form closes while still locked.
		/// </summary>
		public void btn_Lookup_Click(object sender, System.EventArgs e)
		{
			LockdownStatus(true);

			// Internal names are resolved once, before the loop, and reused as field indexers for
			// every record.
			string GuidBin1 = CustomEntityFieldName("QBSrc");
			string Value = CustomEntityFieldName("QBPokey");
			string Err = CustomEntityFieldName("QBError");
			string Type = CustomEntityFieldName("QBEntity");
			string GuidBin2 = CustomEntityFieldName("TLGuidBin1");

			Act.Framework.CustomEntities.CustomSubEntityManager<Policy> fieldCollection = ((Act.Framework.CustomEntities.CustomEntityManager)QBCore._act.ActFramework.CustomEntities).GetSubEntityManager<Policy>(descriptor);
			Act.Framework.CustomEntities.CustomEntityList<Policy> entL = ((Act.Framework.CustomEntities.CustomSubEntityManager<Policy>)fieldCollection).GetCustomEntities((Act.Shared.Collections.SortCriteria[])null);

			// Both arrays are sized for every record matching, and each is trimmed to its counter
			// before use.
			Guid[] Keys = new Guid[entL.Count];
			Guid[] CompKeys = new Guid[entL.Count];
			int CompCount = 0;
			int RecCount = 0;

			Act.Framework.CustomEntities.CustomEntityFieldDescriptor ErrDesc = (Act.Framework.CustomEntities.CustomEntityFieldDescriptor)fieldCollection.GetCustomEntityFieldDescriptor( GuidBin1, true );
			
			toolStripProgressBar1.Properties.Maximum = entL.Count;
			// This is integer division. For example, 1000 records give a Step of 20, so the bar
			// advances at every 20th record, 50 times in all. Under 50 records, Step is 0.
			toolStripProgressBar1.Properties.Step = entL.Count / 50;
			toolStripProgressBar1.Position = 0;
			
			try
			{
				for(int i=0 ; i < entL.Count;i++)
				{
					try
					{
						// A Step of 0 makes this modulo throw. The enclosing try swallows the
						// exception, so the record scan below still runs.
						if((i % (Int32)toolStripProgressBar1.Properties.Step) == 0)
						{
							toolStripProgressBar1.PerformStep();
						}
						// Pumps window messages so the bar repaints during the scan. The buttons
						// were disabled by LockdownStatus beforehand.
						Application.DoEvents();
					}
					catch
					{
					}
					try
					{
						string PokeyValue = "";
						try
						{
							// Each field is read in its own try. An unreadable field leaves its
							// variable at the default and does not stop the match test.
							PokeyValue = entL[i].CustomEntityFields[Value, true]?.ToString();
						}
						catch
						{ }
						string Gone = "";
						try
						{
							Gone = entL[i].CustomEntityFields[GuidBin1, true].ToString().ToUpper();
						}
						catch
						{ }
						string Gtwo = "";
						try
						{
							object TempVal = entL[i].CustomEntityFields[GuidBin2, true];
							if(TempVal != null)
							{
								string TempG2 = TempVal.ToString();
								if (TempG2 != null)
								{
									Gtwo = TempG2.ToUpper();
								}
								else
								{
									Gtwo = null;
								}
							}
							else
							{
								Gtwo = null;
							}
						}
						catch
						{ }
						string TypeValue = "";
						try
						{
							TypeValue = entL[i].CustomEntityFields[Type, true].ToString();
						}
						catch
						{ }
						// Both tests are exact and case-sensitive. A null PokeyValue, a missing
						// field or an unreadable field never matches, and "ALL" in the combo
						// matches every type.
						if(
							(PokeyValue == txt_Lookup.Text) && 
							(cmb_Type.Text == "ALL" || TypeValue == cmb_Type.Text)
							)
						{
							CompKeys[CompCount] = entL[i].ID; 
							// Keys holds the first contact, company or group (the table's parent
							// kind) linked to each matching record and CompKeys holds the record
							// itself. Both counters advance together, so the two arrays stay
							// index-aligned. A record with no such link throws here and is skipped
							// by the catch before either counter moves.
							Keys[RecCount] = RType == Act.Framework.RecordType.Company ? ((Act.Framework.CustomEntities.CustomSubEntity)entL[i]).GetCompanies(null)[0].ID
								: RType == Act.Framework.RecordType.Group ? ((Act.Framework.CustomEntities.CustomSubEntity)entL[i]).GetGroups(null)[0].ID
								: ((Act.Framework.CustomEntities.CustomSubEntity)entL[i]).GetContacts(null)[0].ID;
							RecCount++;
							CompCount++;
							continue;
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			bool NoValue = RecCount == 0;
			if(NoValue)
			{
				MessageBox.Show("Lookup Value Not Found");
				LockdownStatus(false);
				return;
			}
			// LookupFinalize must run first, because Entity Mode replaces InternalKeys with the
			// matched entity IDs. The next line then publishes those IDs.
			LookupFinalize(@"Entity Mode", TrimGuids(Keys, RecCount), TrimGuids(CompKeys, CompCount));
			QBCore.TempKeys = InternalKeys;
			this.Close();
		}

		public void LookupForm_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// btn_Cancel is also the form's CancelButton, so pressing Escape reaches this handler too.
		/// </summary>
		public void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
			this.grp_Value = new System.Windows.Forms.GroupBox();
			this.grp_Progress = new System.Windows.Forms.GroupBox();
			this.toolStripProgressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.cmb_Type = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.txt_Lookup = new System.Windows.Forms.TextBox();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.btn_Lookup = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.grp_Value.SuspendLayout();
			this.grp_Progress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolStripProgressBar1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmb_Type.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// grp_Value
			// 
			this.grp_Value.Controls.Add(this.grp_Progress);
			this.grp_Value.Controls.Add(this.cmb_Type);
			this.grp_Value.Controls.Add(this.labelControl2);
			this.grp_Value.Controls.Add(this.txt_Lookup);
			this.grp_Value.Controls.Add(this.labelControl1);
			this.grp_Value.Location = new System.Drawing.Point(12, 12);
			this.grp_Value.Name = "grp_Value";
			this.grp_Value.Size = new System.Drawing.Size(297, 82);
			this.grp_Value.TabIndex = 1;
			this.grp_Value.TabStop = false;
			this.grp_Value.Text = "Payroll Value Info";
			// 
			// grp_Progress
			// 
			this.grp_Progress.Controls.Add(this.toolStripProgressBar1);
			this.grp_Progress.Location = new System.Drawing.Point(6, 19);
			this.grp_Progress.Name = "grp_Progress";
			this.grp_Progress.Size = new System.Drawing.Size(297, 44);
			this.grp_Progress.TabIndex = 5;
			this.grp_Progress.TabStop = false;
			this.grp_Progress.Text = "Progress";
			this.grp_Progress.Visible = false;
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Location = new System.Drawing.Point(6, 16);
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Properties.EndColor = System.Drawing.Color.DodgerBlue;
			this.toolStripProgressBar1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
			this.toolStripProgressBar1.Properties.StartColor = System.Drawing.Color.RoyalBlue;
			this.toolStripProgressBar1.Size = new System.Drawing.Size(285, 18);
			this.toolStripProgressBar1.TabIndex = 0;
			// 
			// cmb_Type
			// 
			this.cmb_Type.EditValue = "ALL";
			this.cmb_Type.Location = new System.Drawing.Point(109, 47);
			this.cmb_Type.Name = "cmb_Type";
			this.cmb_Type.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmb_Type.Properties.Items.AddRange(new object[] {
            "ALL",
            "EMPLOYEE",
            "WORKERSCOMP",
            "VENDOR",
            "OTHERNAMES"});
			this.cmb_Type.Size = new System.Drawing.Size(182, 20);
			this.cmb_Type.TabIndex = 5;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(16, 51);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(83, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Enitity Type:";
			// 
			// txt_Lookup
			// 
			this.txt_Lookup.Location = new System.Drawing.Point(109, 19);
			this.txt_Lookup.Name = "txt_Lookup";
			this.txt_Lookup.Size = new System.Drawing.Size(182, 20);
			this.txt_Lookup.TabIndex = 3;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(16, 22);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(67, 13);
			this.labelControl1.TabIndex = 2;
			this.labelControl1.Text = "Pokey Value:";
			// 
			// btn_Lookup
			// 
			this.btn_Lookup.Location = new System.Drawing.Point(149, 100);
			this.btn_Lookup.Name = "btn_Lookup";
			this.btn_Lookup.Size = new System.Drawing.Size(78, 23);
			this.btn_Lookup.TabIndex = 2;
			this.btn_Lookup.Text = "&Lookup";
			this.btn_Lookup.UseVisualStyleBackColor = true;
			this.btn_Lookup.Click += new System.EventHandler(this.btn_Lookup_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(233, 100);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(76, 23);
			this.btn_Cancel.TabIndex = 4;
			this.btn_Cancel.Text = "&Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// LookupTrans
			// 
			this.AcceptButton = this.btn_Lookup;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(321, 131);
			this.Controls.Add(this.btn_Lookup);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.grp_Value);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "LookupTrans";
			this.ShowIcon = false;
			this.Text = "Lookup";
			this.Load += new System.EventHandler(this.LookupForm_Load);
			this.grp_Value.ResumeLayout(false);
			this.grp_Value.PerformLayout();
			this.grp_Progress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolStripProgressBar1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmb_Type.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies the first len entries into a new array of exactly that length. For example, a
		/// 10-slot array with len 3 gives a 3-slot copy. If len is past the end of IncGS or below
		/// zero, the code throws inside the try; the catch shows a message and returns null.
		/// </summary>
		public Guid[] TrimGuids(Guid[] IncGS, int len)
		{
			try
			{
				Guid[] TempRec = new Guid[len];
				for(int i=0;i < len;i++)
				{
					TempRec[i] = IncGS[i];
				}
				return TempRec;
			}
			catch
			{
				MessageBox.Show(@"There was an error converting the list of Entities");
				return null;
			}
		}

		/// <summary>
		/// Applies found keys by mode: Entity Mode replaces the lookup, Lookup Mode narrows it to
		/// keys already held, and Source File - Entity Mode appends to it. Guids are parent record
		/// IDs used for display, and EntityGuids are entity IDs kept in InternalKeys. An unknown
		/// mode does nothing.
		/// </summary>
		public void LookupFinalize(string LookupMode, Guid[] Guids, Guid[] EntityGuids)
		{
			if(LookupMode == @"Entity Mode")
			{
				// Replace the current lookup with the found records
				InternalKeys = EntityGuids;

				// Each record kind needs its own fetch-by-ID and view call, so each branch returns
				// after showing its list.
				if(RType == Act.Framework.RecordType.Individual)
				{
					Act.Framework.Contacts.ContactList ePList = (Act.Framework.Contacts.ContactList)QBCore._act.ActFramework.Contacts.GetContactsByID(null, Guids);
					QBCore._act.UILookupManager.LookupContactsAndShowView(ePList);
					return;
				}

				if(RType == Act.Framework.RecordType.Company)
				{
					Act.Framework.Companies.CompanyList CompL = (Act.Framework.Companies.CompanyList)QBCore._act.ActFramework.Companies.GetCompaniesByID(null, Guids);
					if(ConC)
					{
						LookupConC(CompL);
						return;
					}
					QBCore._act.ActFramework.Lookups.LookupCompanies(CompL);
					QBCore._act.UICompanyManager.ShowListView();
					return;
				}

				if(RType == Act.Framework.RecordType.Group)
				{
					Act.Framework.Groups.GroupList GL = (Act.Framework.Groups.GroupList)QBCore._act.ActFramework.Groups.GetGroupsByID(null, Guids);
					QBCore._act.ActFramework.Lookups.LookupGroups(GL);
					QBCore._act.UIGroupManager.ShowListView();
				}
				return;
			}

			if(LookupMode == @"Lookup Mode")
			{
				// Narrow the current lookup to the records that were found again
				if(RType != Act.Framework.RecordType.Individual)
				{
					return;
				}
				// Keeps each EntityGuids entry that also appears in InternalKeys, in EntityGuids
				// order; the break stops at the first hit. For example, InternalKeys {A,B,C} with
				// EntityGuids {C,D,A} leaves {C,A}.
				int NewCount = 0;
				TempKeys = new Guid[InternalKeys.Length];
				try
				{
					for(int i=0; i < EntityGuids.Length; i++)
					{
						for(int j=0; j < InternalKeys.Length; j++)
						{
							if(EntityGuids[i] == InternalKeys[j])
							{
								TempKeys[NewCount] = EntityGuids[i];
								NewCount++;
								break;
							}
						}
					}
				}
				catch{}

				Act.Framework.CustomEntities.CustomSubEntityManager<Policy> fieldCollection = ((Act.Framework.CustomEntities.CustomEntityManager)QBCore._act.ActFramework.CustomEntities).GetSubEntityManager<Policy>(descriptor);
				InternalKeys = TrimGuids(TempKeys, NewCount);
				// Gd is filled by position from the first contact of each fetched entity. If any
				// step throws, the catch ends the loop and the later slots stay Guid.Empty.
				Guid[] Gd = new Guid[InternalKeys.Length];
				Act.Framework.CustomEntities.CustomEntityList<Policy> entL = ((Act.Framework.CustomEntities.CustomSubEntityManager<Policy>)fieldCollection).GetCustomEntitiesByID(null, InternalKeys);
				try
				{
					for(int i=0;i<InternalKeys.Length;i++)
					{
						Gd[i] = ((Act.Framework.CustomEntities.CustomSubEntity)entL[i]).GetContacts(null)[0].ID;
					}
				}
				catch{}
				Act.Framework.Contacts.ContactList ePList = (Act.Framework.Contacts.ContactList)QBCore._act.ActFramework.Contacts.GetContactsByID(null, Gd);
				QBCore._act.UILookupManager.LookupContactsAndShowView(ePList);
				return;
			}

			if(LookupMode == @"Source File - Entity Mode")
			{
				// Add the found records to the current lookup
				if(RType != Act.Framework.RecordType.Individual)
				{
					return;
				}
				// Holds InternalKeys followed by EntityGuids without removing duplicates, so 3
				// held keys plus 2 found keys give 5.
				TempKeys = new Guid[InternalKeys.Length+EntityGuids.Length];
				int KK = 0;
				for(int i = 0; i < InternalKeys.Length; i++)
				{
					TempKeys[KK] = InternalKeys[i];
					KK++;
				}
				for(int i = 0; i < EntityGuids.Length; i++)
				{
					TempKeys[KK] = EntityGuids[i];
					KK++;
				}
				InternalKeys = TempKeys;

				// The shown list is the current contact list followed by Guids, so the found
				// contacts are added to what is already displayed.
				Act.Framework.Contacts.ContactList CurList = (Act.Framework.Contacts.ContactList)QBCore._act.ApplicationState.CurrentContactList;
				Guid[] Guidss2 = new Guid[Guids.Length + CurList.Count];
				int Fr = 0;
				for(int j = 0; j < CurList.Count; j++)
				{
					Guidss2[Fr] = CurList[j].ID;
					Fr++;
				}
				for(int i = 0; i < Guids.Length; i++)
				{
					Guidss2[Fr] = Guids[i];
					Fr++;
				}
				Act.Framework.Contacts.ContactList ePList = (Act.Framework.Contacts.ContactList)QBCore._act.ActFramework.Contacts.GetContactsByID(null, Guidss2);
				QBCore._act.UILookupManager.LookupContactsAndShowView(ePList);
			}
		}
	}
}
