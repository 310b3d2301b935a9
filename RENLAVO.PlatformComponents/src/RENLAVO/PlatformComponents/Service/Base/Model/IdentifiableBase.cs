using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Model
{
    /// <summary>
    /// Base of the service models: holds the id, which must be a valid id.
    /// </summary>
    public abstract class IdentifiableBase : IIdentifiable
    {
        public string Id { get; }

        protected IdentifiableBase(string id)
        {
            Check.ArgumentIsValidId(id, nameof(id));
            Id = id;
        }
    }
}
