/*
 * Stores paging bounds for one post listing in Realm, keeping its page, post and sort types as
 * strings with enum-typed accessors marked Ignored. Call PrepareForRealm before saving so that Id
 * matches the key GetId builds for later lookups.
 */
using static IO.Swagger.Model.ClientPost;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;

namespace DorfFunkShared.Shared.Service.Model
{
	[PreserveAttribute(AllMembers = true)]
    public partial class PostPagingInformation : RealmObject
    {

		[Realms.PrimaryKey]
		public string Id { get; private set; }

        [Ignored]
		public PostPageType PageTypeEnumValue { get => PageType.ToEnum<PostPageType>(PostPageType.FEED); set => PageType = value.ToString(); }
		public string PageType { get; private set; }

		[Ignored]
		public PostTypeEnum? PostTypeEnumValue { get => PostType?.ToEnum<PostTypeEnum>(PostTypeEnum.GOSSIP); set => PostType = value?.ToString(); }
		public string PostType { get; private set; }

		[Ignored]
		public PostSortType? PostSortTypeEnumValue { get => PostSortType?.ToEnum<PostSortType>(DorfFunkShared.Services.PostSortType.ACTIVITY); set => PostSortType = value?.ToString(); }
		public string PostSortType { get; private set; }

		public long FirstTimestamp { get; set; }

		public long LastTimestamp { get; set; }

		public PostPagingInformation PrepareForRealm(string groupId = null)
		{
			// A group feed's record carries the group in its key, as GetId builds it for lookups.
			Id = GetId(PageTypeEnumValue, groupId, PostTypeEnumValue, PostSortTypeEnumValue);
			return this;
		}

		public static string GetId(PostPageType pageType, string groupId = null, PostTypeEnum? postType = null, PostSortType? sortType = null)
		{
			// A null post or sort type adds nothing, so a FEED key with neither is "FEED__".
			string id = pageType + "_" + postType + "_" + sortType;
			// A null or empty group id adds no suffix, so both give the same key.
			if(!string.IsNullOrEmpty(groupId))
            {
				id = id + "_" + groupId;
			}
			return id;
		}

		public PostPagingInformation() : base()
		{
		}
	}
}
