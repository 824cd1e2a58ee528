// Stand-in for the Act! UI host (Act.Framework.CSModules.ItemsExplorer): the context from which a
// screen opened inside the host reaches the host's main window.
namespace Act.Framework.CSModules.ItemsExplorer
{
    public enum ContextIdEnum
    {
        ActEnterpriseTransactionContextID,
    }

    public partial class ActImsEntityContext
    {
        /// <summary>
        /// The host's main window, for any context id.
        /// </summary>
        public object GetContext(ContextIdEnum contextId)
        {
            return Act.UI.ActApplication.Instance;
        }
    }

    public partial class ActImsItemExplorerContext
    {
        public static ActImsItemExplorerContext Current { get; } = new ActImsItemExplorerContext();

        public ActImsEntityContext EntityContext { get; } = new ActImsEntityContext();
    }
}
