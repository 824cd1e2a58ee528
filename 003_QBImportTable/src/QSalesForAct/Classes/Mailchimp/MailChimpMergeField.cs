/*
 * Holds one merge field name and its value, shown as "FIELD - VALUE".
 */
namespace QSalesForAct.Classes.Mailchimp
{
    public class MailChimpMergeField
    {
        public string FIELD { get; set; }
        public string VALUE { get; set; }

        public override string ToString()
        {
            return FIELD + " - " + VALUE;
        }

    }
}
