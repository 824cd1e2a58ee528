/*
 * Names three mail kinds, each fixed to an explicit integer value.
 */
namespace CalviVex.Mail
{
    public enum EmailType
    {
        SMTP = 0,
        Microsoft = 1,
        Google = 2,
    }
}
