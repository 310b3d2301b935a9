using System;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// Marks whether an exchange operation works offline (its request is queued and sent later)
    /// or needs the server at once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class SupportsOfflineAttribute : Attribute
    {
        public SupportsOfflineAttribute(bool supportsOffline)
        {
            SupportsOffline = supportsOffline;
        }

        public bool SupportsOffline { get; }
    }
}
