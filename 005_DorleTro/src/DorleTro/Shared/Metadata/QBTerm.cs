/*
 * Term record with only the inherited list id, name and edit sequence.
 */
namespace DorleTro.Shared.Metadata
{
    public class QBTerm : QbItemBase
    {
        public QBTerm()
        {

        }
    }
}
