/*
 * Payment method record that adds a free-text type string to the base fields.
 */
namespace DorleTro.Shared.Metadata
{
    public class PaymentMethod : QbItemBase
    {
        public string Type { get; set; }

        public PaymentMethod()
        {

        }
    }
}
