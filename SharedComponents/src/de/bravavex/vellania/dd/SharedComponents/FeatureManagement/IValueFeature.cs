using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Features
{
    /// <summary>
    /// A server feature that carries values besides on/off: each implementation reads its
    /// settings from FeatureValues (the stored feature's JSON) in its constructor.
    /// </summary>
    public interface IValueFeature
    {
        string Id { get; }

        Dictionary<string, object> FeatureValues { get; }

        bool Enabled { get; }
    }
}
