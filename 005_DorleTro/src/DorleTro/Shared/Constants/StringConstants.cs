/*
 * Shared strings: a year-month-day date pattern and an iteratorID header name.
 */
namespace DorleTro.Shared.Constants
{
    public static class StringConstants
    {
       
        public static readonly string DATE_FORMAT = "yyyy-MM-dd";
        public static readonly string HEADER_ITERATORID = "iteratorID";

    }
}
