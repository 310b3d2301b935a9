/*
 * Checks a configuration object and then copies its values into static holders used elsewhere: the
 * API client's base URL and app variant id, the Realm configuration, and the authentication
 * constants. The constructor rejects a configuration unless every required string is non-empty, so
 * Init can rely on those values. Init must be called after construction for anything to change,
 * and it writes process-wide state, so a later call overwrites an earlier one.
 */
using System;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using IO.Swagger.Client;
using Realms;

namespace RENLAVO.PlatformComponents {
    public class PlatformComponentsInitializer {
        private readonly Configuration configuration;

        public PlatformComponentsInitializer(Configuration configuration) {
            // AssertValidConfig throws on its own when a string is missing; this check adds the
            // null case, where the null-conditional gives null and the comparison with true fails.
            if (configuration?.AssertValidConfig() != true) {
                throw new InvalidOperationException("PlatformComponents have to be initialized properly!");
            }

            this.configuration = configuration;
        }

        public void Init() {
            ApiClient.BaseUrl = configuration.BaseUrl;
            ApiClient.AppVariantId = configuration.AppVariantId;

            // RealmConfiguration is optional and not checked by AssertValidConfig; when it is
            // null, any Realm configuration already set on BaseDBInstance is kept.
            if (configuration.RealmConfiguration != null) {
                BaseDBInstance.RealmConfigurationInstance = configuration.RealmConfiguration;
            }
            
            AuthConstants.AuthBaseUrl = configuration.Auth0BaseUrl;
            AuthConstants.AuthClientId = configuration.Auth0ClientId;
            AuthConstants.AuthDbConnectionName = configuration.Auth0DbConnectionName;
            AuthConstants.AuthAudience = configuration.Auth0Audience;
        }

        public class Configuration {
            public string BaseUrl { get; set; }

            public string AppVariantId { get; set; }

            public RealmConfiguration RealmConfiguration { get; set; }
            
            public string Auth0BaseUrl { get; set; }

            public string Auth0ClientId { get; set; }

            public string Auth0DbConnectionName { get; set; }

            public string Auth0Audience { get; set; }
            
            /// <summary>
            /// Returns true or throws; it never returns false.
            /// </summary>
            public bool AssertValidConfig() {
                if (string.IsNullOrEmpty(BaseUrl) || 
                    string.IsNullOrEmpty(Auth0BaseUrl) ||
                    string.IsNullOrEmpty(Auth0ClientId) ||
                    string.IsNullOrEmpty(Auth0DbConnectionName) ||
                    string.IsNullOrEmpty(Auth0Audience) ||
                    string.IsNullOrEmpty(AppVariantId)) {
                    throw new InvalidOperationException("PlatformComponentsInitializer.Configuration is invalid!");
                }

                return true;
            }
        }
    }
}
