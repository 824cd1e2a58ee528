/*
 * Account record that adds an account type to the inherited base fields.
 */
namespace DorleTro.Shared.Metadata
{
    public class ArAccount: QbItemBase
    {
        public ArAccountType AccountType { get; set; }

        public ArAccount()
        {

        }
    }
}
