namespace QBImportTable.Classes
{
    // Whether bill amounts are entered with tax included (read by the plug-in's bill editor).
    public partial class ConfigItem
    {
        public bool tax_tax { get; set; }
    }
}
