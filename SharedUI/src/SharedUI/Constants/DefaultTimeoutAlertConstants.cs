namespace SharedUI.Constants
{
    /// <summary>
    /// Set of constants used when showing a default timeout alert.
    /// </summary>
    public static class DefaultTimeoutAlertConstants
    {
        /// <summary>
        /// Title, message and button text of one default timeout alert.
        /// </summary>
        public const string DEFAULTALERTTITLE = "Huch! Da lief etwas schief.";
        public const string DEFAULTALERTMESSAGE = "Das tut uns Leid. Versuch es bitte später nochmal.";
        public const string DEFAULTALERTCANCEL = "Alles klar!";
    }
}
