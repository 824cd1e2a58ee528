/*
 * Permission codes set explicitly from None at 0 through EmailAndPrint at 4.
 */
namespace QBImportTable.Classes
{
    public enum PermissionEnum
    {
        None = 0,
        CreateTransaction = 1,
        EditTransaction = 2,
        ViewTransactionNavBar = 3,
        EmailAndPrint = 4

    }
}
