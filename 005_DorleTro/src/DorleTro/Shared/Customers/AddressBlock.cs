/*
 * Holds up to five address lines as separate strings. Each line lives in its own private field and
 * is read or written through a matching property, with no checks, trimming or ordering between
 * lines.
 */
namespace DorleTro.Shared.Customers
{
    /// <summary>
    /// Block for address details.
    /// </summary>
    public class AddressBlock
    {
        /// <summary>
        /// Each line is independent, so a later line may be set while an earlier one stays null or
        /// empty.
        /// </summary>
        private string address1;

        // <summary>
        // Address 1.
        // </summary>
        public string Address1
        {
            get => address1;
            set => address1 = value;
        }

        private string address2;

        // <summary>
        // Address 2.
        // </summary>
        public string Address2
        {
            get => address2;
            set => address2 = value;
        }

        private string address3;

        // <summary>
        // Address 3.
        // </summary>
        public string Address3
        {
            get => address3;
            set => address3 = value;
        }

        private string address4;

        // <summary>
        // Address 4.
        // </summary>
        public string Address4
        {
            get => address4;
            set => address4 = value;
        }

        private string address5;

        // <summary>
        // Address 5.
        // </summary>
        public string Address5
        {
            get => address5;
            set => address5 = value;
        }

        /// <summary>
        /// Leaves all five lines null; callers set only the lines they need.
        /// </summary>
        public AddressBlock()
        {
        }
    }
}
