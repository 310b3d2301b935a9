namespace DorfFunkShared.Shared.Push {
    /// <summary>
    /// Contains the ids of the push categories used in the application.
    /// </summary>
    public static class PushCategorySettingConstants {
        /// <summary>
        /// These ids must match the push category ids known to the server; changing one breaks
        /// matching for that category.
        /// </summary>
        public const string ChatCreatedPushCategoryId = "5fb2d8d1-bdab-434c-bc4e-f2447f63100a";
        public const string ChatMessageReceivedPushCategoryId = "8ba71617-d2d3-4dc1-8802-3a78d53d54e3";
        public const string PostCreatedPushCategoryId = "e6e0808d-2be7-492c-baf2-7d131fe281e2";
        public const string CommentOnPostPushCategoryId = "0d4129f6-dbf4-11e7-9296-cec278b6b50a";
        /// <summary>
        /// The two comment category ids differ only in their first group, so copy them exactly.
        /// </summary>
        public const string CommentReplyPushCategoryId = "0d412c8a-dbf4-11e7-9296-cec278b6b50a";
    }
}
