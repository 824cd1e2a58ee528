/*
 * Translates layout text between stored field references and the field display names of the Act!
 * framework entity chosen by a LayoutType. BuildFieldList decodes Base64 table-and-column
 * references into display names, and BuildLayoutSummary turns display names back into Base64
 * references. Both methods split the input into segments and only rewrite a segment whose previous
 * segment is a marker string from the string table. The constructor fetches the framework once,
 * after the warm-up call, and both methods read their descriptor lists from that shared instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Act.Framework.MutableEntities;
using Act.UI.LayoutDesigner;

namespace LayoutFieldResolver
{
    class LayoutFieldFormatter
    {
        /// <summary>
        /// Stored as object and cast back to ActFramework by the static helpers on each use.
        /// </summary>
        object actFramework;

        public LayoutFieldFormatter()
        {
            EnsureInitialized();

            actFramework = GetActFramework(GetAppInstance());
        }

        public string BuildFieldList(LayoutType e, string g)
        {
            string o = "";
            int y;
            string[] y0 = null;
            try
            {
                List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor> fieldSD = new List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor>();

                // Any LayoutType besides these four leaves the list empty, so every field segment
                // resolves to an empty line.
                if (e == LayoutType.Contact)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetContacts(actFramework))).ToList();
                }
                else if (e == LayoutType.Company)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetCompanies(actFramework))).ToList();
                }
                else if (e == LayoutType.Group)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetGroups(actFramework))).ToList();
                }
                else if (e == LayoutType.Opportunity)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetOpportunities(actFramework))).ToList();
                }

                // Each character of the looked-up separator string splits the input, and empty
                // segments are dropped, so blank lines do not reach the output.
                y0 = g.Split(CharFromCode(1020).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                for (y = 0; y < y0.Length; y++)
                {
                    string line = y0[y];

                    // The y != 0 check keeps y0[y - 1] in range, and the segment right after a
                    // marker line is treated as a field reference.
                    if (y != 0 && y0[y - 1].Trim() == CharFromCode(95788))
                    {
                        string fieldsColumnTrim = line.Trim();
                        // Removes 8 characters from the front and 9 from the end of the trimmed
                        // line; a 30-character line keeps 13 characters starting at index 8. A
                        // line shorter than 17 characters throws, and the catch below rewraps that
                        // exception.
                        string encodedName = fieldsColumnTrim.Substring(8, fieldsColumnTrim.Length - 17);
                        string fieldName = Encoding.UTF8.GetString(Convert.FromBase64String(encodedName));

                        Act.Framework.MutableEntities.MutableEntityFieldDescriptor mutableEntityFieldDescriptor = null;

                        // One special name is matched by column name alone; other names must equal
                        // TABLE, separator and COLUMN in upper case.
                        if (fieldName.ToUpper() == CharFromCode(95858))
                        {
                            mutableEntityFieldDescriptor = fieldSD.Where(x => x.ColumnName.ToUpper() == CharFromCode(105276)).FirstOrDefault();
                        }
                        else
                        {
                            mutableEntityFieldDescriptor = fieldSD.Where(x => x.TableName.ToUpper() + CharFromCode(58330) + x.ColumnName.ToUpper() == fieldName.ToUpper()).FirstOrDefault();
                        }

                        if (mutableEntityFieldDescriptor != null)
                        {
                            line = mutableEntityFieldDescriptor.DisplayName;
                        }
                        else
                        {
                            // An unresolved reference becomes an empty line rather than keeping
                            // its encoded text.
                            line = "";
                        }
                    }

                    // Each kept segment is followed by Environment.NewLine, so the result ends
                    // with a newline unless it is empty.
                    o += line + Environment.NewLine;
                }
            }
            catch (System.Exception ex)
            {
                // The new exception carries only a looked-up prefix and the original message, not
                // the original exception object.
                throw new System.Exception(CharFromCode(95908) + ex.Message);
            }

            return o;
        }

        public string BuildLayoutSummary(LayoutType e, string g)
        {
            string o = "";
            int y;
            string[] y0 = null;

            try
            {
                List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor> fieldSD = new List<Act.Framework.MutableEntities.MutableEntityFieldDescriptor>();

                if (e == LayoutType.Contact)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetContacts(actFramework))).ToList();
                }
                else if (e == LayoutType.Company)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetCompanies(actFramework))).ToList();
                }
                else if (e == LayoutType.Group)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetGroups(actFramework))).ToList();
                }
                else if (e == LayoutType.Opportunity)
                {
                    fieldSD = ((IEnumerable<MutableEntityFieldDescriptor>)GetFieldDescriptors(GetOpportunities(actFramework))).ToList();
                }

                y0 = g.Split(CharFromCode(1020).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                for (y = 0; y < y0.Length; y++)
                {
                    string returnValue = y0[y];

                    if (y != 0 && y0[y - 1].Trim() == CharFromCode(95788))
                    {
                        string sFieldDisplayName = y0[y].Trim();

                        // The display name is compared case-insensitively, and the first matching
                        // descriptor wins when names repeat.
                        Act.Framework.MutableEntities.MutableEntityFieldDescriptor entityFieldDescriptor = fieldSD.Where(x => x.DisplayName.ToLower() == sFieldDisplayName.ToLower()).FirstOrDefault();

                        if (entityFieldDescriptor != null)
                        {
                            // Uses the same separator and UTF-8 Base64 encoding that
                            // BuildFieldList decodes.
                            string encodedName = Convert.ToBase64String(Encoding.UTF8.GetBytes(entityFieldDescriptor.TableName + CharFromCode(58330) + entityFieldDescriptor.ColumnName));
                            returnValue = CharFromCode(95968) + encodedName + CharFromCode(95988);
                        }
                        else
                        {
                            // An unknown display name is replaced by a fixed string from the table
                            // instead of being kept.
                            returnValue = CharFromCode(96010);
                        }
                    }

                    o += returnValue + Environment.NewLine;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(CharFromCode(95908) + ex.Message);
            }

            return o;
        }

        /// <summary>
        /// Runs before ActApplication.Instance is read in the constructor.
        /// </summary>
        static void EnsureInitialized()
        {
            Startup.Bootstrapper.WarmUp();
        }

        static object GetAppInstance()
        {
            return Act.UI.ActApplication.Instance;
        }

        /// <summary>
        /// Each cast in these helpers throws InvalidCastException if given the wrong object type.
        /// </summary>
        static object GetActFramework(object e)
        {
            return ((Act.UI.ActApplication) e).ActFramework;
        }

        static object GetContacts(object e)
        {
            return ((Act.Framework.ActFramework) e).Contacts;
        }

        static object GetFieldDescriptors(object e)
        {
            // The result is cast to IEnumerable of MutableEntityFieldDescriptor by the callers and
            // copied into a list.
            return ((Act.Framework.MutableEntities.MutableEntityManager) e).GetMutableEntityFieldDescriptors();
        }

        static object GetCompanies(object e)
        {
            return ((Act.Framework.ActFramework) e).Companies;
        }

        static object GetGroups(object e)
        {
            return ((Act.Framework.ActFramework) e).Groups;
        }

        static object GetOpportunities(object e)
        {
            return ((Act.Framework.ActFramework) e).Opportunities;
        }

        /// <summary>
        /// Returns the table entry for the given key, cast to string.
        /// </summary>
        static string CharFromCode(int e)
        {
            return (string) StringResources.StringTable.Lookup(e);
        }
    }
}
