namespace DorleTro.Shared.Metadata
{
    /// <summary>
    /// The kinds of account that the account lists are filtered by.
    /// </summary>
    public enum ArAccountType
    {
        Income,
        Expense,
        AccountsReceivable,
    }
}
