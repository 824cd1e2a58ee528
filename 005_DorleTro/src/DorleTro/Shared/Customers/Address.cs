using System.Collections.Generic;
using System.Text;

namespace DorleTro.Shared.Customers
{
    public class Address
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Address5 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Note { get; set; }

        public Address()
        {

        }

        /// <summary>
        /// Returns the full address set of Line 1, 2, 3, 4, 5, City, State, Zip and Country all sepearted by comma sign.
        /// </summary>
        /// <returns>[Line1], [Line2], [Line3], [Line4], [Line5], [City]. [State] [Zip], [Country]</returns>
        public string GetFullAddress()
        {
            // Null or empty parts are skipped, so no blank segments or doubled separators appear.
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(Address1))
                builder.Append(Address1).Append(", ");

            if (!string.IsNullOrEmpty(Address2))
                builder.Append(Address2).Append(", ");

            if (!string.IsNullOrEmpty(Address3))
                builder.Append(Address3).Append(", ");

            if (!string.IsNullOrEmpty(Address4))
                builder.Append(Address4).Append(", ");

            if (!string.IsNullOrEmpty(Address5))
                builder.Append(Address5).Append(", ");

            // City is followed by ". " rather than ", ", so State and PostalCode continue after
            // it.
            if (!string.IsNullOrEmpty(City))
                builder.Append(City).Append(". ");

            if (!string.IsNullOrEmpty(State))
                builder.Append(State).Append(" ");

            if (!string.IsNullOrEmpty(PostalCode))
                builder.Append(PostalCode).Append(" ");

            if (!string.IsNullOrEmpty(Country))
                builder.Append(Country).Append(", ");

            // With every part empty this is "", and the length check returns it unchanged.
            string full = builder.ToString();
            if (full.Length < 2)
                return full;
            // Drops the trailing separator: two characters after ", " or ". " (Address1 "1 Main St"
            // and Country "US" build "1 Main St, US, " and return "1 Main St, US"), one after the
            // " " that follows State or PostalCode.
            return full.Remove(full.Length - (full.EndsWith(", ") || full.EndsWith(". ") ? 2 : 1));
        }
    }
}
