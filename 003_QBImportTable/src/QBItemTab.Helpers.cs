namespace QBImportTable
{
    public sealed partial class QBItemTab
    {
        // The QuickBooks item rows of the tab's sub-entity ("QBItems").
        private Act.Framework.CustomEntities.CustomSubEntityManager<Policy> manager;
    }
}
