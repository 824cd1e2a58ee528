// Stand-in for the EVLEVAN.OAuth sign-in service: the providers it signs in with.
namespace EVLEVAN.OAuth.Enums
{
    public enum OAuthType
    {
        Office365 = 0,
        Google = 1,
    }
}
