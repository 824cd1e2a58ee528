/*
 * Holds general options that ConfigItem creates with PastDueValue set to 50.
 */
namespace QBImportTable.Classes
{
    public class GeneralSettings
    {
        public decimal PastDueValue { get; set; }
        public bool GroupByDesc { get; set; }
        public GeneralSettings()
        {
        }
    }
}
