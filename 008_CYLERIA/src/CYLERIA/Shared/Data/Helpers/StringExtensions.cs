namespace CYLERIA.Shared.Data.Helpers
{
    public static class StringExtensions
    {
        /// <summary>True for null or "".</summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
