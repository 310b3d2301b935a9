namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// Compares identifiable objects by their id rather than by reference.
    /// </summary>
    public static class IdentifiableEqualityComparers
    {
        /// <summary>
        /// True when both are null, or both are given and carry the same id.
        /// </summary>
        public static bool EqualsIdentifiable(IIdentifiable first, IIdentifiable second)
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
