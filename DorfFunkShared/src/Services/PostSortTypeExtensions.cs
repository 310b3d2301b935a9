/*
 * Converts post sort types between the local enum, German display labels and the generated API
 * enum, with overloads for nullable values. Unknown values fall back to a default that depends on
 * the target. Label conversions in both directions default to creation date. Conversions to and
 * from the API enum default to last activity.
 */
namespace DorfFunkShared.Services
{
     public static class PostSortTypeExtensions
     {

        /// <summary>
        /// These labels are also the keys that PostSortTypeFromHumanString matches, so renaming a
        /// label changes which strings parse back.
        /// </summary>
        private const string createdHumanString = "Funkdatum";

        private const string activityHumanString = "Letztes Signal";

        private const string eventDateHumanString = "Anstehende Veranstaltungen";

        public static string ToHumanString(this PostSortType sortType)
        {
            switch (sortType)
            {
                case PostSortType.CREATED:
                    return createdHumanString;
                case PostSortType.ACTIVITY:
                    return activityHumanString;
                case PostSortType.EVENTDATE:
                    return eventDateHumanString;
                default:
                    // Values outside the three named members show the creation-date label.
                    return createdHumanString;
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "funkdatum" or a null string gives CREATED
        /// rather than an error.
        /// </summary>
        public static PostSortType PostSortTypeFromHumanString(this string sortTypeString)
        {
            switch (sortTypeString)
            {
                case createdHumanString:
                    return PostSortType.CREATED;
                case activityHumanString:
                    return PostSortType.ACTIVITY;
                case eventDateHumanString:
                    return PostSortType.EVENTDATE;
                default:
                    return PostSortType.CREATED;
            }
        }


        /// <summary>
        /// A null input stays null instead of being mapped to a default. A non-null value goes to
        /// the non-nullable overload.
        /// </summary>
        public static IO.Swagger.Model.GrapevinePostSortType? ToGrapevinePostSortType(this PostSortType? postSortType)
        {
            if(postSortType == null)
            {
                return null;
            }
            return postSortType.Value.ToGrapevinePostSortType();
        }

        public static PostSortType? ToPostSortType(this IO.Swagger.Model.GrapevinePostSortType? grapevinePostSortType)
        {
            if (grapevinePostSortType == null)
            {
                return null;
            }
            return grapevinePostSortType.Value.ToPostSortType();
        }

        /// <summary>
        /// ACTIVITY maps to LAST_ACTIVITY and EVENTDATE maps to HAPPENING_START. Unknown values
        /// become LAST_ACTIVITY, unlike ToHumanString, which falls back to CREATED.
        /// </summary>
        public static IO.Swagger.Model.GrapevinePostSortType ToGrapevinePostSortType(this PostSortType postSortType)
        {
            switch (postSortType)
            {
                case PostSortType.CREATED:
                    return IO.Swagger.Model.GrapevinePostSortType.CREATED;
                case PostSortType.ACTIVITY:
                    return IO.Swagger.Model.GrapevinePostSortType.LAST_ACTIVITY;
                case PostSortType.EVENTDATE:
                    return IO.Swagger.Model.GrapevinePostSortType.HAPPENING_START;
                default:
                    return IO.Swagger.Model.GrapevinePostSortType.LAST_ACTIVITY;
            }
        }

        /// <summary>
        /// Any API value other than the three mapped ones becomes ACTIVITY.
        /// </summary>
        public static PostSortType ToPostSortType(this IO.Swagger.Model.GrapevinePostSortType grapevinePostSortType)
        {
            switch (grapevinePostSortType)
            {
                case IO.Swagger.Model.GrapevinePostSortType.CREATED:
                    return PostSortType.CREATED;
                case IO.Swagger.Model.GrapevinePostSortType.LAST_ACTIVITY:
                    return PostSortType.ACTIVITY;
                case IO.Swagger.Model.GrapevinePostSortType.HAPPENING_START:
                    return PostSortType.EVENTDATE;
                default:
                    return PostSortType.ACTIVITY;
            }
        }
     }
}
