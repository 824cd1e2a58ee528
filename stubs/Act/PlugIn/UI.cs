// Stand-in for the Act! UI (Act.UI): the members of Act!'s main window that the 003 plug-in calls
// beyond the UI host part - clearing the current lookup, the company and group list view kinds.
namespace Act.UI
{
    public partial class UILookupManager
    {
        /// <summary>Ends the current lookup: no contacts are looked up any more.</summary>
        public void ClearLookupResults()
        {
            application.ApplicationState.SetCurrentContactList(null);
        }
    }
}

namespace Act.UI
{
    /// <summary>A list view of companies (the plug-in's installer picks the company layout for it).</summary>
    public interface ICompanyListView : IView
    {
    }

    /// <summary>A list view of groups.</summary>
    public interface IGroupListView : IView
    {
    }
}
