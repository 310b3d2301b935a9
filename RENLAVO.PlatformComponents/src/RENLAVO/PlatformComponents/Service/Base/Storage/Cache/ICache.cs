namespace RENLAVO.PlatformComponents.Service.Base.Storage.Cache
{
    /// <summary>
    /// A cache of objects by id.
    /// </summary>
    public interface ICache<T> where T : class
    {
        bool TryGet(string id, out T value);

        /// <summary>
        /// Adds the object or replaces the one cached under the id.
        /// </summary>
        void Put(string id, T value);

        /// <summary>
        /// Removes the object cached under the id; nothing happens when there is none.
        /// </summary>
        void Remove(string id);

        void Clear();
    }
}
