namespace de.bravavex.vellania.dd.SharedUI.Util
{
    /// <summary>
    /// Names of the image files the shared pages show in several places.
    /// </summary>
    public static class ImgSourcesUtil
    {
        /// <summary>
        /// The arrow pointing right that marks an entry leading on to more.
        /// </summary>
        public const string NavigationArrowRight = "arrowRight.png";
    }
}
