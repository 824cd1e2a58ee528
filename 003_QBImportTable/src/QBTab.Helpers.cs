/*
 * Keeps the tab's sub-entity manager and the table name the exporter reads, and reloads the grid
 * when the tab is shown. The rest are forwarders in the same cast-at-use style. Error tracing is
 * split into two reads of a switch, whether error tracing is on and its category, and a write that
 * takes that category plus a level. Opportunity work runs from creation through changing contacts
 * by Guid arrays, wrapping the opportunity as a list, attaching it to a product and showing it in
 * the UI.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.PickLists;
using Act.UI;
using PolicyQueries;

namespace QBImportTable
{
    // One-line forwarders QBTab calls, in the shape of the same-named ones in the other classes.
    public sealed partial class QBTab
    {
        // The QuickBooks transaction rows of the tab's sub-entity.
        private Act.Framework.CustomEntities.CustomSubEntityManager<Policy> manager;

        // The database table of the tab's sub-entity, which the exporter selects from.
        private string Agencys_Filter
        {
            // Reads descriptor on every access, so the value follows whatever descriptor holds at
            // that moment.
            get { return descriptor.TableName; }
        }

        // A Detail tab reloads its grid when it is shown again.
        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            // Hiding the tab raises the same event with Visible false; that case is skipped so
            // that only showing the tab triggers LoadGridData.
            if (Visible)
                LoadGridData();
        }

        internal static object GetSwitch() => Switch;

        internal static bool IsTraceError(object traceSwitch) => ((Act.Shared.Diagnostics.TraceSwitch)traceSwitch).TraceError;

        internal static object GetCategory(object traceSwitch) => ((Act.Shared.Diagnostics.TraceSwitch)traceSwitch).Category;

        /// <summary>
        /// The category is cast back to TraceCategory, so the value passed should come from
        /// GetCategory or otherwise be a TraceCategory.
        /// </summary>
        internal static void WriteTraceLine(object message, object category, System.Diagnostics.TraceLevel level) => Act.Shared.Diagnostics.Trace.WriteLine((string)message, (Act.Shared.Diagnostics.TraceCategory)category, level);

        internal static void ApplyFramework(object exporter, object framework) => ((ActOleDbExporter)exporter).Initialize((ActFramework)framework);

        internal static object GetMutableEntityFieldDescriptors3(object manager) => ((MutableEntityManager)manager).GetMutableEntityFieldDescriptors();

        internal static object GetEntityFieldDescriptors(object manager) => ((Act.Framework.Products.OpportunityProductManager)manager).GetFieldDescriptors();

        internal static object GetCriteriaColumnFor(object manager, object field) => ((LookupManager)manager).GetCriteriaColumn((ContactFieldDescriptor)field);

        /// <summary>
        /// The criteria must be an actual Criteria array; the two flags pass unchanged to
        /// LookupContactsReplace.
        /// </summary>
        internal static object LookupContactsWithReplace(object manager, object criteria, bool includePrivate, bool includeUsers) => ((LookupManager)manager).LookupContactsReplace((Criteria[])criteria, includePrivate, includeUsers);

        internal static object CreateNewOpportunity(object manager, object name, OpportunityStatus status, object stage, DateTime closeDate, bool isPrivate) => ((OpportunityManager)manager).CreateOpportunity((string)name, status, (Stage)stage, closeDate, isPrivate);

        /// <summary>
        /// Both arguments must be Guid arrays, holding the Guids to add and the Guids to remove;
        /// any other array type fails the cast.
        /// </summary>
        internal static void UpdateOpportunityContacts(object opportunity, object added, object removed) => ((Opportunity)opportunity).UpdateContacts((Guid[])added, (Guid[])removed);

        internal static object GetOpportunityAsList(object manager, object opportunity) => ((OpportunityManager)manager).GetOpportunityAsOpportunityList((Opportunity)opportunity);

        internal static void SetCustomEntityOpportunities(object product, object opportunities) => ((OpportunityProduct)product).SetOpportunities((OpportunityList)opportunities);

        internal static object GetUIOpportunityManager(object application) => ((ActApplication)application).UIOpportunityManager;

        internal static void ShowOpportunity2(object manager, object opportunity) => ((Act.UI.Opportunities.UIOpportunityManager)manager).ShowOpportunity((Opportunity)opportunity);

        /// <summary>
        /// ReadLine returns null at the end of the text, which gives a read loop its stop
        /// condition.
        /// </summary>
        internal static object ReadLine4(object reader) => ((TextReader)reader).ReadLine();

        internal static object ReadTextToEnd(object reader) => ((TextReader)reader).ReadToEnd();

        internal static void WriteLine4(object writer, object text) => ((TextWriter)writer).WriteLine((string)text);

        internal static object GetPickList4(object pickListManager, object name) => ((PickListManager)pickListManager).GetPickList((string)name);

        internal static object GetNewLineString() => Environment.NewLine;

        /// <summary>
        /// Returns -1 when the value is absent and 0 for an empty value; the match is
        /// culture-sensitive.
        /// </summary>
        internal static int IndexOfSubstring(object text, object value) => ((string)text).IndexOf((string)value);

        /// <summary>
        /// startIndex may equal the length, which gives -1, but a larger startIndex throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static int IndexOfCharFrom(object text, char value, int startIndex) => ((string)text).IndexOf(value, startIndex);

        /// <summary>
        /// Fills {0} and {1}; for example ("{0} of {1}", 2, 5) gives "2 of 5".
        /// </summary>
        internal static object FormatTwoArgs(object format, object first, object second) => string.Format((string)format, first, second);

        internal static void CommitEntityUpdate(object entity) => ((MutableEntity)entity).Update();

        internal static object GetContacts9(object framework) => ((ActFramework)framework).Contacts;

        internal static object GetMyContactRecord(object contactManager) => ((ContactManager)contactManager).GetMyRecord();

        internal static Act.Framework.Database.FieldDataType GetActFieldType(object field) => ((Act.Framework.ComponentModel.DBFieldDescriptor)field).ACTFieldType;

        internal static int GetBaseCollectionCount(object collection) => ((BaseCollection)collection).Count;

        /// <summary>
        /// This forwarder and the next one read and set the Visible flag of a DataGridViewColumn.
        /// </summary>
        internal static bool IsGridBandVisible(object column) => ((DataGridViewColumn)column).Visible;

        internal static void SetGridBandVisible(object column, bool visible) => ((DataGridViewColumn)column).Visible = visible;

        internal static object GetGridColumnName(object column) => ((DataGridViewColumn)column).Name;

        /// <summary>
        /// A fixed name, the same on every call.
        /// </summary>
        internal static string GetSharedApplication() => "QuickBooks";
    }
}
