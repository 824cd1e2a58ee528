namespace DorleTro.Shared.Payments
{
    /// <summary>
    /// Values are implicit, 0 to 5 in declared order, so reordering or inserting renumbers them.
    /// </summary>
    public enum RenewalInterval
    {
        Annually,       // yearly - every year
        SemiAnnually,   // semi-annually - every 6 months
        Quarterly,      // quarterly - every 3 months
        Monthly,        // monthly - every month
        BiWeekly,       // bi-weekly - every 2 weeks
        Weekly,         // weekly - every week
    }
}
