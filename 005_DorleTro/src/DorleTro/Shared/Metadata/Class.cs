/*
 * Class record with only the inherited list id, name and edit sequence.
 */
namespace DorleTro.Shared.Metadata
{
    public class Class: QbItemBase
    {
        public Class()
        {

        }
    }
}
