/*
 * Wraps an OidcClient LoginResult in EventArgs so that event handlers receive the same result
 * object passed to the constructor.
 */
using System;
using IdentityModel.OidcClient;

namespace RENLAVO.PlatformComponents.Authentication
{
    public class LoginFailedEventArgs : EventArgs
    {
        public LoginResult LoginResult { get; }

        public LoginFailedEventArgs(LoginResult loginResult)
        {
            LoginResult = loginResult;
        }
    }
}
