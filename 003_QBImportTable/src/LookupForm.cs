/*
 * A WinForms dialog that searches every record of one custom entity table for a name, optionally
 * within a date range, and then shows the contacts, companies or groups those records link to in
 * the Act UI. A constructor picks the record kind from the descriptor's parent entity.
 * btn_Lookup_Click resolves field names through CustomEntityFieldName, scans the records and
 * passes the matches to LookupFinalize, which picks a display path by mode and by that kind.
 * InternalKeys carries entity IDs between calls and is replaced, narrowed or extended by
 * LookupFinalize, while TempKeys is scratch space. A lookup needs a constructor that takes a
 * descriptor, since the parameterless one never sets descriptor.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Shared.Collections;
using Act.Framework.Lookups;
using Act.Shared;

namespace QBImportTable
{
    public class LookupForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Defaults to contact records, one-slot key arrays and no company-to-contact expansion;
        /// descriptor stays unset.
        /// </summary>
        public LookupForm()
        {
            InitializeComponent();
            RType = RecordType.Contact;
            InternalKeys = new System.Guid[1];
            TempKeys = new System.Guid[1];
            ConC = false;
        }

        /// <summary>
        /// Keeps the entity IDs the caller already holds and maps the descriptor's parent entity to
        /// the record kind: a company or group parent gives that kind, and any other parent stays
        /// Contact.
        /// </summary>
        public LookupForm(System.Guid[] RealKeys, CustomEntityDescriptor desc)
        {
            InitializeComponent();
            RType = RecordType.Contact;
            InternalKeys = new System.Guid[1];
            TempKeys = new System.Guid[1];
            ConC = false;
            descriptor = desc;
            InternalKeys = RealKeys;
            bool c = descriptor.ParentEntity == ParentEntity.Company;
            bool cc = descriptor.ParentEntity == ParentEntity.Group;
            if (c)
            {
                RType = RecordType.Company;
            }
            else
            {
                if (cc)
                {
                    RType = RecordType.Group;
                }
            }
        }

        /// <summary>
        /// Same as the two-argument constructor, plus ComponCont, which when true makes a company
        /// result show the companies' contacts instead of the companies.
        /// </summary>
        public LookupForm(System.Guid[] RealKeys, CustomEntityDescriptor desc, bool ComponCont)
        {
            InitializeComponent();
            RType = RecordType.Contact;
            InternalKeys = new System.Guid[1];
            TempKeys = new System.Guid[1];
            ConC = false;
            descriptor = desc;
            InternalKeys = RealKeys;
            ConC = ComponCont;
            bool c = descriptor.ParentEntity == ParentEntity.Company;
            bool cc = descriptor.ParentEntity == ParentEntity.Group;
            if (c)
            {
                RType = RecordType.Company;
            }
            else
            {
                if (cc)
                {
                    RType = RecordType.Group;
                }
            }
        }

        /// <summary>
        /// Describes the custom entity table being searched; every lookup fetches its sub-entity
        /// manager through this.
        /// </summary>
        public CustomEntityDescriptor descriptor;
        /// <summary>
        /// Kind of record the table's entries link to; it decides which link is read for each match
        /// and which list is shown.
        /// </summary>
        public RecordType RType;
        /// <summary>
        /// Entity IDs kept between lookups: mode R replaces them with the matches, L narrows them
        /// and S appends to them.
        /// </summary>
        public System.Guid[] InternalKeys;
        /// <summary>
        /// Scratch buffer that LookupFinalize rebuilds in modes L and S.
        /// </summary>
        public System.Guid[] TempKeys;
        /// <summary>
        /// When true, company results are shown as the contacts of those companies.
        /// </summary>
        public bool ConC;

        /// <summary>
        /// Scans the table's field descriptors in order and returns the internal name of the first
        /// whose display name equals DisplayName exactly, case included; returns null when none
        /// matches.
        /// </summary>
        public string CustomEntityFieldName(string DisplayName)
        {
            CustomEntityDescriptor CustE = descriptor;
            CustomSubEntityManager<Policy> CSEManag = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(CustE);
            CustomEntityFieldDescriptor[] _CED = (CustomEntityFieldDescriptor[])CSEManag.GetCustomEntityFieldDescriptors();
            for (int p = 0; p < _CED.Length; p++)
            {
                bool CED = _CED[p].DisplayName == DisplayName;
                if (CED)
                {
                    return _CED[p].Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers the contacts of every company in CompL and makes them the application's current
        /// contact list, then opens the list view for several contacts or the single contact for
        /// one; with no contacts only the current list is set.
        /// </summary>
        public void LookupConC(CompanyList CompL)
        {
            // Sized to the total number of contacts, and grown when full, since a contact that
            // belongs to two companies takes two slots. Recreate counts the slots actually filled.
            Guid[] Guids = new Guid[QBCore._act.ActFramework.Contacts.GetContacts((SortCriteria[])null).Count];

            int Recreate = 0;

            for (int _c = 0; _c < CompL.Count; _c++)
            {
                ContactList ConCL = CompL[_c].GetContacts((SortCriteria[])null);

                for (int _CD = 0; _CD < ConCL.Count; _CD++)
                {
                    // Growth example: a 3-slot array becomes 7 slots when a fourth ID arrives, and
                    // the +1 lets an initial size of zero grow to one.
                    if (Recreate == Guids.Length) Array.Resize(ref Guids, Guids.Length * 2 + 1);
                    Guids[Recreate] = ConCL[_CD].ID;
                    Recreate++;
                }
            }

            // Only the Recreate filled slots are passed on; the unused tail of a grown array is
            // dropped.
            ContactList CCList = QBCore._act.ActFramework.Contacts.GetContactsByID(null, TrimGuids(Guids, Recreate));
            QBCore._act.ApplicationState.SetCurrentContactList(CCList, null);

            if (CCList.Count > 1)
            {
                QBCore._act.UIContactManager.ShowListView();
            }
            else if (CCList.Count == 1)
            {
                QBCore._act.UIContactManager.ShowContact(CCList[0]);
            }
        }

        /// <summary>
        /// True shows the progress box and disables both buttons while a scan runs; false hides the
        /// box and enables the buttons again.
        /// </summary>
        public void LockdownStatus(bool lockdown)
        {
            grp_Progress.Visible = lockdown;
            toolStripProgressBar1.Visible = lockdown;
            lockdown = !lockdown;
            btn_Lookup.Enabled = lockdown;
            btn_Cancel.Enabled = lockdown;
        }

        /// <summary>
        /// Keeps records whose upper-cased first or last name contains the upper-cased filter text
        /// and whose Entity Count field reads one of three listed values. With the date filter on,
        /// the Date field must also fall within the start and end days. Example: filter smi matches
        /// last name Smith, since SMITH contains SMI; an empty filter matches every record.
        /// </summary>
        public void btn_Lookup_Click(object sender, System.EventArgs e)
        {
            LockdownStatus(true);

            // Field names are resolved by display name once, before the loop, not for each record.
            string FName = CustomEntityFieldName("First Name");
            string DateF = CustomEntityFieldName("Date");
            string LName = CustomEntityFieldName("Last Name");
            string Num = CustomEntityFieldName("Entity Count");

            CustomEntityDescriptor CuDes = descriptor;

            CustomSubEntityManager<Policy> CSDMManag = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(CuDes);
            CustomEntityList<Policy> CELP = CSDMManag.GetCustomEntities((SortCriteria[])null);

            // Both arrays are sized to the record count, the most matches possible, so they never
            // need to grow.
            Guid[] GUIDSCE = new Guid[CELP.Count];
            Guid[] Entity = new Guid[CELP.Count];

            int Result = 0;
            int Recreate = 0;

            toolStripProgressBar1.Properties.Maximum = CELP.Count;
            // Step is about one fiftieth of the count: 500 records give a step of 10, so the bar
            // advances on every tenth record.
            toolStripProgressBar1.Properties.Step = CELP.Count / 50;
            toolStripProgressBar1.Position = 0;

            try
            {
                for (int S = 0; S < CELP.Count; S++)
                {
                    // The progress update and DoEvents keep the form painting during the scan; any
                    // failure here is swallowed so it never ends the scan.
                    try
                    {
                        bool En = (S % toolStripProgressBar1.Properties.Step) == 0;
                        if (En)
                        {
                            toolStripProgressBar1.PerformStep();
                        }
                        Application.DoEvents();
                    }
                    catch { }
                    try
                    {
                        string numn = "";
                        // Each field read is guarded separately, so a missing or unreadable field
                        // counts as empty text, which matches only an empty filter.
                        try { numn = CELP[S].CustomEntityFields[Num, true].ToString(); } catch { }
                        string _stuff = "";
                        try { _stuff = CELP[S].CustomEntityFields[FName, true].ToString().ToUpper(); } catch { }
                        string _stuff2 = "";
                        try { _stuff2 = CELP[S].CustomEntityFields[LName, true].ToString().ToUpper(); } catch { }
                        // The two branches split on the date checkbox, so for a name match exactly
                        // one of them runs.
                        if ((_stuff.Contains(txt_Lookup.Text.ToUpper()) || _stuff2.Contains(txt_Lookup.Text.ToUpper())) && !chk_DateFilter.Checked)
                        {
                            // Records whose count field holds any other text are skipped.
                            bool Number = numn == "Entity Number:" || numn == "NOT SET" || numn == "Not Set";

                            if (Number)
                            {
                                // Entity is written before the lookup of the linked contact,
                                // company or group (the table's parent kind). If the record has no
                                // such link, the [0] below throws, neither counter moves, and the
                                // next match overwrites this slot. Result and Recreate therefore
                                // always stay equal.
                                Entity[Recreate] = CELP[S].ID;
                                GUIDSCE[Result] = RType == RecordType.Company ? CELP[S].GetCompanies((SortCriteria[])null)[0].ID
                                    : RType == RecordType.Group ? CELP[S].GetGroups((SortCriteria[])null)[0].ID
                                    : CELP[S].GetContacts((SortCriteria[])null)[0].ID;
                                Recreate++;
                                Result++;
                            }
                        }
                        else if ((_stuff.Contains(txt_Lookup.Text.ToUpper()) || _stuff2.Contains(txt_Lookup.Text.ToUpper())) && chk_DateFilter.Checked)
                        {
                            try
                            {
                                // A Date value that can't be converted throws into the catch
                                // below, and the record is skipped.
                                DateTime time = Convert.ToDateTime(CELP[S].CustomEntityFields[DateF, true]);

                                // Compares calendar days only, so the time of day is ignored: a
                                // record at 3 pm on the end day still passes.
                                bool Check4 = (time.Date >= dtm_Start.DateTime.Date && time.Date <= dtm_End.DateTime.Date);

                                if (!Check4)
                                {
                                    // A record outside the range passes only if it falls on the
                                    // start or end day; otherwise continue moves to the next
                                    // record.
                                    bool Check34 = ((time.Day == dtm_Start.DateTime.Day)
                                                    && (time.Month == dtm_Start.DateTime.Month)
                                                    && (time.Year == dtm_Start.DateTime.Year))
                                                   || ((time.Day == dtm_End.DateTime.Day)
                                                    && (time.Month == dtm_End.DateTime.Month)
                                                    && (time.Year == dtm_End.DateTime.Year));
                                    if (!Check34)
                                    {
                                        continue;
                                    }
                                }

                                bool Check = numn == "Entity Number:" || numn == "NOT SET" || numn == "Not Set";

                                if (Check)
                                {
                                    // Recorded the same way as in the unfiltered branch, with the
                                    // same outcome when the record has no link.
                                    Entity[Recreate] = CELP[S].ID;
                                    GUIDSCE[Result] = RType == RecordType.Company ? CELP[S].GetCompanies((SortCriteria[])null)[0].ID
                                        : RType == RecordType.Group ? CELP[S].GetGroups((SortCriteria[])null)[0].ID
                                        : CELP[S].GetContacts((SortCriteria[])null)[0].ID;
                                    Recreate++;
                                    Result++;
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            catch { }

            bool z = Result == 0;

            // With no match, the form is unlocked and stays open for another try.
            if (z)
            {
                MessageBox.Show("No matching records were found.");

                LockdownStatus(false);
            }
            else
            {
                // Matches go through mode R, so InternalKeys holds the matched entity IDs before
                // it is copied to QBCore.TempKeys and the form closes.
                LookupFinalize("R", TrimGuids(GUIDSCE, Result), TrimGuids(Entity, Recreate));
                QBCore.TempKeys = InternalKeys;
                Close();
            }
        }

        /// <summary>
        /// Copies the first len entries into a new array of exactly that length. Any failure, such
        /// as len beyond the source length, shows a message and returns null instead of throwing.
        /// </summary>
        public System.Guid[] TrimGuids(System.Guid[] IncGS, int len)
        {
            try
            {
                System.Guid[] Ret_ = new Guid[len];

                for (int S = 0; S < len; S++)
                {
                    Ret_[S] = IncGS[S];
                }

                return Ret_;
            }
            catch
            {
                MessageBox.Show("Couldn't Perform Trim");
                return null;
            }
        }

        /// <summary>
        /// Applies a lookup result by mode. R replaces the kept entity IDs and shows the records in
        /// Guids. L keeps only the kept IDs also found in EntityGuids and shows their contacts. S
        /// appends EntityGuids to the kept IDs and adds Guids to the current contact list. Any
        /// other mode does nothing, and L and S act only on contact tables.
        /// </summary>
        public void LookupFinalize(string LookupMode, Guid[] Guids, Guid[] EntityGuids)
        {
            string IncParent = (string)LookupMode;
            bool linked = IncParent == "L";
            bool Remove = IncParent == "R";
            bool Section = IncParent == "S";

            if (Remove)
            {
                InternalKeys = EntityGuids;

                if (RType == RecordType.Contact)
                {
                    ContactList CompC = QBCore._act.ActFramework.Contacts.GetContactsByID(null, Guids);
                    QBCore._act.ApplicationState.SetCurrentContactList(CompC, null);
                    if (CompC.Count > 1)
                    {
                        QBCore._act.UIContactManager.ShowListView();
                    }
                    else
                    {
                        QBCore._act.UIContactManager.ShowContact(CompC[0]);
                    }
                }
                else if (RType == RecordType.Company)
                {
                    CompanyList CompC = QBCore._act.ActFramework.Companies.GetCompaniesByID(null, Guids);
                    // With ConC set, the companies themselves are not shown; their contacts become
                    // the current list instead.
                    if (ConC)
                    {
                        LookupConC(CompC);
                    }
                    else
                    {
                        QBCore._act.ActFramework.Lookups.LookupCompanies(CompC);
                        QBCore._act.UICompanyManager.ShowListView();
                    }
                }
                else if (RType == RecordType.Group)
                {
                    GroupList CompC = QBCore._act.ActFramework.Groups.GetGroupsByID(null, Guids);
                    QBCore._act.ActFramework.Lookups.LookupGroups(CompC);
                    QBCore._act.UIGroupManager.ShowListView();
                }
                return;
            }

            if (linked)
            {
                if (RType != RecordType.Contact)
                {
                    return;
                }

                int e = 0;
                // Sized to the kept IDs, the most an intersection can hold; if repeated entity IDs
                // produce more matches than slots, the catch stops the matching there.
                TempKeys = new Guid[InternalKeys.Length];

                try
                {
                    // Example: kept {A,B,C} and EntityGuids {C,X,A} give TempKeys {C,A} and e = 2;
                    // order follows EntityGuids, and the break stops at the first equal key.
                    for (int S = 0; S < EntityGuids.Length; S++)
                    {
                        for (int k = 0; k < InternalKeys.Length; k++)
                        {
                            bool match = EntityGuids[S] == InternalKeys[k];

                            if (match)
                            {
                                TempKeys[e] = EntityGuids[S];
                                e++;
                                break;
                            }
                        }
                    }
                }
                catch { }

                CustomEntityDescriptor CuDes = descriptor;
                CustomSubEntityManager<Policy> CSDMManag = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(CuDes);
                // The kept IDs shrink to the intersection before the entities are fetched.
                InternalKeys = TrimGuids(TempKeys, e);
                Guid[] ContactGuids = new Guid[InternalKeys.Length];
                CustomEntityList<Policy> CELCE = CSDMManag.GetCustomEntitiesByID(null, InternalKeys);

                try
                {
                    // Each entity maps to the ID of its first linked contact; the first entity
                    // without one ends the loop, and the remaining slots keep their default value.
                    for (int S = 0; S < InternalKeys.Length; S++)
                    {
                        ContactGuids[S] = CELCE[S].GetContacts((SortCriteria[])null)[0].ID;
                    }
                }
                catch { }

                ContactList CCS = QBCore._act.ActFramework.Contacts.GetContactsByID(null, ContactGuids);
                QBCore._act.ApplicationState.SetCurrentContactList(CCS, null);

                bool lsrt = CCS.Count > 1;
                if (lsrt)
                {
                    QBCore._act.UIContactManager.ShowListView();
                }
                else
                {
                    QBCore._act.UIContactManager.ShowContact(CCS[0]);
                }
                return;
            }

            if (Section)
            {
                if (RType != RecordType.Contact)
                {
                    return;
                }

                // Example: 3 kept IDs and 2 new ones give 5 slots, with the kept IDs first.
                TempKeys = new Guid[InternalKeys.Length + EntityGuids.Length];
                int u = 0;
                for (int S = 0; S < InternalKeys.Length; S++)
                {
                    TempKeys[u] = InternalKeys[S];
                    u++;
                }
                for (int S = 0; S < EntityGuids.Length; S++)
                {
                    TempKeys[u] = EntityGuids[S];
                    u++;
                }
                InternalKeys = TempKeys;

                // New contacts are added after those already in the current list; repeated IDs are
                // not removed here.
                ContactList Current = QBCore._act.ApplicationState.CurrentContactList;
                Guid[] AllGuids = new Guid[Guids.Length + Current.Count];
                int q = 0;
                for (int S = 0; S < Current.Count; S++)
                {
                    AllGuids[q] = Current[S].ID;
                    q++;
                }
                for (int S = 0; S < Guids.Length; S++)
                {
                    AllGuids[q] = Guids[S];
                    q++;
                }

                ContactList CCS = QBCore._act.ActFramework.Contacts.GetContactsByID(null, AllGuids);
                QBCore._act.ApplicationState.SetCurrentContactList(CCS, null);

                bool lsrt = CCS.Count > 1;

                if (lsrt)
                {
                    QBCore._act.UIContactManager.ShowListView();
                }
                else
                {
                    QBCore._act.UIContactManager.ShowContact(CCS[0]);
                }
            }
        }

        public void LookupForm_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Closes without changing InternalKeys or QBCore.TempKeys.
        /// </summary>
        public void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Date editors are enabled only while the filter is checked; the scan reads the checkbox
        /// itself, not the editors' enabled state.
        /// </summary>
        public void chk_DateFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            bool Dt = chk_DateFilter.Checked;
            if (Dt)
            {
                dtm_Start.Enabled = true;
                dtm_End.Enabled = true;
                return;
            }
            dtm_Start.Enabled = false;
            dtm_End.Enabled = false;
        }

        /// <summary>
        /// When disposing, disposes the component container if one exists, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            bool p = disposing;

            if (p)
            {
                bool c = components != null;

                if (c)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls; the progress box starts hidden, Enter clicks Lookup
        /// through AcceptButton, and Escape clicks Cancel through CancelButton.
        /// </summary>
        public void InitializeComponent()
        {
            grp_Value = new System.Windows.Forms.GroupBox();
            txt_Lookup = new DevExpress.XtraEditors.ComboBoxEdit();
            grp_Progress = new System.Windows.Forms.GroupBox();
            toolStripProgressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            dtm_End = new DevExpress.XtraEditors.DateEdit();
            dtm_Start = new DevExpress.XtraEditors.DateEdit();
            chk_DateFilter = new System.Windows.Forms.CheckBox();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            btn_Lookup = new System.Windows.Forms.Button();
            btn_Cancel = new System.Windows.Forms.Button();
            grp_Value.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.txt_Lookup.Properties).BeginInit();
            grp_Progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.toolStripProgressBar1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_End.Properties.VistaTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_End.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_Start.Properties.VistaTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_Start.Properties).BeginInit();
            SuspendLayout();
            // 
            // grp_Value
            // 
            grp_Value.Controls.Add(txt_Lookup);
            grp_Value.Controls.Add(grp_Progress);
            grp_Value.Controls.Add(labelControl3);
            grp_Value.Controls.Add(labelControl2);
            grp_Value.Controls.Add(dtm_End);
            grp_Value.Controls.Add(dtm_Start);
            grp_Value.Controls.Add(chk_DateFilter);
            grp_Value.Controls.Add(labelControl1);
            grp_Value.Location = new System.Drawing.Point(12, 12);
            grp_Value.Name = "grp_Value";
            grp_Value.Size = new System.Drawing.Size(297, 120);
            grp_Value.TabIndex = 1;
            grp_Value.TabStop = false;
            grp_Value.Text = "Select an Option";
            // 
            // txt_Lookup
            // 
            txt_Lookup.Location = new System.Drawing.Point(92, 19);
            txt_Lookup.Name = "txt_Lookup";
            txt_Lookup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            txt_Lookup.Properties.Sorted = true;
            txt_Lookup.Size = new System.Drawing.Size(199, 20);
            txt_Lookup.TabIndex = 25;
            // 
            // grp_Progress
            // 
            grp_Progress.Controls.Add(toolStripProgressBar1);
            grp_Progress.Location = new System.Drawing.Point(0, 76);
            grp_Progress.Name = "grp_Progress";
            grp_Progress.Size = new System.Drawing.Size(297, 44);
            grp_Progress.TabIndex = 5;
            grp_Progress.TabStop = false;
            grp_Progress.Text = "Please Wait ...";
            grp_Progress.Visible = false;
            // 
            // toolStripProgressBar1
            // 
            toolStripProgressBar1.Location = new System.Drawing.Point(6, 16);
            toolStripProgressBar1.Name = "toolStripProgressBar1";
            toolStripProgressBar1.Properties.EndColor = System.Drawing.Color.DodgerBlue;
            toolStripProgressBar1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            toolStripProgressBar1.Properties.StartColor = System.Drawing.Color.RoyalBlue;
            toolStripProgressBar1.Size = new System.Drawing.Size(285, 18);
            toolStripProgressBar1.TabIndex = 0;
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(16, 93);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(44, 13);
            labelControl3.TabIndex = 24;
            labelControl3.Text = "End Date";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(16, 70);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(50, 13);
            labelControl2.TabIndex = 23;
            labelControl2.Text = "Start Date";
            // 
            // dtm_End
            // 
            dtm_End.EditValue = null;
            dtm_End.Location = new System.Drawing.Point(123, 90);
            dtm_End.Name = "dtm_End";
            dtm_End.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            dtm_End.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            dtm_End.Size = new System.Drawing.Size(168, 20);
            dtm_End.TabIndex = 22;
            // 
            // dtm_Start
            // 
            dtm_Start.EditValue = null;
            dtm_Start.Location = new System.Drawing.Point(123, 67);
            dtm_Start.Name = "dtm_Start";
            dtm_Start.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            dtm_Start.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            dtm_Start.Size = new System.Drawing.Size(168, 20);
            dtm_Start.TabIndex = 21;
            // 
            // chk_DateFilter
            // 
            chk_DateFilter.AutoSize = true;
            chk_DateFilter.Location = new System.Drawing.Point(16, 45);
            chk_DateFilter.Name = "chk_DateFilter";
            chk_DateFilter.Size = new System.Drawing.Size(88, 17);
            chk_DateFilter.TabIndex = 20;
            chk_DateFilter.Text = "Enable Filter";
            chk_DateFilter.UseVisualStyleBackColor = true;
            chk_DateFilter.CheckedChanged += new System.EventHandler(chk_DateFilter_CheckedChanged);
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(16, 22);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(22, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Filter";
            // 
            // btn_Lookup
            // 
            btn_Lookup.Location = new System.Drawing.Point(149, 143);
            btn_Lookup.Name = "btn_Lookup";
            btn_Lookup.Size = new System.Drawing.Size(78, 23);
            btn_Lookup.TabIndex = 2;
            btn_Lookup.Text = "Lookup";
            btn_Lookup.UseVisualStyleBackColor = true;
            btn_Lookup.Click += new System.EventHandler(btn_Lookup_Click);
            // 
            // btn_Cancel
            // 
            btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btn_Cancel.Location = new System.Drawing.Point(233, 143);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(76, 23);
            btn_Cancel.TabIndex = 4;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += new System.EventHandler(btn_Cancel_Click);
            // 
            // LookupForm
            // 
            AcceptButton = btn_Lookup;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            ClientSize = new System.Drawing.Size(321, 172);
            Controls.Add(btn_Lookup);
            Controls.Add(btn_Cancel);
            Controls.Add(grp_Value);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "LookupForm";
            ShowIcon = false;
            Text = "Please select an option";
            Load += new System.EventHandler(LookupForm_Load);
            grp_Value.ResumeLayout(false);
            grp_Value.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.txt_Lookup.Properties).EndInit();
            grp_Progress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.toolStripProgressBar1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_End.Properties.VistaTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_End.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_Start.Properties.VistaTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dtm_Start.Properties).EndInit();
            ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent: txt_Lookup holds the filter text, and dtm_Start
        /// and dtm_End bound the date range.
        /// </summary>
        public System.Windows.Forms.GroupBox grp_Value;
        public System.Windows.Forms.Button btn_Lookup;
        public System.Windows.Forms.Button btn_Cancel;
        public System.Windows.Forms.GroupBox grp_Progress;
        public DevExpress.XtraEditors.ProgressBarControl toolStripProgressBar1;
        public System.Windows.Forms.CheckBox chk_DateFilter;
        public LabelControl labelControl1;
        public DateEdit dtm_End;
        public DateEdit dtm_Start;
        public LabelControl labelControl3;
        public LabelControl labelControl2;
        public ComboBoxEdit txt_Lookup;
        public System.ComponentModel.IContainer components;
    }
}
