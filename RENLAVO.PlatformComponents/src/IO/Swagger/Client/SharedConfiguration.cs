using System;
using System.Collections.Generic;
using RestSharp;
using RENLAVO.PlatformComponents.Authentication;

namespace IO.Swagger.Client
{
    /// <summary>
    /// What the API classes send with every request: the client to send it with, default
    /// headers, the access token and API keys. The API classes share Default unless given one.
    /// </summary>
    public class SharedConfiguration
    {
        private static readonly object DefaultLock = new object();
        private static SharedConfiguration _default;

        private string _accessToken;
        private static bool _handingOnFailedRefresh;

        /// <summary>
        /// Turns a response with an error status (400 and above), or one that never arrived
        /// (status 0), into an ApiException; any other response gives null.
        /// </summary>
        public static readonly ExceptionFactory DefaultExceptionFactory = (methodName, response) =>
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
            {
                var content = string.IsNullOrEmpty(response.Content) ? null : response.Content;
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.Content),
                    content);
            }

            if (status == 0)
            {
                return new ApiException(status,
                    string.Format("Error calling {0}: {1}", methodName, response.ErrorMessage));
            }

            return null;
        };

        /// <summary>
        /// The configuration the API classes use when given none; created on first use, on a
        /// client that follows ApiClient.BaseUrl.
        /// </summary>
        public static SharedConfiguration Default
        {
            get
            {
                lock (DefaultLock)
                {
                    return _default ?? (_default = new SharedConfiguration(new ApiClient()));
                }
            }
            set
            {
                lock (DefaultLock)
                {
                    _default = value;
                }
            }
        }

        public SharedConfiguration(ApiClient apiClient = null)
        {
            ApiClient = apiClient ?? new ApiClient();
            if (ApiClient.Configuration == null)
            {
                ApiClient.Configuration = this;
            }
        }

        public ApiClient ApiClient { get; set; }

        /// <summary>
        /// Headers sent with every request. The API classes add Accept and the parameters of each
        /// call themselves, so those names must not be put here.
        /// </summary>
        public Dictionary<string, string> DefaultHeader { get; set; } = new Dictionary<string, string>();

        public void AddDefaultHeader(string key, string value)
        {
            DefaultHeader[key] = value;
        }

        /// <summary>
        /// The bearer token for the requests: the one set here, else the signed-in user's, which
        /// is refreshed first when it expires soon (a refresh that fails goes to
        /// AuthManager.HandleRefreshFailed). Empty when nobody is signed in, and then no
        /// Authorization header is sent.
        /// </summary>
        public string AccessToken
        {
            get
            {
                if (_accessToken == null && !_handingOnFailedRefresh && AuthManager.IsAccessTokenExpiredOrWillExpireSoon)
                {
                    // Off the caller's thread: the platform's refresh resumes on the context it
                    // started on, which may be the main thread that waits here.
                    var result = System.Threading.Tasks.Task.Run(() =>
                        AuthManager.Instance.ExecuteTokenRefreshWithRetries(new AuthManager.RefreshContext())).Result;
                    if (!result.IsCompleted)
                    {
                        // The logout this may start sends requests of its own (the push
                        // unregistration); they go with the token as it is.
                        _handingOnFailedRefresh = true;
                        try
                        {
                            AuthManager.Instance.HandleRefreshFailed(result);
                        }
                        finally
                        {
                            _handingOnFailedRefresh = false;
                        }
                    }
                }
                return _accessToken ?? AuthManager.AccessToken;
            }
            set { _accessToken = value; }
        }

        /// <summary>
        /// API keys by the name of the header or parameter they are sent as.
        /// </summary>
        public Dictionary<string, string> ApiKey { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Prefixes of the API keys, such as "Bearer", by the same names.
        /// </summary>
        public Dictionary<string, string> ApiKeyPrefix { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The API key of that name with its prefix, or null when there is no such key.
        /// </summary>
        public string GetApiKeyWithPrefix(string apiKeyIdentifier)
        {
            if (!ApiKey.TryGetValue(apiKeyIdentifier, out var apiKeyValue))
            {
                return null;
            }

            if (ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out var apiKeyPrefix) && !string.IsNullOrEmpty(apiKeyPrefix))
            {
                return apiKeyPrefix + " " + apiKeyValue;
            }

            return apiKeyValue;
        }

        /// <summary>
        /// How long a request may take, in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 100000;
    }
}
