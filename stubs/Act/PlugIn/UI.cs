// Stand-in for the Act! UI (Act.UI): the members of Act!'s main window that the 003 plug-in calls
// beyond the UI host part - clearing the current lookup.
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
