/*
 * Holds billing import settings: a process name, a stage name and a list that maps activity and
 * history ids to a product with an increment and a rate.
 */
using System;
using System.Collections.Generic;


namespace QBImportTable.Classes
{
    public class QBillingSettings
    {
        public List<ActivityMap> MappedActivityTypes { get; set; }
        public string ProcessName { get; set; }
        public string StageName { get; set; }

        public QBillingSettings()
        {

            // The list starts empty, so mappings can be added without a null check.
            this.MappedActivityTypes = new List<ActivityMap>();
        }
    }

    public class ActivityMap
    {
        public int ActivityId { get; set; }
        public int HistoryId { get; set; }
        public Guid ProductId { get; set; }
        public Decimal Increment { get; set; }
        public Decimal Rate { get; set; }

        public ActivityMap()
        {

        }   
    }

}
