/*
 * Process-wide singleton that turns tracking calls into events: TrackEvent raises AppCenterEvent
 * and TrackError raises AppCenterError. Each event carries the name, the properties and, for
 * errors, an optional exception. Handlers subscribed elsewhere do the reporting, and with no
 * subscriber a call does nothing.
 */
using System;
using System.Collections.Generic;

using de.bravavex.vellania.dd.BaseComponents;

#nullable enable
namespace de.bravavex.vellania.dd.SharedComponents {
    public class SharedAppCenterManager {
        private static SharedAppCenterManager? _instance;
        /// <summary>
        /// Created lazily on first access.
        /// </summary>
        public static SharedAppCenterManager Instance => _instance ?? (_instance = new SharedAppCenterManager());
        private SharedAppCenterManager() { }

        public event EventHandler<SharedAppCenterEventArgs>? AppCenterEvent;
        public event EventHandler<SharedAppCenterEventArgs>? AppCenterError;

        public void TrackEvent(String eventName,
                               Dictionary<string, string> properties) {
            // Null, empty or whitespace names become the placeholder, so handlers always receive a
            // non-blank name.
            if (string.IsNullOrWhiteSpace(eventName)) {
                eventName = "Unknown Event";
            }
            AppCenterEvent?.InvokeSafely(this, new SharedAppCenterEventArgs {
                Name = eventName,
                Properties = properties
            });
        }
        
        public void TrackError(String eventName,
                               Dictionary<string, string> properties,
                               Exception? exception = null) {
            if (string.IsNullOrWhiteSpace(eventName)) {
                eventName = "Unknown Error";
            }
            // The exception may be null, and the properties are passed on as given.
            AppCenterError?.InvokeSafely(this, new SharedAppCenterEventArgs {
                Name = eventName,
                Properties = properties,
                Exception = exception
            });
        }
    }
}
