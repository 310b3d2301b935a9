using Realms;

using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Common.Storage.Model
{
    /// <summary>
    /// The type used to persist a media item (an image) as the URLs of its sizes. Stored objects
    /// link to it, for example a person reference's profile picture or a group's logo.
    /// </summary>
    [Preserve(true, false)]
    public sealed class StoredMediaItem : RealmObject, IIdentifiable
    {
        /// <summary>
        /// The server's id of the media item; Realm keeps one object per id.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public string Thumbnail { get; set; }
        public string ExtraSmall { get; set; }
        public string Small { get; set; }
        public string Medium { get; set; }
        public string Large { get; set; }
        public string ExtraLarge { get; set; }
        public string Original { get; set; }
    }
}
