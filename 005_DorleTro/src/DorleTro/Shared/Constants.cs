/*
 * Shared date format string: two-digit month, two-digit day, four-digit year.
 */
namespace DorleTro.Shared
{
    public static class DateConstants
    {
        public static readonly string DATE_FORMAT = "MM/dd/yyyy";
    }
}
