namespace DorleTro.Shared.Items
{
    /// <summary>
    /// The kinds of QuickBooks item. Values run 0 to 8 with no gaps: AccountSelectorForm lists
    /// them in this order and casts the combo position back, and its switch on that position
    /// gives each kind its accounts (0, 6, 7 income and expense; 1, 2 income only; 3, 8 none;
    /// 4, 5 income and an expense account from the Expense accounts).
    /// </summary>
    public enum ItemType
    {
        Service = 0,
        Discount = 1,
        Payment = 2,
        Subtotal = 3,
        Inventory = 4,
        InventoryAssembly = 5,
        NonInventory = 6,
        OtherCharge = 7,
        Group = 8,
    }
}
