/*
 * Names the two refresh modes: a full refresh, or the QB data tab alone.
 */
namespace QBImportTable.Forms
{
    public enum RefreshType
    {
        Full,
        QbDataTabOnly
    }
}
