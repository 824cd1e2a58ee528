/*
 * Checks a fixed list of field names against the connected database and creates each one that does
 * not exist yet. Each name is a numeric constant turned into text by Conversions.ToString. For
 * each name it asks FindField (GetField in one case) and, only on a null result, updates the
 * status label and calls the create helper for that field's kind. All lookups and creates run
 * under a SchemaChange lock. Between the four batches of names the method unlocks, logs the
 * Framework off, logs back on with the form's credentials and the host and database of
 * QBCore._act.Database, then locks again. At the end it unlocks and logs off without logging on,
 * so the Framework is left logged off when BuildContact returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using DevExpress.XtraEditors;
using Microsoft.VisualBasic.CompilerServices;

namespace QBImportTable
{
	public partial class BuildFields : XtraForm
	{
		/// <summary>
		/// NoInlining stops the JIT from inlining BuildContact into its caller, so it always runs
		/// as its own frame and appears under its own name in stack traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildContact()
		{
			// The first status text is set before the lock is requested. The DoEvents after it
			// lets the label repaint now, since the rest of the method runs on the UI thread and
			// the form would otherwise show nothing new until the method returns.
			lbl_status.Text = Conversions.ToString(7022);
			// Application.DoEvents handles every pending window message, not only the repaint.
			// Other handlers of this form, such as clicks or closing, can therefore run in the
			// middle of BuildContact here and at every later DoEvents call.
			Application.DoEvents();
			// The lock is taken before the first FindField, so every lookup and create in the
			// first batch runs under it. It stays held until the UnlockDatabase in the first
			// re-logon cycle.
			Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
			// Each field is handled in its own try so that a failed lookup or create skips only
			// that field and the next one is still attempted. A failure on the first field is
			// shown in a message box; for the others the error is recorded and then cleared at
			// once, so nothing about them is kept or shown afterwards.
			try
			{
				// A null result from FindField is the only thing that leads to a create. An
				// existing field is skipped with no status update, so a later run of BuildContact
				// creates only the names FindField still reports as absent, and the label keeps
				// its earlier text for the skipped ones.
				bool flag = FindField(Conversions.ToString(9038)) == null;
				if (flag)
				{
					// The status text is picked per field and shown just before that field's
					// create call. DoEvents repaints it first, so the label shows this step's text
					// while the create runs.
					lbl_status.Text = Conversions.ToString(9074);
					Application.DoEvents();
					// This is the only CreateCharField call in the method that passes a second
					// argument, 255. Every other CreateCharField call uses the one-argument form.
					this.CreateCharField(Conversions.ToString(9038), 255);
				}
			}
			catch (Exception projectError)
			{
				// SetProjectError followed at once by ClearProjectError leaves the error state
				// empty; the exception is shown so that a field left missing does not pass unseen.
				ProjectData.SetProjectError(projectError);
				ProjectData.ClearProjectError();
				MessageBox.Show(this, projectError.Message);
			}
			// From the second field on, the catch leaves nothing behind. The only sign that a
			// create failed is that FindField still returns null for that name on a later run.
			try
			{
				bool flag2 = FindField(Conversions.ToString(9132)) == null;
				if (flag2)
				{
					lbl_status.Text = Conversions.ToString(9164);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(9132));
				}
			}
			catch (Exception projectError2)
			{
				ProjectData.SetProjectError(projectError2);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag3 = FindField(Conversions.ToString(9218)) == null;
				if (flag3)
				{
					lbl_status.Text = Conversions.ToString(9236);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(9218));
				}
			}
			catch (Exception projectError3)
			{
				ProjectData.SetProjectError(projectError3);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag4 = FindField(Conversions.ToString(9276)) == null;
				if (flag4)
				{
					lbl_status.Text = Conversions.ToString(9308);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(9276));
				}
			}
			catch (Exception projectError4)
			{
				ProjectData.SetProjectError(projectError4);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag5 = FindField(Conversions.ToString(9362)) == null;
				if (flag5)
				{
					lbl_status.Text = Conversions.ToString(9390);
					Application.DoEvents();
					// CreateField is the helper used for most names in this method. The helper a
					// name gets is fixed in its own block, so changing a field's kind means
					// changing the call in that block, not the name constant.
					this.CreateField(Conversions.ToString(9362));
				}
			}
			catch (Exception projectError5)
			{
				ProjectData.SetProjectError(projectError5);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag6 = FindField(Conversions.ToString(9440)) == null;
				if (flag6)
				{
					lbl_status.Text = Conversions.ToString(9480);
					Application.DoEvents();
					// Date fields go through CreateFieldDate. This block and the ones for 10608
					// and 12658 are the only three date creates in the method.
					this.CreateFieldDate(Conversions.ToString(9440));
				}
			}
			catch (Exception projectError6)
			{
				ProjectData.SetProjectError(projectError6);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag7 = FindField(Conversions.ToString(9542)) == null;
				if (flag7)
				{
					lbl_status.Text = Conversions.ToString(9574);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(9542));
				}
			}
			catch (Exception projectError7)
			{
				ProjectData.SetProjectError(projectError7);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag8 = FindField(Conversions.ToString(9628)) == null;
				if (flag8)
				{
					lbl_status.Text = Conversions.ToString(9666);
					Application.DoEvents();
					// The only yes/no field in the method is created here, through
					// CreateYesNoField.
					this.CreateYesNoField(Conversions.ToString(9628));
				}
			}
			catch (Exception projectError8)
			{
				ProjectData.SetProjectError(projectError8);
				ProjectData.ClearProjectError();
			}
			try
			{
				// Unlike every other block, this one checks its name with GetField rather than
				// FindField. On a null result it creates the field with CreateCompCharField.
				bool flag9 = GetField(Conversions.ToString(9726)) == null;
				if (flag9)
				{
					lbl_status.Text = Conversions.ToString(9756);
					Application.DoEvents();
					this.CreateCompCharField(Conversions.ToString(9726));
				}
			}
			catch (Exception projectError9)
			{
				ProjectData.SetProjectError(projectError9);
				ProjectData.ClearProjectError();
			}
			try
			{
				// The same name, 9726, is checked a second time, now with FindField.
				// CreatePriCharField runs only if FindField still returns null after the block
				// above has run. Both blocks set the same status text, 9756, and because they are
				// separate try statements, a failure in the block above does not stop this one
				// from being tried.
				bool flag10 = FindField(Conversions.ToString(9726)) == null;
				if (flag10)
				{
					lbl_status.Text = Conversions.ToString(9756);
					Application.DoEvents();
					this.CreatePriCharField(Conversions.ToString(9726));
				}
			}
			catch (Exception projectError10)
			{
				ProjectData.SetProjectError(projectError10);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag11 = FindField(Conversions.ToString(9808)) == null;
				if (flag11)
				{
					lbl_status.Text = Conversions.ToString(9826);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(9808));
				}
			}
			catch (Exception projectError11)
			{
				ProjectData.SetProjectError(projectError11);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag12 = FindField(Conversions.ToString(9866)) == null;
				if (flag12)
				{
					lbl_status.Text = Conversions.ToString(9886);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(9866));
				}
			}
			catch (Exception projectError12)
			{
				ProjectData.SetProjectError(projectError12);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag13 = FindField(Conversions.ToString(9928)) == null;
				if (flag13)
				{
					lbl_status.Text = Conversions.ToString(9948);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(9928));
				}
			}
			catch (Exception projectError13)
			{
				ProjectData.SetProjectError(projectError13);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag14 = FindField(Conversions.ToString(9990)) == null;
				if (flag14)
				{
					lbl_status.Text = Conversions.ToString(10004);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(9990));
				}
			}
			catch (Exception projectError14)
			{
				ProjectData.SetProjectError(projectError14);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag15 = FindField(Conversions.ToString(10040)) == null;
				if (flag15)
				{
					lbl_status.Text = Conversions.ToString(10056);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10040));
				}
			}
			catch (Exception projectError15)
			{
				ProjectData.SetProjectError(projectError15);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag16 = FindField(Conversions.ToString(10094)) == null;
				if (flag16)
				{
					lbl_status.Text = Conversions.ToString(10132);
					Application.DoEvents();
					// CreateCharField is used for this name and for the next one, 10192, rather
					// than CreateField. Each block picks its helper independently of its
					// neighbours.
					this.CreateCharField(Conversions.ToString(10094));
				}
			}
			catch (Exception projectError16)
			{
				ProjectData.SetProjectError(projectError16);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag17 = FindField(Conversions.ToString(10192)) == null;
				if (flag17)
				{
					lbl_status.Text = Conversions.ToString(10208);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(10192));
				}
			}
			catch (Exception projectError17)
			{
				ProjectData.SetProjectError(projectError17);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag18 = FindField(Conversions.ToString(10246)) == null;
				if (flag18)
				{
					lbl_status.Text = Conversions.ToString(10284);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10246));
				}
			}
			catch (Exception projectError18)
			{
				ProjectData.SetProjectError(projectError18);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag19 = FindField(Conversions.ToString(10344)) == null;
				if (flag19)
				{
					lbl_status.Text = Conversions.ToString(10380);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10344));
				}
			}
			catch (Exception projectError19)
			{
				ProjectData.SetProjectError(projectError19);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag20 = FindField(Conversions.ToString(10438)) == null;
				if (flag20)
				{
					lbl_status.Text = Conversions.ToString(10458);
					Application.DoEvents();
					this.CreateCharField(Conversions.ToString(10438));
				}
			}
			catch (Exception projectError20)
			{
				ProjectData.SetProjectError(projectError20);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag21 = FindField(Conversions.ToString(10500)) == null;
				if (flag21)
				{
					lbl_status.Text = Conversions.ToString(10534);
					Application.DoEvents();
					// Last name of the first batch. Every field after this point is looked up and
					// created only after the re-logon below has run.
					this.CreateField(Conversions.ToString(10500));
				}
			}
			catch (Exception projectError21)
			{
				ProjectData.SetProjectError(projectError21);
				ProjectData.ClearProjectError();
			}
			try
			{
				// The first re-logon cycle sits in a try whose catch discards the error, and its
				// steps depend on each other. If UnlockDatabase or LogOff throws, the later steps
				// are skipped and the second batch runs on the existing session. If LogOn throws,
				// LockDatabase is skipped as well and the second batch runs with no lock taken
				// here. The status text 8042 is shared by all three cycles.
				lbl_status.Text = Conversions.ToString(8042);
				Application.DoEvents();
				// The unlock comes before LogOff, and LockDatabase is called again only after
				// LogOn. The new lock is therefore taken on the session that the next batch's
				// fields are created in.
				Framework.Database.UnlockDatabase();
				Framework.LogOff();
				// LogOn reads the username and password from txt_Username and txt_Password through
				// GetControlText at this moment. The host and database names come from
				// QBCore._act.Database, so the session reopens on whatever those text boxes and
				// that object hold when this line runs.
				Framework.LogOn(GetControlText(txt_Username), GetControlText(txt_Password), QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
				Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
			}
			catch (Exception projectError22)
			{
				ProjectData.SetProjectError(projectError22);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag22 = FindField(Conversions.ToString(10590)) == null;
				if (flag22)
				{
					// Status text 8002 is not unique to this field. The blocks for 11620 and 12512
					// show the same text, so the label looks the same while any of these three is
					// being created.
					lbl_status.Text = Conversions.ToString(8002);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10590));
				}
			}
			catch (Exception projectError23)
			{
				ProjectData.SetProjectError(projectError23);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag23 = FindField(Conversions.ToString(10608)) == null;
				if (flag23)
				{
					lbl_status.Text = Conversions.ToString(10646);
					Application.DoEvents();
					// Second of the three date fields. It follows the same check-then-create steps
					// as the date field for 9440 in the first batch.
					this.CreateFieldDate(Conversions.ToString(10608));
				}
			}
			catch (Exception projectError24)
			{
				ProjectData.SetProjectError(projectError24);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag24 = FindField(Conversions.ToString(10706)) == null;
				if (flag24)
				{
					lbl_status.Text = Conversions.ToString(10730);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10706));
				}
			}
			catch (Exception projectError25)
			{
				ProjectData.SetProjectError(projectError25);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag25 = FindField(Conversions.ToString(10776)) == null;
				if (flag25)
				{
					lbl_status.Text = Conversions.ToString(10800);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10776));
				}
			}
			catch (Exception projectError26)
			{
				ProjectData.SetProjectError(projectError26);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag26 = FindField(Conversions.ToString(10846)) == null;
				if (flag26)
				{
					lbl_status.Text = Conversions.ToString(10870);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10846));
				}
			}
			catch (Exception projectError27)
			{
				ProjectData.SetProjectError(projectError27);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag27 = FindField(Conversions.ToString(10916)) == null;
				if (flag27)
				{
					lbl_status.Text = Conversions.ToString(10940);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10916));
				}
			}
			catch (Exception projectError28)
			{
				ProjectData.SetProjectError(projectError28);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag28 = FindField(Conversions.ToString(10986)) == null;
				if (flag28)
				{
					lbl_status.Text = Conversions.ToString(11010);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(10986));
				}
			}
			catch (Exception projectError29)
			{
				ProjectData.SetProjectError(projectError29);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag29 = FindField(Conversions.ToString(11056)) == null;
				if (flag29)
				{
					lbl_status.Text = Conversions.ToString(11080);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11056));
				}
			}
			catch (Exception projectError30)
			{
				ProjectData.SetProjectError(projectError30);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag30 = FindField(Conversions.ToString(11126)) == null;
				if (flag30)
				{
					lbl_status.Text = Conversions.ToString(11150);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11126));
				}
			}
			catch (Exception projectError31)
			{
				ProjectData.SetProjectError(projectError31);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag31 = FindField(Conversions.ToString(11196)) == null;
				if (flag31)
				{
					lbl_status.Text = Conversions.ToString(11220);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11196));
				}
			}
			catch (Exception projectError32)
			{
				ProjectData.SetProjectError(projectError32);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag32 = FindField(Conversions.ToString(11266)) == null;
				if (flag32)
				{
					lbl_status.Text = Conversions.ToString(11290);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11266));
				}
			}
			catch (Exception projectError33)
			{
				ProjectData.SetProjectError(projectError33);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag33 = FindField(Conversions.ToString(11336)) == null;
				if (flag33)
				{
					lbl_status.Text = Conversions.ToString(11360);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11336));
				}
			}
			catch (Exception projectError34)
			{
				ProjectData.SetProjectError(projectError34);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag34 = FindField(Conversions.ToString(11406)) == null;
				if (flag34)
				{
					lbl_status.Text = Conversions.ToString(11430);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11406));
				}
			}
			catch (Exception projectError35)
			{
				ProjectData.SetProjectError(projectError35);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag35 = FindField(Conversions.ToString(11476)) == null;
				if (flag35)
				{
					lbl_status.Text = Conversions.ToString(11500);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11476));
				}
			}
			catch (Exception projectError36)
			{
				ProjectData.SetProjectError(projectError36);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag36 = FindField(Conversions.ToString(11546)) == null;
				if (flag36)
				{
					lbl_status.Text = Conversions.ToString(11572);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11546));
				}
			}
			catch (Exception projectError37)
			{
				ProjectData.SetProjectError(projectError37);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag37 = FindField(Conversions.ToString(11620)) == null;
				if (flag37)
				{
					lbl_status.Text = Conversions.ToString(8002);
					Application.DoEvents();
					// Last field of the second batch. Its create finishes before the re-logon
					// below, which has no try. If that re-logon throws, whatever was created up to
					// here stays, but no later name is checked.
					this.CreateField(Conversions.ToString(11620));
				}
			}
			catch (Exception projectError38)
			{
				ProjectData.SetProjectError(projectError38);
				ProjectData.ClearProjectError();
			}
			// The second and third re-logon cycles, unlike the first, are not inside a try. An
			// exception from UnlockDatabase, LogOff, LogOn or LockDatabase here leaves
			// BuildContact at once: none of the later names are checked, and the final unlock and
			// log off are not reached.
			lbl_status.Text = Conversions.ToString(8042);
			Application.DoEvents();
			Framework.Database.UnlockDatabase();
			Framework.LogOff();
			// The credentials and database come from the same sources as in the first cycle. The
			// three cycles are written out separately, so any change to how the session is
			// reopened has to be made in each of them.
			Framework.LogOn(GetControlText(txt_Username), GetControlText(txt_Password), QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
			// The third batch starts under this lock. Every FindField and create from here to the
			// next cycle runs under it.
			Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
			try
			{
				bool flag38 = FindField(Conversions.ToString(11650)) == null;
				if (flag38)
				{
					lbl_status.Text = Conversions.ToString(11672);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11650));
				}
			}
			catch (Exception projectError39)
			{
				ProjectData.SetProjectError(projectError39);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag39 = FindField(Conversions.ToString(11716)) == null;
				if (flag39)
				{
					lbl_status.Text = Conversions.ToString(11738);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11716));
				}
			}
			catch (Exception projectError40)
			{
				ProjectData.SetProjectError(projectError40);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag40 = FindField(Conversions.ToString(11782)) == null;
				if (flag40)
				{
					lbl_status.Text = Conversions.ToString(11804);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11782));
				}
			}
			catch (Exception projectError41)
			{
				ProjectData.SetProjectError(projectError41);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag41 = FindField(Conversions.ToString(11848)) == null;
				if (flag41)
				{
					lbl_status.Text = Conversions.ToString(11870);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11848));
				}
			}
			catch (Exception projectError42)
			{
				ProjectData.SetProjectError(projectError42);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag42 = FindField(Conversions.ToString(11914)) == null;
				if (flag42)
				{
					lbl_status.Text = Conversions.ToString(11936);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11914));
				}
			}
			catch (Exception projectError43)
			{
				ProjectData.SetProjectError(projectError43);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag43 = FindField(Conversions.ToString(11980)) == null;
				if (flag43)
				{
					lbl_status.Text = Conversions.ToString(12002);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(11980));
				}
			}
			catch (Exception projectError44)
			{
				ProjectData.SetProjectError(projectError44);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag44 = FindField(Conversions.ToString(12046)) == null;
				if (flag44)
				{
					lbl_status.Text = Conversions.ToString(12068);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12046));
				}
			}
			catch (Exception projectError45)
			{
				ProjectData.SetProjectError(projectError45);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag45 = FindField(Conversions.ToString(12112)) == null;
				if (flag45)
				{
					lbl_status.Text = Conversions.ToString(12134);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12112));
				}
			}
			catch (Exception projectError46)
			{
				ProjectData.SetProjectError(projectError46);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag46 = FindField(Conversions.ToString(12178)) == null;
				if (flag46)
				{
					lbl_status.Text = Conversions.ToString(12200);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12178));
				}
			}
			catch (Exception projectError47)
			{
				ProjectData.SetProjectError(projectError47);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag47 = FindField(Conversions.ToString(12244)) == null;
				if (flag47)
				{
					lbl_status.Text = Conversions.ToString(12266);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12244));
				}
			}
			catch (Exception projectError48)
			{
				ProjectData.SetProjectError(projectError48);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag48 = FindField(Conversions.ToString(12310)) == null;
				if (flag48)
				{
					lbl_status.Text = Conversions.ToString(12332);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12310));
				}
			}
			catch (Exception projectError49)
			{
				ProjectData.SetProjectError(projectError49);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag49 = FindField(Conversions.ToString(12376)) == null;
				if (flag49)
				{
					lbl_status.Text = Conversions.ToString(12398);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12376));
				}
			}
			catch (Exception projectError50)
			{
				ProjectData.SetProjectError(projectError50);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag50 = FindField(Conversions.ToString(12442)) == null;
				if (flag50)
				{
					lbl_status.Text = Conversions.ToString(12466);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12442));
				}
			}
			catch (Exception projectError51)
			{
				ProjectData.SetProjectError(projectError51);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag51 = FindField(Conversions.ToString(12512)) == null;
				if (flag51)
				{
					lbl_status.Text = Conversions.ToString(8002);
					Application.DoEvents();
					// Last field of the third batch. It shares status text 8002 with the fields
					// for 10590 and 11620.
					this.CreateField(Conversions.ToString(12512));
				}
			}
			catch (Exception projectError52)
			{
				ProjectData.SetProjectError(projectError52);
				ProjectData.ClearProjectError();
			}
			// Third re-logon cycle, the same as the second in steps and order, with the same
			// outcome if any step throws.
			lbl_status.Text = Conversions.ToString(8042);
			Application.DoEvents();
			Framework.Database.UnlockDatabase();
			Framework.LogOff();
			Framework.LogOn(GetControlText(txt_Username), GetControlText(txt_Password), QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
			// The fourth and last batch runs under this lock, which only the UnlockDatabase at the
			// end of the method releases.
			Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
			try
			{
				bool flag52 = FindField(Conversions.ToString(12540)) == null;
				if (flag52)
				{
					lbl_status.Text = Conversions.ToString(12588);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12540));
				}
			}
			catch (Exception projectError53)
			{
				ProjectData.SetProjectError(projectError53);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag53 = FindField(Conversions.ToString(12658)) == null;
				if (flag53)
				{
					lbl_status.Text = Conversions.ToString(12702);
					Application.DoEvents();
					// Third and last date field, created with CreateFieldDate like the ones for
					// 9440 and 10608.
					this.CreateFieldDate(Conversions.ToString(12658));
				}
			}
			catch (Exception projectError54)
			{
				ProjectData.SetProjectError(projectError54);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag54 = FindField(Conversions.ToString(12768)) == null;
				if (flag54)
				{
					lbl_status.Text = Conversions.ToString(12788);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12768));
				}
			}
			catch (Exception projectError55)
			{
				ProjectData.SetProjectError(projectError55);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag55 = FindField(Conversions.ToString(12830)) == null;
				if (flag55)
				{
					lbl_status.Text = Conversions.ToString(12850);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12830));
				}
			}
			catch (Exception projectError56)
			{
				ProjectData.SetProjectError(projectError56);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag56 = FindField(Conversions.ToString(12892)) == null;
				if (flag56)
				{
					lbl_status.Text = Conversions.ToString(12912);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12892));
				}
			}
			catch (Exception projectError57)
			{
				ProjectData.SetProjectError(projectError57);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag57 = FindField(Conversions.ToString(12954)) == null;
				if (flag57)
				{
					lbl_status.Text = Conversions.ToString(12974);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(12954));
				}
			}
			catch (Exception projectError58)
			{
				ProjectData.SetProjectError(projectError58);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag58 = FindField(Conversions.ToString(13016)) == null;
				if (flag58)
				{
					lbl_status.Text = Conversions.ToString(13036);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13016));
				}
			}
			catch (Exception projectError59)
			{
				ProjectData.SetProjectError(projectError59);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag59 = FindField(Conversions.ToString(13078)) == null;
				if (flag59)
				{
					lbl_status.Text = Conversions.ToString(13098);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13078));
				}
			}
			catch (Exception projectError60)
			{
				ProjectData.SetProjectError(projectError60);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag60 = FindField(Conversions.ToString(13140)) == null;
				if (flag60)
				{
					lbl_status.Text = Conversions.ToString(13160);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13140));
				}
			}
			catch (Exception projectError61)
			{
				ProjectData.SetProjectError(projectError61);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag61 = FindField(Conversions.ToString(13202)) == null;
				if (flag61)
				{
					lbl_status.Text = Conversions.ToString(13222);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13202));
				}
			}
			catch (Exception projectError62)
			{
				ProjectData.SetProjectError(projectError62);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag62 = FindField(Conversions.ToString(13264)) == null;
				if (flag62)
				{
					lbl_status.Text = Conversions.ToString(13284);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13264));
				}
			}
			catch (Exception projectError63)
			{
				ProjectData.SetProjectError(projectError63);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag63 = FindField(Conversions.ToString(13326)) == null;
				if (flag63)
				{
					lbl_status.Text = Conversions.ToString(13346);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13326));
				}
			}
			catch (Exception projectError64)
			{
				ProjectData.SetProjectError(projectError64);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag64 = FindField(Conversions.ToString(13388)) == null;
				if (flag64)
				{
					lbl_status.Text = Conversions.ToString(13408);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13388));
				}
			}
			catch (Exception projectError65)
			{
				ProjectData.SetProjectError(projectError65);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag65 = FindField(Conversions.ToString(13450)) == null;
				if (flag65)
				{
					lbl_status.Text = Conversions.ToString(13470);
					Application.DoEvents();
					this.CreateField(Conversions.ToString(13450));
				}
			}
			catch (Exception projectError66)
			{
				ProjectData.SetProjectError(projectError66);
				ProjectData.ClearProjectError();
			}
			try
			{
				bool flag66 = FindField(Conversions.ToString(13512)) == null;
				if (flag66)
				{
					lbl_status.Text = Conversions.ToString(13534);
					Application.DoEvents();
					// Last name checked. After this block the method goes straight to releasing
					// the lock, whatever the outcome of the checks above, since every per-field
					// error has already been cleared.
					this.CreateField(Conversions.ToString(13512));
				}
			}
			catch (Exception projectError67)
			{
				ProjectData.SetProjectError(projectError67);
				ProjectData.ClearProjectError();
			}
			// The closing status text, 13578, differs from the 8042 shown by the re-logon cycles.
			// The label therefore reads differently for the final release than for an intermediate
			// one.
			lbl_status.Text = Conversions.ToString(13578);
			Application.DoEvents();
			// UnlockDatabase and LogOff end the method with no LogOn after them. The SchemaChange
			// lock is released, but the Framework session is closed, so any caller that uses
			// Framework after BuildContact has to log on again first.
			Framework.Database.UnlockDatabase();
			Framework.LogOff();
		}
	}
}
