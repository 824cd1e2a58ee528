/*
 * Customer message record with only the inherited list id, name and edit sequence.
 */
namespace DorleTro.Shared.Metadata
{
    public class CustomerMessage : QbItemBase
    {
        public CustomerMessage()
        {

        }
    }
}
