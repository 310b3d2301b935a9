/*
 * Copies the host app's settings into static members of AboutPageResourcePaths and
 * MoreTableViewPage, so the values are process-wide rather than held per instance.
 * SharedUiComponentsConfiguration only carries the values, and Initialize is the single place that
 * applies them.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.SharedUI.More;
using static de.bravavex.vellania.dd.SharedUI.More.Information.About;
using SharedUI.Util;

namespace SharedUI {
    public class SharedUiComponents {
        /// <summary>
        /// Throws if configuration is null. After that, each non-null property replaces the
        /// matching static value and each null one leaves the earlier value in place, so a second
        /// call merges settings rather than resetting them.
        /// </summary>
        public static void Initialize(SharedUiComponentsConfiguration configuration) {
            if (configuration == null) {
                throw new InvalidOperationException("SharedUiComponentsConfiguration is null!");
            }
            if (configuration.PrivacyPolicy != null) {
                AboutPageResourcePaths.PrivacyPolicy = configuration.PrivacyPolicy;
            }
            if (configuration.TermsOfUse != null) {
                AboutPageResourcePaths.TermsOfUse = configuration.TermsOfUse;
            }
            if (configuration.OpenSourceLicences != null) {
                AboutPageResourcePaths.OpenSourceLicences = configuration.OpenSourceLicences;
            }
            if (configuration.Imprint != null) {
                AboutPageResourcePaths.Imprint = configuration.Imprint;
            }
            if (configuration.RegisterTerms != null) {
                AboutPageResourcePaths.RegisterTerms = configuration.RegisterTerms;
            }
            // The field is marked obsolete but is still applied here when it is set.
            if (configuration.DeactivatedSettingMenuEntries != null) {
                MoreTableViewPage.DeactivatedSettingMenuEntries = configuration.DeactivatedSettingMenuEntries;
            }
        }

    }

    public class SharedUiComponentsConfiguration {
        
        public string PrivacyPolicy { get; set;}
        
        public string TermsOfUse { get; set;}
        
        public string OpenSourceLicences { get; set;}
        
        public string Imprint { get; set; }

        public string RegisterTerms { get; set;}
        
        [Obsolete("Set this directly in constructor of MoreTableViewContentPage")]
        public List<SettingsMenuIdentifier> DeactivatedSettingMenuEntries;


        public bool AssertValidConfig() { return true; }
        
        
      
    }
}
