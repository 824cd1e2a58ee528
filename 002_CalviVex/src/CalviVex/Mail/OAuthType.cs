/*
 * Names two OAuth kinds with explicit integer values.
 */
namespace CalviVex.Mail
{
    public enum OAuthType
    {
        Office365 = 0,
        /// <summary>
        /// Equals 1, not EmailType.Google's 2, so casting by number mismatches names.
        /// </summary>
        Google = 1,
    }
}
