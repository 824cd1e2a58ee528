/*
 * Runs the advanced lookup over the custom sub-entity table by testing every row against up to
 * four criteria lines, each giving a field, search text, a contains or not-contains choice and an
 * optional date range. Each line's result is folded left to right with the single And/Or choice
 * read from the first line. Matching rows are mapped to the contact, company or group they link
 * to, chosen by RType. LookupFinalize then gets the distinct records and every matching row key,
 * and InternalKeys is copied to TempKeys and QBCore.TempKeys. The field combos hold display names,
 * which FillLookupFields adds and the click maps back to field names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class AdvancedLookupForm
    {
        /// <summary>
        /// Finds the rows of the custom table that meet the criteria lines (a field, the text it
        /// must or must not contain, optionally a date range on that field; the lines joined by
        /// And/Or), shows the records they belong to as the new lookup and hands the rows' keys
        /// back through QBCore.TempKeys. LookupForm and LookupTrans do the same for one name or
        /// one transaction field.
        /// </summary>
        public void btn_Lookup_Click(object sender, EventArgs e)
        {
            // Disabled buttons raise no Click, so DoEvents in the scan cannot start a second run;
            // they come back only when nothing matched, since otherwise the form closes.
            btn_Lookup.Enabled = false;
            btn_Cancel.Enabled = false;

            ComboBoxEdit[] fieldBoxes = { LookupField_Line1, LookupField_Line2, LookupField_Line3, LookupField_Line4 };
            TextEdit[] valueBoxes = { LookupValue1, LookupValue2, LookupValue3, LookupValue4 };
            ComboBoxEdit[] yesNoBoxes = { YesNo_Line1, YesNo_Line2, YesNo_Line3, YesNo_Line4 };
            CheckEdit[] rangeBoxes = { DateRange_Line1, DateRange_Line2, DateRange_Line3, DateRange_Line4 };
            DateEdit[] startBoxes = { StartDate_Line1, StartDate_Line2, StartDate_Line3, StartDate_Line4 };
            DateEdit[] endBoxes = { EndDate_Line1, EndDate_Line2, EndDate_Line3, EndDate_Line4 };
            // Only the first line's And/Or combo is read and it joins all lines; any text other
            // than "And" means Or.
            bool all = AndOr_Line1.Text == "And";

            // records holds each linked record once, while entities holds every matching row, so
            // one record may have several rows.
            List<Guid> records = new List<Guid>();
            List<Guid> entities = new List<Guid>();
            try
            {
                CustomSubEntityManager<Policy> manager = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(descriptor);
                CustomEntityFieldDescriptor[] fields = manager.GetCustomEntityFieldDescriptors();

                // The field name of each line, found by the display name chosen in its combo;
                // lines with no field chosen take no part.
                string[] lineFields = new string[fieldBoxes.Length];
                // The inner loop does not stop at a match, so if two fields share a display name
                // the later one is used.
                for (int l = 0; l < fieldBoxes.Length; l++)
                {
                    for (int f = 0; f < fields.Length; f++)
                    {
                        if (fieldBoxes[l].Text != "" && fields[f].DisplayName == fieldBoxes[l].Text)
                            lineFields[l] = fields[f].Name;
                    }
                }

                CustomEntityList<Policy> rows = manager.GetCustomEntities(null, null);
                toolStripProgressBar1.Properties.Maximum = rows.Count;
                toolStripProgressBar1.Position = 0;
                for (int r = 0; r < rows.Count; r++)
                {
                    toolStripProgressBar1.Position = r + 1;
                    Application.DoEvents();

                    // A null match means no active line has been tested yet; a row with no active
                    // line stays null and is skipped below.
                    bool? match = null;
                    for (int l = 0; l < lineFields.Length; l++)
                    {
                        if (lineFields[l] == null)
                            continue;
                        object raw = null;
                        // A field the row cannot read counts as empty text, and an empty search
                        // box matches any value because every string contains "".
                        try { raw = rows[r].Fields[lineFields[l], true]; } catch { }
                        string value = raw == null ? "" : raw.ToString();
                        // Case is ignored by upper-casing both sides: "Acme Ltd" searched with
                        // "acme" gives "ACME LTD".Contains("ACME"), which is true.
                        bool lineMatch = value.ToUpper().Contains(valueBoxes[l].Text.ToUpper());
                        // "No" inverts the text test before the date range, so a range still
                        // narrows a No line.
                        if (yesNoBoxes[l].Text == "No")
                            lineMatch = !lineMatch;
                        if (rangeBoxes[l].Checked)
                        {
                            DateTime date;
                            // The value must parse as a date and fall within start..end inclusive,
                            // comparing dates only; text that does not parse fails the line.
                            lineMatch = lineMatch && DateTime.TryParse(value, out date)
                                && date.Date >= startBoxes[l].DateTime.Date && date.Date <= endBoxes[l].DateTime.Date;
                        }
                        // The first active line seeds the result. Lines true, false, false give
                        // true with Or and false with And.
                        match = match == null ? lineMatch : (all ? match.Value && lineMatch : match.Value || lineMatch);
                    }
                    // Both null (no active line) and false skip the row.
                    if (match != true)
                        continue;

                    Guid record = Guid.Empty;
                    try
                    {
                        // The first linked record of RType's kind is taken; an empty list throws
                        // on [0], and the catch skips that row.
                        if (RType == Act.Framework.RecordType.Companies)
                            record = rows[r].GetCompanies(null)[0].ID;
                        else if (RType == Act.Framework.RecordType.Groups)
                            record = rows[r].GetGroups(null)[0].ID;
                        else
                            record = rows[r].GetContacts(null)[0].ID;
                    }
                    catch
                    {
                        // A row linked to no record is not shown.
                        continue;
                    }
                    // Every matching row is kept, but a record is added only once, checked with a
                    // linear Contains.
                    entities.Add(rows[r].ID);
                    if (!records.Contains(record))
                        records.Add(record);
                }
            }
            catch (Exception ex)
            {
                // An error ends the scan, and rows matched before it are still shown below.
                MessageBox.Show(ex.Message);
            }

            // With no match, or an error before any match, the buttons are re-enabled so the
            // criteria can be changed.
            if (entities.Count == 0)
            {
                MessageBox.Show("No matching records were found.");
                btn_Lookup.Enabled = true;
                btn_Cancel.Enabled = true;
                return;
            }

            // InternalKeys is read only after LookupFinalize, then copied to the form's and
            // QBCore's TempKeys before closing.
            LookupFinalize("Conflict", records.ToArray(), entities.ToArray());
            TempKeys = InternalKeys;
            QBCore.TempKeys = InternalKeys;
            Close();
        }

        /// <summary>
        /// Offers the custom table's fields in the four field combos.
        /// </summary>
        private void FillLookupFields()
        {
            // A failure leaves the combos as they were and shows no message.
            try
            {
                CustomSubEntityManager<Policy> manager = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(descriptor);
                CustomEntityFieldDescriptor[] fields = manager.GetCustomEntityFieldDescriptors();
                // Each combo gets every display name in descriptor order; items are appended, so a
                // second call lists each name twice.
                foreach (ComboBoxEdit box in new[] { LookupField_Line1, LookupField_Line2, LookupField_Line3, LookupField_Line4 })
                {
                    for (int f = 0; f < fields.Length; f++)
                        box.Properties.Items.Add(fields[f].DisplayName);
                }
            }
            catch
            {
            }
        }
    }
}
