namespace DorfFunkShared.UI.Post
{
    public enum ImageKind
    {
        /// <summary>
        /// OLD and NEW are implicitly 0 and 1, so order matters where values are stored.
        /// </summary>
        OLD, NEW  //old - the post already has an Image 
                   // new - the Image must be set because we created a new post
    }

    public enum PostPageMode {
        EDIT, 
        NEW
    }
}
