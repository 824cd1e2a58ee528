/*
 * Writes preset values into grid_FieldMapping. For each row, the text of the row's first cell is
 * compared with a fixed series of strings from GetResourceString. When it matches, ActField.Items
 * is searched for a paired string, and if that string is present it is written into the row's cell
 * in the column named by GetResourceString(93624). Nothing is written unless ActField already
 * lists the paired value, so ActField must be filled before LoadDefaultMap runs. Every comparison
 * and write sits inside empty catch blocks, so a failure skips one block and processing goes on.
 */
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace QBImportTable
{
    public partial class SetMapping : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it stays a
        /// separate frame. It reads only the current grid rows and ActField.Items, returns nothing,
        /// and its only effect is writes to grid cells.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDefaultMap()
        {
            // Every row passes through all of the blocks below, in order. The blocks are
            // independent, so if the first-cell text matched keys in two blocks, the later block's
            // write would replace the earlier one.
            for (int i = 0; i < grid_FieldMapping.RowCount; i++)
            {
                // The outer try guards the first-cell read. If a row's Cells[0].Value is null,
                // ToString throws and the empty catch skips this block. Each following block fails
                // the same way, so such a row is left unchanged.
                try
                {
                    // The == operator compares strings ordinally and case-sensitively. Extra
                    // spaces or different casing in the first cell mean no match.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93262))
                    {
                        try
                        {
                            // IsFound records whether the paired value is among ActField.Items.
                            // The cell is written once, after the scan, and only if the value was
                            // found. When the value is absent, the row keeps whatever it already
                            // held.
                            bool IsFound = false;
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(20432))
                                {
                                    // The comparison was just true in this branch, so find is
                                    // always true here. IsFound therefore becomes true exactly
                                    // when a matching item exists, and the break ends the scan at
                                    // the first match.
                                    bool find = ActField.Items[k].ToString() == GetResourceString(20432);
                                    IsFound = find;
                                    break;
                                }
                            }
                            if (IsFound)
                            {
                                // GetResourceString(93624) is evaluated on each write and selects
                                // the target column by name. An exception from that lookup or from
                                // the assignment goes to the inner empty catch and ends only this
                                // block.
                                grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(20432);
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
                // Same found-then-write pattern as the block above, this time pairing the
                // first-cell key from GetResourceString(93328) with the item from
                // GetResourceString(20450).
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93328))
                    {
                        try
                        {
                            bool IsFound = false;
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(20450))
                                {
                                    bool find = ActField.Items[k].ToString() == GetResourceString(20450);
                                    IsFound = find;
                                    break;
                                }
                            }
                            if (IsFound)
                            {
                                grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(20450);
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
                // From here on, blocks write inside the scan and have no break. Each matching item
                // assigns the same string again, so the result is the same as the found-then-write
                // form; the only difference is repeated writes when ActField lists the value more
                // than once.
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93366))
                    {
                        try
                        {
                            // An empty ActField.Items runs this loop zero times and leaves the
                            // cell untouched. An item whose ToString throws ends the scan early
                            // through the inner catch.
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(23442))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(23442);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93404))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(53088))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(53088);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93480))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(5464))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(5464);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93508))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(23576))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(23576);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93538))
                    {
                        try
                        {
                            // This key has two candidate values, and both checks run for every
                            // item, so whichever candidate appears later in ActField.Items wins.
                            // For example, with items [X, Y], where X equals the 52968 string and
                            // Y equals the 53534 string, the cell ends with the 53534 string; with
                            // [Y, X] it ends with the 52968 string.
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(52968))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(52968);
                                }
                                if (ActField.Items[k].ToString() == GetResourceString(53534))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(53534);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93564))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(6218))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(6218);
                                }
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
                try
                {
                    // Here the key compared with the first cell and the value searched for and
                    // written are the same string, GetResourceString(20772). A matching row is
                    // therefore given its own first-cell text, provided ActField offers it.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(20772))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(20772))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(20772);
                                }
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
                try
                {
                    // Two candidates again: the row's own text from GetResourceString(5590) and
                    // the 53554 string. Whichever stands later in ActField.Items is the value that
                    // remains.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(5590))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(5590))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(5590);
                                }
                                if (ActField.Items[k].ToString() == GetResourceString(53554))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(53554);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(5644))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(5644))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(5644);
                                }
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
                try
                {
                    // Two candidates: the row's own text from GetResourceString(20910) and the
                    // 53576 string. As above, the one found later in the item list takes effect.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(20910))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(20910))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(20910);
                                }
                                if (ActField.Items[k].ToString() == GetResourceString(53576))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(53576);
                                }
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
                try
                {
                    // The first-cell key (16346) and the value searched for and written (10438)
                    // come from different calls, so the cell receives text other than the row's
                    // first-cell text.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(16346))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(10438))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(10438);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(16202))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(10192))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(10192);
                                }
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
                try
                {
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(20850))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                // The item searched for comes from GetResourceString(93672), while
                                // the value written comes from GetResourceString(10094). The cell
                                // receives the 10094 string whenever ActField contains the 93672
                                // string, whether or not ActField lists the written value itself.
                                if (ActField.Items[k].ToString() == GetResourceString(93672))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(10094);
                                }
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
                try
                {
                    // This is the last block for the row, so its write stands even if an earlier
                    // block wrote the same cell. After it, the outer loop moves on to the next
                    // row.
                    if (grid_FieldMapping.Rows[i].Cells[0].Value.ToString() == GetResourceString(93644))
                    {
                        try
                        {
                            for (int k = 0; k < ActField.Items.Count; k++)
                            {
                                if (ActField.Items[k].ToString() == GetResourceString(10500))
                                {
                                    grid_FieldMapping.Rows[i].Cells[GetResourceString(93624)].Value = GetResourceString(10500);
                                }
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
            }
        }
    }
}
