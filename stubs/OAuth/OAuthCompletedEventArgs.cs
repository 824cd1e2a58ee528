// Stand-in for the EVLEVAN.OAuth sign-in service: the outcome of a sign-in.
using System;

namespace EVLEVAN.OAuth.Events
{
    public partial class OAuthCompletedEventArgs : EventArgs
    {
        public OAuthCompletedEventArgs(OAuthTokens tokens, string errorDetailsJson)
        {
            this.OAuthTokens = tokens;
            this.ErrorDetailsJson = errorDetailsJson;
        }

        public bool IsError { get { return this.OAuthTokens == null; } }
        public string ErrorDetailsJson { get; }
        public OAuthTokens OAuthTokens { get; }
    }
}
