using IO.Swagger.Api;

namespace DorfFunkShared.Shared.Service.Model
{
    /// <summary>
    /// This service generates teh paging information required to pull data
    /// in pages from a grapevine server.
    /// </summary>
    public partial class PostPagingInformation
    {
        /// <summary>
        /// Cursor state for loading posts page by page. The nullable time fields hold the edge of
        /// the data already loaded, and null means no page is known yet.
        /// </summary>
        public string SelfUserId { get; set; }
        public string GeographicalAreaId { get; set; }
        public bool ShowMyPosts { get; set; }


        public long? LastCreatedTime { get; set; }
        public long? LastActivityTime { get; set; }
        public long? FirstActivityTime { get; set; }
        public long? LastEventStartTime { get; set; }
        public long? FirstEventEndTime { get; set; }
        /// <summary>
        /// Number of posts requested per page.
        /// </summary>
        public long PageSize { get; set; }

    }

}

namespace DorfFunkShared.Services
{
    public enum PostSortType {
        CREATED, ACTIVITY, EVENTDATE, ANNOUNCEMENT_MUNICIPALITY_PRIO
    }

}
