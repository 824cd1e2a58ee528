using System;

namespace DorleTro.Shared.Payments
{
    /// <summary>
    /// Represents a query filter.
    /// </summary>
    public class QueryFilter
    {
        /// <summary>
        /// Each range has its own on/off flag, and the bounds are stored whatever the flag says.
        /// Nothing here checks that a start bound comes before its end.
        /// </summary>
        private bool filterByDate;

        // <summary>
        // Whether to filter by date.
        // </summary>
        public bool FilterByDate
        {
            get => filterByDate;
            set => filterByDate = value;
        }

        /// <summary>
        /// An unset DateTimeOffset is its default value at offset zero, not null, so a missing date
        /// cannot be told apart from that value.
        /// </summary>
        private DateTimeOffset fromDate;

        // <summary>
        // Start date for the filter.
        // </summary>
        public DateTimeOffset FromDate
        {
            get => fromDate;
            set => fromDate = value;
        }

        private DateTimeOffset endDate;

        // <summary>
        // End date for the filter.
        // </summary>
        public DateTimeOffset EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        private bool filterByNameRange;

        // <summary>
        // Whether to filter by name range.
        // </summary>
        public bool FilterByNameRange
        {
            get => filterByNameRange;
            set => filterByNameRange = value;
        }

        /// <summary>
        /// Name bounds start as null, and nothing here forces them to be set when FilterByNameRange
        /// is true.
        /// </summary>
        private string fromName;

        // <summary>
        // Start value of the name range.
        // </summary>
        public string FromName
        {
            get => fromName;
            set => fromName = value;
        }

        private string endName;

        // <summary>
        // End value of the name range.
        // </summary>
        public string EndName
        {
            get => endName;
            set => endName = value;
        }

        public QueryFilter()
        {
        }
    }
}
