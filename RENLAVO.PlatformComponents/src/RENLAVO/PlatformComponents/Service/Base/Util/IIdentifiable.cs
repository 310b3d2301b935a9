namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// An object with an id, as stored objects and service models both are; repositories and
    /// caches key them by it.
    /// </summary>
    public interface IIdentifiable
    {
        string Id { get; }
    }
}
