namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// Compares identifiable objects by their id, so two model instances of the same stored
    /// object count as equal.
    /// </summary>
    public static class IdentifiableEqualityComparers
    {
        /// <summary>
        /// Two nulls are equal; a null and an object are not.
        /// </summary>
        public static bool EqualsIdentifiable(this IIdentifiable first, IIdentifiable second)
        {
            if (ReferenceEquals(first, second))
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            return first.Id == second.Id;
        }
    }
}
