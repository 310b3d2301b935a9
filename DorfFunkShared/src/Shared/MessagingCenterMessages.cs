/*
 * Holds a shared message key string, visible only within this assembly.
 */
namespace DorfFunkShared.Shared {
    internal static class MessagingCenterMessages {
        public const string Updated = "Updated";

    }
}
