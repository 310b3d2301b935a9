namespace DorfFunkShared.Services.Indexing
{
    /// <summary>
    /// The link scheme under which the app's content is shared and opened (the app-link intent
    /// filter's scheme, host and path prefix), set at start from the variant's constants.
    /// </summary>
    public static class IndexingService
    {
        public static string DataScheme { get; private set; }

        public static string DataHost { get; private set; }

        public static string DataPathPrefix { get; private set; }

        public static void InitializeLinkScheme(string dataScheme, string dataHost, string dataPathPrefix)
        {
            DataScheme = dataScheme;
            DataHost = dataHost;
            DataPathPrefix = dataPathPrefix;
        }
    }
}
