// Stand-in for the EVLEVAN.OAuth sign-in service: the tokens a sign-in or refresh gives.
using System;

namespace EVLEVAN.OAuth
{
    public partial class OAuthTokens
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTimeOffset ExpiryTime { get; set; }
    }
}
