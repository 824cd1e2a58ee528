/*
 * Adds two custom entities under Contact and attaches their fields, all on the UI thread inside
 * one logon and one schema-change lock. Two local descriptors drive the flow. The one for
 * sq_Toolbox is found by a scan or created, and the one for sq_ToolboxSettings is created
 * directly. Each group of field adds runs only when its own descriptor is non-null. The sq_Toolbox
 * group is split across two sessions, with an unlock, logoff, logon and relock between them and a
 * fresh descriptor lookup after it. Each add sits in its own try, so the method reaches the final
 * unlock and logoff unless a session or lock call outside those blocks throws.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class BuildFields : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Prepares the custom tables for syncing. It logs on with the typed credentials, holds a
        /// schema-change lock, makes sure "sq_Toolbox" and "sq_ToolboxSettings" exist, adds their
        /// fields one at a time, then unlocks and logs off. It can be run again: adding a field
        /// that already exists throws, and that error is logged or ignored without stopping the
        /// remaining fields.
        /// </summary>
        public void BuildTable()
        {
            // Set the status text to indicate we are building the table.
            lbl_status.SetText("Creating Toolbox table...");
            // DoEvents lets the status label repaint during the long run. It also processes any
            // other queued UI input while the database lock is held.
            Application.DoEvents();
            // The username and password come from this form. The server and database come from the
            // current QBCore._act session, so the schema work runs as a separate logon to the same
            // database.
            Framework.LogOn(GetControlText(txt_Username), GetControlText(txt_Password), QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            // The SchemaChange lock is held for every create and add below. It is released at the
            // end of the method, and also around the re-logon step.
            Framework.Database.LockDatabase(Act.Framework.DatabaseLockReason.SchemaChange);

            // Holds the sq_Toolbox descriptor. The first scan sets it, creation sets it if the
            // scan finds nothing, and the lookup after the re-logon can replace it. Every field in
            // the sq_Toolbox group is attached to whatever this variable holds at the moment that
            // field is added.
            Act.Framework.CustomEntities.CustomEntityDescriptor exists = null;
            // Holds the sq_ToolboxSettings descriptor. Nothing in this method searches for an
            // existing one, so it is still null when the check further down runs.
            Act.Framework.CustomEntities.CustomEntityDescriptor toolboxSettings = null;

            // The scan has an empty catch. If reading or walking the descriptors throws part way,
            // any match already assigned is kept. If nothing was assigned yet, "exists" stays null
            // and the creation step below runs.
            try
            {
                // Only descriptors for the Global record type are read. ToArray takes the whole
                // sequence once, before the loop walks it.
                Act.Framework.CustomEntities.CustomEntityDescriptor[] descriptors = Framework.CustomEntities.GetCustomEntityDescriptors(Act.Framework.RecordType.Global).ToArray();

                // Every descriptor is checked, so if several match, the last match in the list
                // wins. A match may come from the entity name or from the underlying table name
                // "Toolbox".
                foreach (Act.Framework.CustomEntities.CustomEntityDescriptor bb in descriptors)
                {
                    // Name and table name are tested in one if/else chain, so a descriptor that
                    // matches on both is assigned once. For example, if descriptor A is named
                    // sq_Toolbox and a later descriptor B only has table name Toolbox, the loop
                    // assigns A and then B, so "exists" ends as B.
                    if (bb.Name == "sq_Toolbox")
                    {
                        exists = bb;
                    }
                    else if (bb.TableName == "Toolbox")
                    {
                        exists = bb;
                    }
                }
            }
            catch
            {
            }

            // If the lookup threw, the empty catch above leaves "exists" null, so creation is
            // attempted here too.
            if (exists == null)
            {
                // Runs with the schema lock taken above still held. The descriptor this call
                // returns is used as it is for every field added before the reconnect, without
                // being looked up again.
                try
                {
                    // If creation fails, the error is shown and "exists" stays null. That skips
                    // every "sq_Toolbox" field, including the second session, and goes straight to
                    // the final unlock.
                    exists = Framework.CustomEntities.CreateCustomEntity("sq_Toolbox", "sq_Toolbox", Act.Framework.CustomEntities.ParentEntity.Contact, true, "sq_Toolbox");
                }
                catch (Exception ex)
                {
                    // ex.ToString() shows the exception type and stack trace as well as the
                    // message. The logger calls further down record only ex.Message.
                    MessageBox.Show(ex.ToString());
                }
            }

            // This check is always true here, because toolboxSettings starts as null and nothing
            // assigns it before this point. Creation is therefore attempted every time the method
            // runs.
            if (toolboxSettings == null)
            {
                // If this create throws, toolboxSettings stays null and all seven settings fields
                // below are skipped. The sq_Toolbox group after them still runs, because it
                // depends only on "exists".
                try
                {
                    // Both new entities have Contact as their parent and pass the same final
                    // argument, "sq_Toolbox".
                    toolboxSettings = Framework.CustomEntities.CreateCustomEntity("sq_ToolboxSettings", "sq_ToolboxSettings", Act.Framework.CustomEntities.ParentEntity.Contact, true, "sq_Toolbox");
                }
                catch (Exception ex)
                {
                    // This call uses the overload without an owner window, so the box is not tied
                    // to this form.
                    MessageBox.Show(ex.ToString());
                }
            }

            // Each field has its own try block, so one failure never stops the fields after it.
            // Failures in this group are written to the log.
            if (toolboxSettings != null)
            {
                // The settings group runs before the sq_Toolbox group, even though sq_Toolbox was
                // resolved first. Both groups use the lock and session taken at the top of the
                // method.
                try
                {
                    // This first status text names the table, not the field being added. The later
                    // steps in this group name their own field.
                    lbl_status.SetText("Creating Toolbox fields...");
                    Application.DoEvents();
                    // The field name is passed as both of the first two constructor arguments,
                    // followed by the owning entity descriptor and a data type. Every field in
                    // this method is built the same way and has AllowBlank set to true before it
                    // is added.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("SyncKey", "SyncKey", toolboxSettings, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    // This field gets length 50, as does every text field in this method except
                    // SyncVersion (10) and EntityName (250).
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    // Fields.Add runs with the schema lock still held. If it throws, only
                    // ex.Message is written to the log at ERROR level, and the next field is still
                    // tried.
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating SyncVersion field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("SyncVersion", "SyncVersion", toolboxSettings, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(10);
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating FreeFreight field...");
                    Application.DoEvents();
                    // Boolean and DateTime fields get no length or precision attribute; the only
                    // thing set on them is AllowBlank.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("FreeFreight", "FreeFreight", toolboxSettings, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating SyncDate field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("SyncDate", "SyncDate", toolboxSettings, Act.Framework.Database.FieldDataType.DateTime);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating CreditLimit field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("CreditLimit", "CreditLimit", toolboxSettings, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    // Every Decimal field in this method is given the same
                    // DecimalPrecisionAttribute(16, 2). The Money fields further down set no
                    // precision attribute at all.
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating DiscountRate field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("DiscountRate", "DiscountRate", toolboxSettings, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }

                try
                {
                    lbl_status.SetText("Creating CountRequired field...");
                    Application.DoEvents();
                    // CountRequired is also added to the sq_Toolbox entity below, with the same
                    // type and precision. The two adds go to different descriptors, so one does
                    // not affect the other.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("CountRequired", "CountRequired", toolboxSettings, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch (Exception ex)
                {
                    Classes.Logger.Instance.Log("Error creating field: " + ex.Message, Classes.LogLevel.ERROR);
                }
            }

            // Failures in this group are swallowed without logging. A field that already exists or
            // is rejected leaves no trace.
            if (exists != null)
            {
                try
                {
                    // From here on, a failed add is swallowed by an empty catch. The status label
                    // is then the only sign of which field was reached: its text is set before the
                    // add and does not change if the add fails.
                    lbl_status.SetText("Creating EntityName field...");
                    Application.DoEvents();
                    // Each field in this part of the group takes "exists" as its entity. They
                    // therefore attach to whichever descriptor the first scan found or the create
                    // call returned.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("EntityName", "EntityName", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(250);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Contact field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Contact", "Contact", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099", "Print1099", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Telephone field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Telephone", "Telephone", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Open_Balance field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Open_Balance", "Open_Balance", exists, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Order_limit field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Order_limit", "Order_limit", exists, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating HandlingFee field...");
                    Application.DoEvents();
                    // HandlingFee uses the Money type with no length or precision attribute, the
                    // same as FreeFreightTotal and Total further down.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("HandlingFee", "HandlingFee", exists, Act.Framework.Database.FieldDataType.Money);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating CountRequired field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("CountRequired", "CountRequired", exists, Act.Framework.Database.FieldDataType.Decimal);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.DecimalPrecision] = new Act.Framework.Database.DecimalPrecisionAttribute(16, 2);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099", "Print1099", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box1 field...");
                    Application.DoEvents();
                    // The Print1099Box fields follow the same Boolean pattern, for boxes 1, 3, 4,
                    // 5, 6, 7, 9, 10, 12, 14, 15 and 16, and then one named Print1099Box with no
                    // number.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box1", "Print1099Box1", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box3 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box3", "Print1099Box3", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box4 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box4", "Print1099Box4", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box5 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box5", "Print1099Box5", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box6 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box6", "Print1099Box6", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box7 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box7", "Print1099Box7", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box9 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box9", "Print1099Box9", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box10 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box10", "Print1099Box10", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box12 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box12", "Print1099Box12", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box14 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box14", "Print1099Box14", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box15 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box15", "Print1099Box15", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box16 field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box16", "Print1099Box16", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Print1099Box field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Print1099Box", "Print1099Box", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating FreeFreightTotal field...");
                    Application.DoEvents();
                    // This is the last field of the first session. Every add up to here runs under
                    // the logon and lock taken at the start of the method.
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("FreeFreightTotal", "FreeFreightTotal", exists, Act.Framework.Database.FieldDataType.Money);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                // The remaining fields are added on a new session. The database is unlocked,
                // logged off, logged back on with the same credentials and locked again. The
                // "sq_Toolbox" descriptor is then read again before any more fields are attached
                // to it.
                Framework.Database.UnlockDatabase();
                // The logoff comes after the unlock, so no schema lock is held across it. The
                // logon that follows reads the username and password boxes again, so any text
                // typed while DoEvents was pumping messages is used here.
                Framework.LogOff();
                // These four calls are not inside a try. If any of them throws, the method leaves
                // before the final unlock and logoff, and none of the later fields is added.
                Framework.LogOn(GetControlText(txt_Username), GetControlText(txt_Password), QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
                // The lock is taken again before any further field is added, so the rest of the
                // group runs under a schema-change lock just as the first part did.
                Framework.Database.LockDatabase(Act.Framework.DatabaseLockReason.SchemaChange);

                try
                {
                    // This second lookup matches only by the name "sq_Toolbox", not by table name
                    // "Toolbox". If nothing matches or the lookup throws, "exists" keeps the
                    // descriptor found or created earlier.
                    Act.Framework.CustomEntities.CustomEntityDescriptor[] descriptors = Framework.CustomEntities.GetCustomEntityDescriptors(Act.Framework.RecordType.Global).ToArray();

                    // This scan has no table-name branch. A descriptor that was found earlier only
                    // through the table name Toolbox is replaced only if some descriptor is named
                    // sq_Toolbox.
                    foreach (Act.Framework.CustomEntities.CustomEntityDescriptor bb in descriptors)
                    {
                        if (bb.Name == "sq_Toolbox")
                        {
                            exists = bb;
                        }
                    }
                }
                catch
                {
                }

                // If the new scan finds no match, or throws, the adds below use the descriptor
                // object obtained in the session that has just been closed.
                try
                {
                    lbl_status.SetText("Creating Total field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Total", "Total", exists, Act.Framework.Database.FieldDataType.Money);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    // While TaxCode is being added, the label shows the same table-level text that
                    // was used for the first settings field, not the name of this field.
                    lbl_status.SetText("Creating Toolbox fields...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("TaxCode", "TaxCode", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating TaxGroup field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("TaxGroup", "TaxGroup", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating SendVia field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("SendVia", "SendVia", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating PriceLevel field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("PriceLevel", "PriceLevel", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating AccountTerms field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("AccountTerms", "AccountTerms", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Name field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Name", "Name", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating ShippingCarrier field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("ShippingCarrier", "ShippingCarrier", exists, Act.Framework.Database.FieldDataType.Text);
                    field.AllowBlank = true;
                    field.Attributes[Act.Framework.Database.FieldProperty.Length] = new Act.Framework.Database.LengthAttribute(50);
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Usepaypal field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Usepaypal", "Usepaypal", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating Check_TermsPreference field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("Check_TermsPreference", "Check_TermsPreference", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    Framework.Fields.Add(field);
                }
                catch
                {
                }

                try
                {
                    lbl_status.SetText("Creating ShippingRate field...");
                    Application.DoEvents();
                    Act.Framework.Database.FieldDescriptor field = new Act.Framework.Database.FieldDescriptor("ShippingRate", "ShippingRate", exists, Act.Framework.Database.FieldDataType.Boolean);
                    field.AllowBlank = true;
                    // This is the last field of the method. Control then falls through to the
                    // final status update, the unlock and the logoff.
                    Framework.Fields.Add(field);
                }
                catch
                {
                }
            }

            // This point is reached on every path through the table checks, so the lock taken
            // above is released and the session ended here.
            lbl_status.SetText("Toolbox table is ready.");
            // DoEvents lets the final status text paint before the unlock and logoff run.
            Application.DoEvents();
            // The lock is released before the logoff, in the same order used at the reconnect
            // inside the sq_Toolbox group.
            Framework.Database.UnlockDatabase();
            // No logon follows, so Framework is left logged off when the method returns. Any
            // caller that uses Framework afterwards has to log on again first.
            Framework.LogOff();
        }
    }
}
