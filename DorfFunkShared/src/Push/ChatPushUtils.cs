using System.Collections.Generic;
using DorfFunkShared.Shared.Push;
using RENLAVO.PlatformComponents.Settings;

namespace DorfFunkShared.Push
{
    /// <summary>
    /// Helpers for the notifications the app creates itself for chat pushes.
    /// </summary>
    public static class ChatPushUtils
    {
        /// <summary>
        /// True unless the person switched off the push category for received chat messages in the
        /// stored push settings; with no stored setting for it, notifications are created.
        /// </summary>
        public static bool ShouldCreateChatMessageReceivedNotification()
        {
            Dictionary<string, bool> pushSettings = PlatformComponentsSettings.PushSettings;
            bool enabled;
            if (pushSettings.TryGetValue(PushCategorySettingConstants.ChatMessageReceivedPushCategoryId, out enabled))
            {
                return enabled;
            }
            return true;
        }
    }
}
