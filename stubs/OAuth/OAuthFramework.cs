// Stand-in for the EVLEVAN.OAuth sign-in service (OAuthFramework): there is no browser sign-in with
// Office 365 or Google here, so a sign-in completes at once on this machine with newly made tokens
// and an expiry, and a refresh hands out new tokens for any refresh token it is given.
using System;
using System.Security.Cryptography;
using EVLEVAN.OAuth.Enums;
using EVLEVAN.OAuth.Events;

namespace EVLEVAN.OAuth
{
    public partial class OAuthFramework
    {
        /// <summary>Lifetime of a made access token, as the providers give (one hour).</summary>
        private static readonly TimeSpan TokenLifetime = TimeSpan.FromSeconds(3599);

        public delegate void OAuthCompletedEventHandler(object sender, OAuthCompletedEventArgs e);

        public event OAuthCompletedEventHandler OnOAuthCompleted;

        /// <summary>
        /// Signs in with the provider and raises OnOAuthCompleted with the new tokens, on the
        /// caller's thread, before returning.
        /// </summary>
        public void StartOAuth(OAuthType provider)
        {
            this.OnOAuthCompleted?.Invoke(this, new OAuthCompletedEventArgs(NewTokens(provider, NewToken()), null));
        }

        /// <summary>
        /// Every sign-in here has completed by the time StartOAuth returns, so none is left
        /// pending to cancel.
        /// </summary>
        public void CancelOAuth()
        {
        }

        /// <summary>
        /// New tokens for a refresh token; null when there is no refresh token to present.
        /// </summary>
        public OAuthTokens RefreshToken(OAuthType provider, string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
                return null;
            return NewTokens(provider, refreshToken);
        }

        private static OAuthTokens NewTokens(OAuthType provider, string refreshToken)
        {
            return new OAuthTokens
            {
                AccessToken = provider + "." + NewToken(),
                RefreshToken = refreshToken,
                ExpiryTime = DateTimeOffset.Now + TokenLifetime
            };
        }

        private static string NewToken()
        {
            byte[] bytes = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
